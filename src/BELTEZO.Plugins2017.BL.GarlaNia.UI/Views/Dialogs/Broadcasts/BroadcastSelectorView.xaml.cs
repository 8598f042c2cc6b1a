/*
 * Code-behind for a broadcast selector dialog that routes keyboard and mouse picks to the view
 * model's SelectClick. On load the grid takes focus, and Enter anywhere in the view selects. A
 * selection change copies the broadcast's default duration into the view model, and a row
 * double-click sets the selected broadcast before selecting.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BELTEZO.Plugins2017.BL.GarlaNia.Model.Models;
using BELTEZO.Plugins2017.BL.GarlaNia.UI.ViewModels.Dialogs.Broadcasts;
using WpfUtils.Windows.BaseViews;

namespace BELTEZO.Plugins2017.BL.GarlaNia.UI.Views.Dialogs.Broadcasts
{
    /// <summary>
    /// Interaction logic for BroadcastSelectorView.xaml
    /// </summary>
    public partial class BroadcastSelectorView : BaseView
    {
        public BroadcastSelectorView() : base()
        {
            InitializeComponent();
            Loaded += OnLoaded;
            // PreviewKeyDown tunnels, so it reaches this view before the focused child, and Enter
            // triggers selection even while the data grid has focus.
            PreviewKeyDown += OnKeyDown;
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Enter)
                return;

            if (DataContext is BroadcastSelectorViewModel view_model)
                view_model.SelectClick();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            MainDataGrid.Focus();
        }

        private void DataGrid_OnSelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            if (!(MainDataGrid.SelectedItem is Broadcast bc))
                return;

            if (!(DataContext is BroadcastSelectorViewModel model))
                return;

            model.Duration = bc.DurationDefault;
        }

        private void BroadcastRow_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (!(sender is DataGridRow row))
                return;

            if (!(row.DataContext is Broadcast bc))
                return;

            if (!(DataContext is BroadcastSelectorViewModel model))
                return;

            // The double-clicked row's item is assigned first, so SelectClick acts on that
            // broadcast rather than on whatever the grid had selected.
            model.SelectedBroadcast = bc;
            model.SelectClick();
        }
    }
}
