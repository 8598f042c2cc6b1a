/*
 * WPF view code-behind deriving from BaseView; construction runs the base constructor, then loads
 * the paired XAML markup.
 */
using WpfUtils.Windows.BaseViews;

namespace GarlaNia.UI.Views.Dialogs.BroadcastTemplates
{
    /// <summary>
    /// Interaction logic for BroadcastTemplateEditorView.xaml
    /// </summary>
    public partial class BroadcastTemplateEditorView : BaseView
    {
        public BroadcastTemplateEditorView() : base()
        {
            // Named controls from the XAML are only set after this call returns.
            InitializeComponent();
        }
    }
}
