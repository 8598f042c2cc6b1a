/*
 * Code-behind for the broadcast browser dialog that routes a row double-click to the view model's
 * edit command.
 */
using System.Windows.Input;
using GarlaNia.UI.ViewModels.Dialogs.Broadcasts;
using WpfUtils.Windows.BaseViews;

namespace GarlaNia.UI.Views.Dialogs.Broadcasts
{
    public partial class BroadcastBrowserView : BaseView
    {
        public BroadcastBrowserView()
        {
            InitializeComponent();
        }

        
        private void BroadcastRow_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            if(!(DataContext is BroadcastBrowserViewModel viewModel)) return; 
            
            // The command runs only when CanExecute allows it, so a double-click respects its
            // enabled state.
            if(viewModel.EditClickCommand.CanExecute(null))
                viewModel.EditClickCommand.Execute(null);
        }
    }
}
