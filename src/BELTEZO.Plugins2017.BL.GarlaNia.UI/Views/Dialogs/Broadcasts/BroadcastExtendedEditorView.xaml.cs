/*
 * Code-behind for an extended broadcast editor view: a collection-view filter hides models marked
 * for deletion, and a template row double-click runs the view model's template edit command when
 * it can execute.
 */
using System.Windows.Data;
using System.Windows.Input;
using CommonUtils.ModelProviders;
using D23API.Base;
using BELTEZO.Plugins2017.BL.GarlaNia.UI.ViewModels.Dialogs.Broadcasts;
using WpfUtils.Windows.BaseViews;

namespace BELTEZO.Plugins2017.BL.GarlaNia.UI.Views.Dialogs.Broadcasts
{

	/// <summary>
	/// Interaction logic for BroadcastExtendedEditorView.xaml
	/// </summary>
	public partial class BroadcastExtendedEditorView : BaseView
	{
		public BroadcastExtendedEditorView() : base()
		{
			InitializeComponent();
		}

        private void DataModelFilter(object sender, FilterEventArgs e)
        {
            // Items that are not a BaseModel are rejected as well, so only models whose state is
            // not MARKED_FOR_DELETE are listed.
            e.Accepted = e.Item is BaseModel model && model.ModelState != ModelStateEnum.MARKED_FOR_DELETE;
        }

		private void TemplateRow_DoubleClick(object sender, MouseButtonEventArgs e)
		{
			if (!(DataContext is BroadcastExtendedEditorViewModel model))
				return;

			if (model.EditTemplateCommand.CanExecute())
				model.EditTemplateCommand.Execute();
		}
	}
}
