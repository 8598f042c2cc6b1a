/*
 * Code-behind for the broadcast release editor dialog; it only loads its XAML layout.
 */
using WpfUtils.Windows.BaseViews;

namespace GarlaNia.UI.Views.Dialogs.BroadcastReleases
{
    public partial class BroadcastReleaseEditorView : BaseView
    {
        public BroadcastReleaseEditorView()
        {
            InitializeComponent();
        }
    }
}
