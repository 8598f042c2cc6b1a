/*
 * Code-behind for the broadcast selector dialog. It focuses the grid on load and copies the
 * selected broadcast's default duration into the view model. It confirms the choice through
 * SelectClick on Return or on a row double-click.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaNia.Model.Models;
using GarlaNia.UI.ViewModels.Dialogs.Broadcasts;
using WpfUtils.Windows.BaseViews;

namespace GarlaNia.UI.Views.Dialogs.Broadcasts
{
    public partial class BroadcastSelectorView : BaseView
    {
        public BroadcastSelectorView()
        {
            InitializeComponent();
            
            Loaded += OnLoaded;
            // PreviewKeyDown tunnels, so this window sees Return before child controls such as the
            // grid receive it.
            PreviewKeyDown += OnKeyDown;
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return) return;
            if (!(DataContext is BroadcastSelectorViewModel viewModel)) return;
            
            // The event is not marked handled, so the key still travels on to the focused control.
            viewModel.SelectClick();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            MainDataGrid.Focus();
        }

        private void DataGrid_OnSelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            if (!(MainDataGrid.SelectedItem is Broadcast broadcast)) return;
            if (!(DataContext is BroadcastSelectorViewModel viewModel)) return;

            // This runs on every change of cell selection, so Duration is reset to the broadcast's
            // default each time and any earlier value is overwritten.
            viewModel.Duration = broadcast.DurationDefault;
        }
        
        private void BroadcastRow_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (!(sender is DataGridRow dataRow)) return;
            if (!(dataRow.DataContext is Broadcast broadcast)) return;
            if (!(DataContext is BroadcastSelectorViewModel viewModel)) return;

            // SelectedBroadcast is set from the clicked row before SelectClick runs, rather than
            // depending on the grid's current selection.
            viewModel.SelectedBroadcast = broadcast;
            viewModel.SelectClick();
        }
    }
}
