/*
 * Code-behind for a dialog view that copies the default duration of the broadcast picked in its
 * data grid into the view model's Duration, so each new pick resets that value.
 */
using System.Windows.Controls;
using BELTEZO.Plugins2017.BL.GarlaNia.Model.Models;
using BELTEZO.Plugins2017.BL.GarlaNia.UI.ViewModels.Dialogs.Broadcasts;
using WpfUtils.Windows.BaseViews;

namespace BELTEZO.Plugins2017.BL.GarlaNia.UI.Views.Dialogs.BroadcastPositions
{

    /// <summary>
    /// Interaction logic for BroadcastPositionSelectorView.xaml
    /// </summary>
    public partial class BroadcastPositionSelectorView : BaseView
    {
        public BroadcastPositionSelectorView() : base()
        {
            InitializeComponent();
        }

        private void DataGrid_OnSelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            // Nothing happens when no row is selected or the item is not a Broadcast, leaving the
            // previous duration in place.
            if (!(MainDataGrid.SelectedItem is Broadcast bc))
                return;

            if (!(DataContext is BroadcastSelectorViewModel model))
                return;

            model.Duration = bc.DurationDefault;
        }
    }
}
