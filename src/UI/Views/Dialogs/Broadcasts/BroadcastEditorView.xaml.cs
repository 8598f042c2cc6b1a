using WpfUtils.Windows.BaseViews;

namespace BELTEZO.Plugins2017.BL.GarlaNia.UI.Views.Dialogs.Broadcasts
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
