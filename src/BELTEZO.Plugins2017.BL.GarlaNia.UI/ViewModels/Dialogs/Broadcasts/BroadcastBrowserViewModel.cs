/*
 * Lists broadcasts in a browser dialog and lets the user add, edit or soft-delete them through an
 * editor dialog, saving each change at once through the broadcast model manager. The constructor
 * builds a name-sorted view over the Broadcasts collection, then Init wires the commands, loads
 * every broadcast including deleted ones, and sets the filter. Deleted items stay in the
 * collection, and ShowDeleted only switches the view filter. UpdateFilter clears the selection
 * whenever the selected item is filtered out. Closing fires the manager's data-changed
 * notification and then closes the window.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using BELTEZO.Plugins2017.BL.GarlaNia.Model;
using BELTEZO.Plugins2017.BL.GarlaNia.Model.ModelExtensions;
using BELTEZO.Plugins2017.BL.GarlaNia.Model.Models;
using D23API.Base;
using D23API.Broadcasts.Models;
using WpfUtils.Notifiers;
using WpfUtils.Windows.BaseViewModels.Dialogs;

namespace BELTEZO.Plugins2017.BL.GarlaNia.UI.ViewModels.Dialogs.Broadcasts
{
	public class BroadcastBrowserViewModel : BaseBrowserDialogViewModel
	{
		// MEMBERS: Model management.
		private readonly Model.Managers.IBroadcastModelManager _modelManager;

		// MEMBERS: Data.
		private Broadcast _selectedBroadcast;
		private bool _showDeleted;

		// AUTO PROPERTIES
		public ObservableCollection<IBroadcast> Broadcasts { get; } = new ObservableCollection<IBroadcast>();


		// CONSTRUCTOR
		public BroadcastBrowserViewModel()
		{
			// Throws in the constructor if the application model has no broadcast manager.
			_modelManager = AppModel.BroadcastModelManager ?? throw new ArgumentNullException(nameof(AppModel.BroadcastModelManager));

			// Styling.
			WindowTitle = Properties.Resources.str_BroadcastBrowserTitle;

			// Collection view setup.
			BroadcastsView = CollectionViewSource.GetDefaultView(Broadcasts);
			BroadcastsView.Filter = null;
			// Sorting happens in the view, so an item appended by AddClick still shows in name
			// order.
			BroadcastsView.SortDescriptions.Add(new SortDescription(nameof(Broadcast.Name), ListSortDirection.Ascending));

			// Additional setup.
			Init();
		}


		// INIT
		private void Init()
		{
			// Commands init.
			AddClickCommand = new RelayCommand(AddClick);
			EditClickCommand = new RelayCommand(EditClick, () => SelectedBroadcast != null);
			// Delete is offered only for items that are not yet deleted, and Deleted == 0 is the
			// not-deleted state throughout this class.
			DeleteClickCommand = new RelayCommand(DeleteClick, () => SelectedBroadcast != null && SelectedBroadcast.Deleted == 0);
			CloseClickCommand = new RelayCommand(CloseClick);

			Reload();
			// This replaces the null filter from the constructor; ShowDeleted starts false, so
			// deleted items are hidden at first.
			UpdateFilter();
		}


		// LOGIC METHODS
		private void UpdateFilter()
		{
			if(_showDeleted)
			{
				BroadcastsView.Filter = x => x is Broadcast;
			}
			else
			{
				BroadcastsView.Filter = x => x is Broadcast broadcast && broadcast.Deleted == 0;
			}

			// This keeps the selection from pointing at a hidden item, for example a deleted
			// broadcast after ShowDeleted is switched off.
			if(!BroadcastsView.Contains(SelectedBroadcast))
			{
				SelectedBroadcast = null;
			}
		}

		private void Reload()
		{
			Broadcasts.Clear();

			// Deleted items are loaded too, so toggling ShowDeleted only refilters without
			// reloading. A null result leaves the list empty.
			IEnumerable<IBroadcast> items = _modelManager.GetBroadcasts(showDeleted: true);

			if (items == null)
				return;

			items.OrderBy(x => x.Name).ToList().ForEach(Broadcasts.Add);
		}


		// COMMANDS
		private void AddClick()
		{
			// The name list includes deleted broadcasts, so a new name cannot repeat the name of a
			// deleted one either.
			var viewModel = new BroadcastEditorViewModel(Broadcasts.Select(x => x.Name).ToList());

			bool? dialog_result = BroadcastDialogManager.ShowDialog(viewModel, CurrentWindow);

			// If the dialog is cancelled or closed, nothing is added or saved.
			if (dialog_result != true)
				return;

			// Set diz model.
			Broadcasts.Add(viewModel.Model);
			SelectedBroadcast = viewModel.Model;

			// Save.
			SelectedBroadcast.SetModelState(ModelStateEnum.Added);
			_modelManager.UpdateBroadcasts(new List<IBroadcast> { SelectedBroadcast });
		}

		private void EditClick()
		{
			// The editor works on a clone, so a cancelled dialog leaves the selected item
			// untouched. Only on OK are the clone's values copied back by UpdateModel. A deleted
			// item opens in View mode.
			var model = (Broadcast)SelectedBroadcast.Clone();
			EditorDialogMode editor_mode = model.Deleted == 0 ? EditorDialogMode.Edit : EditorDialogMode.View;
			var new_viewmodel = new BroadcastEditorViewModel(Broadcasts.Select(x => x.Name).ToList(), model, editor_mode);

			bool? dialog_result = BroadcastDialogManager.ShowDialog(new_viewmodel, CurrentWindow);

			if (dialog_result != true)
				return;

			// Update/refresh diz model.
			SelectedBroadcast.UpdateModel(model);

			// Save.
			_modelManager.UpdateBroadcasts(new List<IBroadcast> { SelectedBroadcast });
		}

		private void DeleteClick()
		{
			if (SelectedBroadcast == null)
				return;

			// Are you sure?
			if (MessageBox.Show(string.Format(Properties.Resources.str_BroadcastDeleteQuestion, Environment.NewLine + " '" + SelectedBroadcast.Name + "'"), Properties.Resources.str_BroadcastDeletingDDD, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
				return;

			// Mark and save state as deleted.
			SelectedBroadcast.SetModelState(ModelStateEnum.Deleted);
			_modelManager.UpdateBroadcasts(new List<IBroadcast> { SelectedBroadcast });

			// Reset selection, because now (with default filter on) it is not allowed to select deleted items.
			SelectedBroadcast = null;
			// Reassigning the filter makes the view re-check every item, so the deleted one drops
			// out while ShowDeleted is off.
			UpdateFilter();
		}

		private void CloseClick()
		{
			AppModel.BroadcastModelManager.FireDataChanged();

			Dispose();
			CurrentWindow?.Close();
		}


		// COMMAND PROPERTIES
		public ICommand AddClickCommand { get; set; }
		public ICommand EditClickCommand { get; set; }
		public ICommand DeleteClickCommand { get; set; }
		public ICommand CloseClickCommand { get; set; }


		// OBSERVER PROPERTIES
		public ICollectionView BroadcastsView { get; }

		public Broadcast SelectedBroadcast
		{
			get => _selectedBroadcast;
			set
			{
				_selectedBroadcast = value;
				OnPropertyChanged();
			}
		}

		public bool ShowDeleted
		{
			get => _showDeleted;
			set
			{
				// An unchanged value returns early, with no notification and no refilter.
				if (value == _showDeleted)
					return;

				_showDeleted = value;
				OnPropertyChanged();
				UpdateFilter();
			}
		}


		// BASE OVERRIDES
		public override sealed string WindowTitle { get; set; }

		public override void Dispose()
		{ }
	}
}
