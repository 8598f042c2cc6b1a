using WpfUtils.Windows.BaseViews;

namespace GarlaNia.UI.Views.Dialogs.Broadcasts
{
	/// <summary>
	/// Interaction logic for BroadcastEditorView.xaml
	/// </summary>
	public partial class BroadcastEditorView : BaseView
	{
		public BroadcastEditorView() : base()
		{
			InitializeComponent();
		}
	}
}
