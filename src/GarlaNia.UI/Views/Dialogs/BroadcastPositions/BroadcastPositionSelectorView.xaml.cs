/*
 * Code-behind for a position selector dialog that copies the default duration of the broadcast
 * chosen in its grid into the view model's Duration. It skips the update when no broadcast is
 * selected or the data context is not a BroadcastSelectorViewModel.
 */
using System.Windows.Controls;
using GarlaNia.Model.Models;
using GarlaNia.UI.ViewModels.Dialogs.Broadcasts;
using WpfUtils.Windows.BaseViews;

namespace GarlaNia.UI.Views.Dialogs.BroadcastPositions
{
    public partial class BroadcastPositionSelectorView : BaseView
    {
        public BroadcastPositionSelectorView()
        {
            InitializeComponent();
        }

        private void DataGrid_OnSelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            if (!(MainDataGrid.SelectedItem is Broadcast broadcast)) return;
            if (!(DataContext is BroadcastSelectorViewModel viewModel)) return;

            viewModel.Duration = broadcast.DurationDefault;
        }
    }
}
