/*
 * Drives a calendar grid of broadcast days. It loads day models from IBroadcastModelManager, wraps
 * each in a signed or unsigned day view model, and keeps them in date order in an observable
 * collection. When View is set, it also creates and attaches the WPF day and header views. Saving,
 * signing, unsigning and resetting a day all end in ReloadDayContent, which swaps that day's view
 * model for a fresh one. The manager's DataChanged event reloads the whole range on the UI
 * dispatcher. The CollectionChanged handler is detached during bulk changes so the view updates
 * once instead of once per item.
 */
using GarlaNia.Model.Managers;
using GarlaNia.Model.ModelExtensions;
using GarlaNia.Model.Models.Days;
using GarlaNia.Model.Models.Positions;
using GarlaNia.UI.Support;
using GarlaNia.UI.ViewModels.CustomControls.Days;
using GarlaNia.UI.ViewModels.CustomControls.Positions;
using GarlaNia.UI.Views.CustomControls;
using GarlaNia.UI.Views.CustomControls.Support.Headers;
using D23API.Base;
using D23API.Broadcasts.Models;
using WpfUtils.Notifiers;
using WpfUtils.Windows.BaseViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;


namespace GarlaNia.UI.ViewModels.CustomControls.Grids
{
	public class BroadcastCalendarGridViewModel : BaseViewModel
	{
		#region Константы и поля

		/// <summary>
		/// Captured from the constructing thread, so the constructor has to run on the UI thread
		/// for OnModelManagerDataChanged to marshal correctly.
		/// </summary>
		private readonly Dispatcher _dispatcherUI;
		private readonly ObservableCollection<BaseDayViewModel> _dayViewModels = [];

		private DateTime _start;
		private int _days;
		private BaseViewModel _selectedItem;
		/// <summary>
		/// Clipboard for copy/paste. It holds a detached copy of the source model, so later edits
		/// to the source do not change what gets pasted.
		/// </summary>
		private BroadcastReleasePosition _copiedReleaseCacheItem;

		#endregion



		#region Свойства

		public IGridView View { get; set; }

		public int? NetworkID { get; private set; }

		public IReadOnlyList<BaseDayViewModel> Days => _dayViewModels;

		public TimeSpan StartVisibleDayTime { get; private set; }

		public TimeSpan DurationVisibleDayTime { get; private set; }

		public IBroadcastModelManager ModelManager { get; }

		#endregion
		public BroadcastCalendarGridViewModel(IBroadcastModelManager model_manager)
		{
			ModelManager = model_manager;

			_dispatcherUI = Dispatcher.CurrentDispatcher;

			IsReadOnly = true;

			DeleteSelectedItemCommand = new RelayCommand(DeleteSelectedItemClick,
				CanDeleteSelectedItemClick);
			CloneDayCommand = new RelayCommand(() => { });
			CopyBroadcastPositionCommand = new RelayCommand(CopyBroadcastPositionClick);
			PasteReleasePositionCommand = new RelayCommand(PasteReleasePositionClick, 
				CanPasteBroadcastPositionClick);

			_dayViewModels.CollectionChanged += OnDayCollectionChanged;

			ModelManager.DataChanged += OnModelManagerDataChanged;
		}

		#region Выбор записи в таблице

		public void SetSelection(BaseViewModel view_model, bool add_to_selection)
		{
			if (SelectedItem != null)
			{
				SelectedItem.Selected = false;
			}

			SelectedItem = view_model;

			if (SelectedItem != null)
			{
				SelectedItem.Selected = true;
			}
		}

		#endregion

		#region Команды

		/// <summary>
		/// Converts the grid's pixel scroll position into time of day. With day_height 2400, offset
		/// 600 and visible_height 1200 you get 600*86400/2400 = 21600s (06:00) and a visible span
		/// of 12h. A near-zero height returns early to avoid dividing by it.
		/// </summary>
		public void SetTimeLineScrollPosition(double day_height, double offset, double visible_height)
		{
			if (Math.Abs(day_height) < 0.1)
			{
				return;
			}

			StartVisibleDayTime = TimeSpan.FromSeconds(offset * 86400d / day_height);
			DurationVisibleDayTime = TimeSpan.FromSeconds(visible_height * 86400d / day_height);
		}

		public ICommand DeleteSelectedItemCommand { get; }

		public ICommand CloneDayCommand { get; }

		public ICommand CopyBroadcastPositionCommand { get; }

		public ICommand PasteReleasePositionCommand { get; }

		public BaseViewModel SelectedItem
		{
			get => _selectedItem;
			set
			{
				// Skips the PropertyChanged notification when the same item is assigned again.
				if (Equals(value, _selectedItem))
				{
					return;
				}

				_selectedItem = value;
				OnPropertyChanged();
			}
		}
		
		/// <summary>
		/// Only release positions can be deleted; any other argument is ignored.
		/// </summary>
		private void DeleteSelectedItemClick(object obj)
		{
			if (obj is not BroadcastReleasePositionViewModel releasePosition)
			{
				return;
			}

			releasePosition.Parent.DeletePosition(releasePosition);
			SelectedItem = null;
		}

		private bool CanDeleteSelectedItemClick(object obj)
		{
			return obj is BroadcastReleasePositionViewModel;
		}

		private void CopyBroadcastPositionClick(object obj)
		{
			if (obj is not BroadcastReleasePositionViewModel positionViewModel)
			{
				return;
			}

			if (positionViewModel.Model is not BroadcastReleasePosition releasePosition)
			{
				return;
			}

			_copiedReleaseCacheItem = new BroadcastReleasePosition().UpdateModel(releasePosition);
			_copiedReleaseCacheItem.Broadcast = positionViewModel.Model.Broadcast;
		}
	

		private void PasteReleasePositionClick(object obj)
		{
			if (_copiedReleaseCacheItem == null)
			{
				return;
			}

			if (NetworkID == null)
			{
				return;
			}

			// The paste target is either the clicked day or the parent day of the clicked
			// position.
			BaseDayViewModel day = obj switch
			{
				BaseDayViewModel dayViewModel => dayViewModel,
				BasePositionViewModel position => position.Parent,
				_ => null
			};

			if (day == null)
			{
				return;
			}

			// A new copy is made on every paste, so repeated pastes create independent models. Id
			// 0 and ModelState.New mark the copy as a new record, and it is moved to the target
			// day's date and the current network.
			BroadcastReleasePosition model = new BroadcastReleasePosition()
				.UpdateModel(_copiedReleaseCacheItem);

			model.Id = 0;
			model.Date = day.Model.Date.Date;
			model.NetworkId = NetworkID.Value;
			model.SetModelState(ModelStateEnum.New, false);

			day.CreatePosition(model);

			// Flags the day so that SaveChanges and SaveDays pick it up.
			day.HasChanges = true;
		}

		private bool CanPasteBroadcastPositionClick(object obj)
		{
			return obj is BaseDayViewModel or BasePositionViewModel && _copiedReleaseCacheItem != null;
		}

		public void SaveChanges()
		{
			// Takes a snapshot with ToList, because SaveDay reloads the day and so replaces items
			// in _dayViewModels during the loop.
			foreach (BaseDayViewModel dayViewModel in Days.Where(x => x.HasChanges).ToList())
			{
				SaveDay(dayViewModel);
			}
		}

		public bool HasChanges()
		{
			return Days.Any(x => x.HasChanges);
		}

		#endregion

		/// <summary>
		/// Метод для открытия дней сетки вещания
		/// </summary>
		public void LoadDays(int selected_network_id, DateTime start, int days)
		{
			// If the user cancels the save prompt or a save fails, the currently loaded days stay
			// as they are.
			if (!SaveDays())
			{
				return;
			}

			UnloadContent();

			ModelManager.ClearCache();

			NetworkID = selected_network_id;

			_start = start;

			_days = days;

			List<IBroadcastDay> broadcastDays = ModelManager.GetBroadcastDays(selected_network_id, start, days).ToList();

			LoadContent(broadcastDays);
		}

		private bool SaveDays()
		{
			foreach (BaseDayViewModel dayViewModel in Days.Where(x => x.HasChanges).ToList())
			{
				// Asks about each changed day in turn. Yes saves, and if the day still has changes
				// (the save failed) the load is aborted. No drops that day's changes. Cancel or
				// closing the box aborts.
				MessageBoxResult result = MessageBox.Show(string.Format(Properties.Resources.str_AskToSaveDayChanges,
						dayViewModel.Model.Date.ToString("d")), Properties.Resources.str_Warning,
					MessageBoxButton.YesNoCancel, MessageBoxImage.Question);

				switch (result)
				{
					case MessageBoxResult.Yes:
						SaveDay(dayViewModel);
						if (dayViewModel.HasChanges)
						{
							return false;
						}
						break;
					case MessageBoxResult.No:
						break;
					default:
						return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Reloads the same network and date range; does nothing before the first LoadDays.
		/// </summary>
		public void UpdateDays()
		{
			if (NetworkID != null)
				LoadDays(NetworkID.Value, _start, _days);
		}

		private void LoadContent(IEnumerable<IBroadcastDay> broadcast_days)
		{
			_dayViewModels.CollectionChanged -= OnDayCollectionChanged;

			// Day models in Delete state are never shown.
			foreach (IBroadcastDay broadcastDayModel in broadcast_days.Where(x => x.ModelState != ModelStateEnum.Delete))
			{
				CreateAndAddDayViewModel(broadcastDayModel);
			}

			// One view update after all inserts, while the handler is detached.
			View?.Update();

			_dayViewModels.CollectionChanged += OnDayCollectionChanged;
		}

		private void UnloadContent()
		{
			// Clears selection before the selected item's day is disposed.
			SelectedItem = null;

			_dayViewModels.CollectionChanged -= OnDayCollectionChanged;
			foreach (BaseDayViewModel dayViewModel in _dayViewModels.ToList())
			{
				DetachAndDisposeDayViewModel(dayViewModel);
			}

			View?.ClearChildren();
			View?.Update();

			_dayViewModels.CollectionChanged += OnDayCollectionChanged;

			View?.ResetScale();
		}

		private void ReloadDayContent(IBroadcastDay new_day_model)
		{
			// Matched by calendar date only, ignoring time of day.
			BaseDayViewModel dayViewModel = _dayViewModels.FirstOrDefault(d => d.Model.Date.Date == new_day_model.Date.Date);
			if (dayViewModel == null)
			{
				return;
			}

			_dayViewModels.CollectionChanged -= OnDayCollectionChanged;

			DetachAndDisposeDayViewModel(dayViewModel);

			if (dayViewModel.View is UIElement view)
			{
				View?.RemoveChild(view, dayViewModel.HeaderView);
			}

			// Without a View this returns null, and SetSelection below then simply clears the
			// selection.
			BaseDayViewModel new_view_model = CreateAndAddDayViewModel(new_day_model);

			View?.Update();

			_dayViewModels.CollectionChanged += OnDayCollectionChanged;

			SetSelection(new_view_model, false);
		}
				

		private BaseDayViewModel CreateAndAddDayViewModel(IBroadcastDay model)
		{
			// Any day model type other than unsigned or signed throws NotSupportedException.
			BaseDayViewModel day_view_model = model switch
			{
				BroadcastUnsignedDay unsignedDayModel => new BroadcastUnsignedDayViewModel(unsignedDayModel, this),
				BroadcastSignedDay signedDayModel => new BroadcastSignedDayViewModel(signedDayModel, this),
				_ => throw new NotSupportedException()
			};

			day_view_model.ParentWindow = ParentWindow;

			// Returns the index of the first day on or after this date, or Count if none. With
			// days 1, 3 and 5 loaded, a day 4 goes in at index 2, which keeps the collection
			// sorted.
			int sortedIndex = FindIndexByDate(day_view_model.Model.Date);

			_dayViewModels.Insert(sortedIndex, day_view_model);

			// Without a View the view model is still added to the collection, but no UI elements
			// are created.
			if (View == null)
			{
				return null;
			}

			day_view_model.SetView(new BroadcastDayView
			{
				DataContext = day_view_model,
				Width = 190d
			});

			day_view_model.SetHeaderView(CreateDayHeaderView(day_view_model));

			if (day_view_model.View is UIElement day_view)
			{
				View.AddDayView(sortedIndex, day_view, day_view_model.HeaderView);
			}

			return day_view_model;
		}

		private void DetachAndDisposeDayViewModel(BaseDayViewModel view_model)
		{
			// Removal raises CollectionChanged only when the handler is attached; the callers here
			// detach it first.
			if (_dayViewModels.Contains(view_model))
			{
				_dayViewModels.Remove(view_model);
			}

			if (view_model.View is UIElement view)
			{
				View?.RemoveChild(view, view_model.HeaderView);
			}

			view_model.Dispose();
		}

		private int FindIndexByDate(DateTime model_date)
		{
			DateTime startDay = model_date.Date;

			int index = 0;
			for (; index < _dayViewModels.Count; index++)
			{
				if (_dayViewModels[index].Model.Date.Date >= startDay)
				{
					break;
				}
			}

			return index;
		}

		private FrameworkElement CreateDayHeaderView(BaseDayViewModel view_model)
		{
			FrameworkElement header_view = view_model switch
			{
				BroadcastUnsignedDayViewModel => new UnsignedDayHeaderView(),
				BroadcastSignedDayViewModel => new SignedDayHeaderView(),
				_ => new UnsignedDayHeaderView()
			};

			header_view.DataContext = view_model;
			header_view.Width = 190d;

			return header_view;
		}

		public void SignDay(BroadcastUnsignedDayViewModel day)
		{
			if (day.Model is not BroadcastUnsignedDay unsignedDay)
			{
				return;
			}

			// A null result means the day was not signed, and nothing is reloaded.
			IBroadcastDay updatedDay = ModelManager.SignDay(unsignedDay);
			if (updatedDay == null)
			{
				return;
			}

			ReloadDayContent(updatedDay);
		}

		public void UnsignDay(BroadcastSignedDayViewModel day)
		{
			if (MessageBox.Show(Properties.Resources.str_UnsignDayQuestion, Properties.Resources.str_Warning, 
				    MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes)
			{
				return;
			}

			if (day.Model is not BroadcastSignedDay signedDay)
			{
				return;
			}

			IBroadcastDay updatedDay = ModelManager.UnsignDay(signedDay.NetworkId, signedDay.Date);

			ReloadDayContent(updatedDay);
		}

		public void SaveDay(BaseDayViewModel day_view_model)
		{
			// Only release positions are sent. On failure HasChanges stays true, which SaveDays
			// treats as a reason to abort.
			IEnumerable<BroadcastReleasePosition> releases =
				day_view_model.Model.Positions.OfType<BroadcastReleasePosition>();
			if (!ModelManager.UpdateReleasePositions(releases))
			{
				return;
			}

			day_view_model.HasChanges = false;

			// Replaces the view model with the stored state of the day after a successful save.
			ResetDay(day_view_model);
		}

		public void ResetDay(BaseDayViewModel day_view_model)
		{
			IBroadcastDay day = ModelManager.GetBroadcastDays(day_view_model.Model.NetworkId,
				day_view_model.Model.Date, 1).FirstOrDefault();

			if (day == null)
			{
				return;
			}

			ReloadDayContent(day);
		}

		private void OnDayCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
		{
			View?.Update();
		}

		private void OnModelManagerDataChanged(object sender, EventArgs args)
		{
			// Invoke blocks the raising thread until the reload finishes on the UI thread,
			// including any save prompts it shows.
			_dispatcherUI.Invoke(UpdateDays);
		}

		#region Обработка нажатий клавиш

		/// <summary>
		/// Delete goes through the grid's own delete logic; every other key is passed to the
		/// selected item.
		/// </summary>
		public override void OnKeyDown(Key key, ModifierKeys modifiers)
		{
			if (SelectedItem == null)
			{
				return;
			}

			if (key == Key.Delete)
			{
				DeleteSelectedItemClick(SelectedItem);
			}
			else
			{
				SelectedItem.OnKeyDown(key, modifiers);
			}
		}

		#endregion

		#region IDisposable

		protected override void Dispose(bool disposing)
		{
			if (!disposing)
			{
				return;
			}

			// Unsubscribes before unloading so that a late DataChanged cannot start a reload
			// during teardown.
			ModelManager.DataChanged -= OnModelManagerDataChanged;
			UnloadContent();

			View = null;
		}

		#endregion

	}
}
