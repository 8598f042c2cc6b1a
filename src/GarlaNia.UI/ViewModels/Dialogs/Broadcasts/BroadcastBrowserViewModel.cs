/*
 * Lists broadcasts in a sorted, filterable view and lets the user add, edit and delete them,
 * saving each change through the broadcast model manager at once. The constructor builds the view
 * over Broadcasts, then Init wires the commands, loads the list and applies the filter. Add, edit
 * and delete each show a dialog or confirmation first and write nothing if the user cancels. The
 * filter hides items whose Deleted flag is nonzero unless ShowDeleted is on, and a selection that
 * falls out of the view is cleared. Closing raises the manager's data-changed notification before
 * the dialog closes.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using GarlaNia.Model;
using GarlaNia.Model.Managers;
using GarlaNia.Model.Models;
using GarlaNia.Model.ModelExtensions;
using GarlaNia.UI.Properties;
using CommonUtils;
using D23API.Base;
using D23API.Broadcasts.Models;
using WpfUtils.Notifiers;
using WpfUtils.Windows.BaseViewModels.Dialogs;

namespace GarlaNia.UI.ViewModels.Dialogs.Broadcasts
{
    public class BroadcastBrowserViewModel : BaseBrowserDialogViewModel
    {
        private readonly IBroadcastModelManager _modelManager;
        private Broadcast _selectedBroadcast;
        /// <summary>
        /// Static, so the show-deleted choice is shared by every instance and carries over to the
        /// next time the browser is opened in the same process.
        /// </summary>
        private static bool _showDeleted;
        public ObservableCollection<IBroadcast> Broadcasts { get; } = new ObservableCollection<IBroadcast>();
        // -------------------------------------------------
        // -------------------------------------------------
        public BroadcastBrowserViewModel()
        {
            // Construction fails with ArgumentNullException when the application has no broadcast
            // model manager, so later calls use _modelManager without null checks.
            _modelManager = AppModel.BroadcastModelManager ?? throw new ArgumentNullException("BroadcastModelManager");
            WindowTitle = Resources.str_BroadcastBrowserTitle;
            // BroadcastsView is the default view of Broadcasts; filtering and sorting act on the
            // view and never remove items from the collection itself.
            BroadcastsView = CollectionViewSource.GetDefaultView(Broadcasts);
            BroadcastsView.Filter = null;
            BroadcastsView.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
            Init();
        }
        // -------------------------------------------------
        // -------------------------------------------------
        private void Init()
        {
            AddClickCommand = new RelayCommand(AddClick);
            EditClickCommand = new RelayCommand(EditClick, () => SelectedBroadcast != null);
            // Deleting is offered only for a broadcast whose Deleted flag is zero; a deleted one
            // can still be edited, which opens the editor in undelete mode.
            DeleteClickCommand = new RelayCommand(DeleteClick, () => SelectedBroadcast != null && SelectedBroadcast.Deleted == 0);
            CloseClickCommand = new RelayCommand(CloseClick);
            Reload();
            UpdateFilter();
        }
        // -------------------------------------------------
        // -------------------------------------------------
        private void UpdateFilter()
        {
            if (_showDeleted)
            {
                // Even with deleted items shown, any item that is not a concrete Broadcast is
                // excluded.
                BroadcastsView.Filter = x => x is Broadcast;
            }
            else
            {
                BroadcastsView.Filter = x => x is Broadcast broadcast && broadcast.Deleted == 0;
            }

            // The selection is dropped when the new filter hides it; for example, turning
            // ShowDeleted off while a deleted broadcast is selected sets SelectedBroadcast to
            // null.
            if (!BroadcastsView.Contains(SelectedBroadcast))
            {
                SelectedBroadcast = null;
            }
        }
        // -------------------------------------------------
        // -------------------------------------------------
        private void Reload()
        {
            Broadcasts.Clear();
            // A null result from the manager leaves the list empty.
            _modelManager.GetBroadcasts(null, true)?.OrderBy(x => x.Name).ToList().ForEach(Broadcasts.Add);
        }
        // -------------------------------------------------
        // -------------------------------------------------
        private void AddClick()
        {
            // The editor receives the names of every listed broadcast, deleted ones included,
            // since Broadcasts itself is unfiltered.
            var vm = new BroadcastEditorViewModel(Broadcasts.Select(x => x.Name).ToList());
            if (BroadcastDialogManager.ShowDialog(vm, CurrentWindow) != true)
            {
                return;
            }
            // The confirmed model is added and selected, then marked New before being passed to
            // UpdateBroadcasts.
            Broadcasts.Add(vm.Model);
            SelectedBroadcast = vm.Model;
            SelectedBroadcast.SetModelState(ModelStateEnum.New);
            _modelManager.UpdateBroadcasts(new[] {SelectedBroadcast});
        }
        // -------------------------------------------------
        // -------------------------------------------------
        private void EditClick()
        {
            // The dialog edits a clone, so cancelling leaves the listed broadcast untouched; only
            // a confirmed result is copied back with UpdateModel and saved.
            var model = (Broadcast)SelectedBroadcast.Clone();
            var mode = model.Deleted == 0 ? EditorDialogMode.Edit : EditorDialogMode.Undelete;
            if (BroadcastDialogManager.ShowDialog(new BroadcastEditorViewModel(Broadcasts.Select(x => x.Name).ToList(), model, mode), CurrentWindow) != true)
            {
                return;
            }

            SelectedBroadcast.UpdateModel(model);
            _modelManager.UpdateBroadcasts(new[] { SelectedBroadcast });
        }
        // -------------------------------------------------
        // -------------------------------------------------
        private void DeleteClick()
        {
            if (SelectedBroadcast == null)
            {
                return;
            }

            // The question shows the broadcast name in quotes on its own line; any answer other
            // than Yes cancels.
            if (MessageBox.Show(string.Format(Resources.str_BroadcastDeleteQuestion, Environment.NewLine + " '" + SelectedBroadcast.Name + "'"), Resources.str_BroadcastDeletingDDD, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
            {
                return;
            }

            // The item is marked Delete and saved but stays in Broadcasts; UpdateFilter then
            // re-evaluates whether the view still shows it.
            SelectedBroadcast.SetModelState(ModelStateEnum.Delete);
            _modelManager.UpdateBroadcasts(new[] { SelectedBroadcast });
            SelectedBroadcast = null;
            UpdateFilter();
        }
        // -------------------------------------------------
        // -------------------------------------------------
        protected override void CloseClick()
        {
            // Listeners are told the broadcast data changed on every close, whether or not
            // anything was edited.
            AppModel.BroadcastModelManager.FireDataChanged();
            base.CloseClick();
        }

        #region Commands
        public ICommand AddClickCommand { get; set; }
        public ICommand EditClickCommand { get; set; }
        public ICommand DeleteClickCommand { get; set; }
        public ICommand CloseClickCommand { get; set; }
        #endregion
        // -------------------------------------------------
        // -------------------------------------------------
        public ICollectionView BroadcastsView { get; }
        public Broadcast SelectedBroadcast
        {
            get => _selectedBroadcast;
            set
            {
                _selectedBroadcast = value;
                // Raises a change notification on every set, even when the value is unchanged.
                OnPropertyChanged();
            }
        }
        public bool ShowDeleted
        {
            get => _showDeleted;
            set
            {
                if (value == _showDeleted)
                {
                    return;
                }

                _showDeleted = value;
                OnPropertyChanged();
                // Changing the flag rebuilds the filter at once, which may also clear the
                // selection.
                UpdateFilter();
            }
        }

        #region IBaseWindowViewModel
        public sealed override string WindowTitle { get; set; }
        #endregion

        #region IDisposable Members
        protected override void Dispose(bool disposing)
        {
        }
        #endregion
    }
}
