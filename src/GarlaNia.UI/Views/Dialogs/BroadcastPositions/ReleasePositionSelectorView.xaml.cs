/*
 * Code-behind for the release position selector dialog; it only loads its XAML layout.
 */
using WpfUtils.Windows.BaseViews;

namespace GarlaNia.UI.Views.Dialogs.BroadcastPositions
{
    public partial class ReleasePositionSelectorView : BaseView
    {
        public ReleasePositionSelectorView()
        {
            InitializeComponent();
        }
    }
}
