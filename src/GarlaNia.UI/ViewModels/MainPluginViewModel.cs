/*
 * Holds the plugin's main screen state: networks read from the broadcast model manager, a start
 * date, a day count, and a calendar grid that loads and saves broadcasts. Load hands the parent
 * window to the grid, then asks it to load days for the chosen network and period. Save is enabled
 * only while the grid reports changes. The extended editor dialog refreshes the grid only when it
 * returns true, and disposing this view model disposes the grid.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using GarlaNia.Model;
using GarlaNia.UI.ViewModels.CustomControls.Grids;
using GarlaNia.UI.ViewModels.Dialogs;
using GarlaNia.UI.ViewModels.Dialogs.Broadcasts;
using GarlaNia.UI.Views;
using WpfUtils.Notifiers;
using WpfUtils.Windows.BaseViewModels;

namespace GarlaNia.UI.ViewModels
{
    /// <summary>
    /// Главное окно плагина: сеть, период и сетка вещания
    /// </summary>
    public class MainPluginViewModel : BaseViewModel
    {
        private int _selectedNetworkId;
        private DateTime _startDate = DateTime.Today;
        /// <summary>
        /// By default seven days from today are loaded; a count of zero or less disables
        /// LoadCommand.
        /// </summary>
        private int _dayCount = 7;

        public MainPluginView View { get; set; }

        public ObservableCollection<KeyValuePair<int, string>> Networks { get; } = new ObservableCollection<KeyValuePair<int, string>>();

        public BroadcastCalendarGridViewModel Grid { get; }

        public ICommand LoadCommand { get; }
        public ICommand SaveCommand { get; }
        public ICommand ShowBroadcastBrowserCommand { get; }
        public ICommand ShowBroadcastExtendedEditorCommand { get; }

        public int SelectedNetworkId
        {
            get => _selectedNetworkId;
            set
            {
                _selectedNetworkId = value;
                OnPropertyChanged();
            }
        }

        public DateTime StartDate
        {
            get => _startDate;
            set
            {
                _startDate = value;
                OnPropertyChanged();
            }
        }

        public int DayCount
        {
            get => _dayCount;
            set
            {
                _dayCount = value;
                OnPropertyChanged();
            }
        }

        // -------------------------------------------------
        // -------------------------------------------------
        public MainPluginViewModel()
        {
            // AppModel.BroadcastModelManager must be set before this view model is created, or
            // construction throws ArgumentNullException.
            Grid = new BroadcastCalendarGridViewModel(AppModel.BroadcastModelManager ?? throw new ArgumentNullException("BroadcastModelManager"));

            // Loading is allowed only when the selected id matches a listed network and the period
            // has at least one day.
            LoadCommand = new RelayCommand(Load, () => Networks.Any(x => x.Key == SelectedNetworkId) && DayCount > 0);
            SaveCommand = new RelayCommand(Grid.SaveChanges, Grid.HasChanges);
            ShowBroadcastBrowserCommand = new RelayCommand(ShowBroadcastBrowser);
            ShowBroadcastExtendedEditorCommand = new RelayCommand(ShowBroadcastExtendedEditor);

            Grid.ModelManager.GetNetworks().ToList().ForEach(Networks.Add);
            // With no networks, FirstOrDefault yields a default pair, so the id becomes 0 and
            // LoadCommand stays disabled.
            SelectedNetworkId = Networks.FirstOrDefault().Key;
        }

        // -------------------------------------------------
        // -------------------------------------------------
        private void Load()
        {
            // Set on every load, so the grid holds whatever window this view model has at that
            // moment.
            Grid.ParentWindow = ParentWindow;
            Grid.LoadDays(SelectedNetworkId, StartDate, DayCount);
        }

        // -------------------------------------------------
        // -------------------------------------------------
        private void ShowBroadcastBrowser()
        {
            BroadcastDialogManager.ShowDialog(new BroadcastBrowserViewModel(), ParentWindow);
        }

        // -------------------------------------------------
        // -------------------------------------------------
        private void ShowBroadcastExtendedEditor()
        {
            // ShowDialog gives a nullable bool; false or null both skip the refresh, and only true
            // reloads the grid's days.
            if (BroadcastDialogManager.ShowDialog(new BroadcastExtendedEditorViewModel(), ParentWindow) == true)
            {
                Grid.UpdateDays();
            }
        }

        #region IDisposable Members
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Managed cleanup runs only when disposing is true; it releases the grid created
                // in the constructor.
                Grid.Dispose();
            }
        }
        #endregion
    }
}
