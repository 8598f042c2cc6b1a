/*
 * Code-behind for the extended broadcast editor. It hides models marked for deletion from a
 * collection view and runs the edit-template command on a row double-click.
 */
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using GarlaNia.UI.ViewModels.Dialogs.Broadcasts;
using D23API.Base;
using WpfUtils.Windows.BaseViews;

namespace GarlaNia.UI.Views.Dialogs.Broadcasts
{
    public partial class BroadcastExtendedEditorView : BaseView
    {
        public BroadcastExtendedEditorView()
        {
            InitializeComponent();
        }
        
        private void DataModelFilter(object sender, FilterEventArgs e)
        {
            // Items that are not a BaseModel are also rejected. Models in the Delete state are
            // only hidden from this view; the filter does not remove them from the source
            // collection.
            e.Accepted = e.Item is CommonUtils.ModelProviders.BaseModel model && model.ModelState != ModelStateEnum.Delete;  
        }
        
        private void TemplateRow_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            if(!(DataContext is BroadcastExtendedEditorViewModel viewModel)) return; 
            
            if(viewModel.EditTemplateCommand.CanExecute(null))
                viewModel.EditTemplateCommand.Execute(null);
        }
    }
}
