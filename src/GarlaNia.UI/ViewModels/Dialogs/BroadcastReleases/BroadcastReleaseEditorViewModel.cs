/*
 * Edits the releases of one broadcast over a window of DayCount days from StartDate, on a network
 * that is either fixed by the broadcast or chosen from a list. Each network change reloads
 * Positions from the model manager, sorted by date and start time. In that list, template
 * positions can be turned into new releases, custom releases can be added through
 * ReleasePositionSelectorViewModel, and releases can be reverted to template slots. On save, every
 * release in the list not in the Clone state, plus each reverted release, is sent to
 * UpdateReleasePositions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using static GarlaNia.Model.AppModel;
using GarlaNia.Model.Managers;
using GarlaNia.Model.Models;
using GarlaNia.Model.Models.Positions;
using GarlaNia.UI.Properties;
using GarlaNia.UI.ViewModels.Dialogs.BroadcastPositions;
using CommonUtils.Annotations;
using CommonUtils.Collections;
using D23API.Base;
using D23API.Broadcasts.Models;
using WpfUtils.Notifiers;
using WpfUtils.Windows.BaseViewModels.Dialogs;

namespace GarlaNia.UI.ViewModels.Dialogs.BroadcastReleases
{
	public class BroadcastReleaseEditorViewModel : BaseEditorDialogViewModel
	{
		[NotNull]
		private readonly Broadcast _broadcast;

		private readonly IBroadcastModelManager _modelManager;

		private bool _showNetworkSelector;

		private KeyValuePair< int, string > _selectedNetwork;

		private IBroadcastPosition _selectedPosition;

		private BroadcastReleasePosition _selectedReleasePosition;

		public sealed override string WindowTitle
		{
			get;
			set;
		}

		public DateTime StartDate
		{
			get;
			set;
		} = DateTime.Now;

		public int DayCount
		{
			get;
			set;
		} = 7;

		public bool ShowNetworkSelector
		{
			get => _showNetworkSelector;
			set
			{
				if (value == _showNetworkSelector)
					return;

				_showNetworkSelector = value;
				OnPropertyChanged();
			}
		}

		[NotNull]
		public ObservableCollection< KeyValuePair< int, string > > Networks
		{
			get;
		} = new ObservableCollection< KeyValuePair< int, string > >();


		/// <summary>
		/// The setter raises no notification and reloads even when the same network is set again.
		/// Positions is rebuilt, so releases added for the previous network leave the list, while
		/// _deletedReleases is kept.
		/// </summary>
		public KeyValuePair< int, string > SelectedNetwork
		{
			get => _selectedNetwork;
			set
			{
				_selectedNetwork = value;
				ReloadPositions();
			}
		}


		[NotNull]
		public TrulyObservableCollection< IBroadcastPosition > Positions
		{
			get;
			set;
		} = new TrulyObservableCollection< IBroadcastPosition >();


		/// <summary>
		/// SelectedReleasePosition becomes null whenever the selected item is not a release.
		/// </summary>
		public IBroadcastPosition SelectedPosition
		{
			get => _selectedPosition;
			set
			{
				_selectedPosition = value;
				SelectedReleasePosition = _selectedPosition as BroadcastReleasePosition;
				OnPropertyChanged();
			}
		}

		[CanBeNull]
		public BroadcastReleasePosition SelectedReleasePosition
		{
			get => _selectedReleasePosition;
			private set
			{
				if (Equals(value, _selectedReleasePosition))
					return;

				_selectedReleasePosition = value;
				OnPropertyChanged();
			}
		}

		[NotNull]
		public ICommand CreateReleaseCommand
		{
			get;
		}

		[NotNull]
		public ICommand AddCustomClickCommand
		{
			get;
		}

		[NotNull]
		public ICommand DeleteClickCommand
		{
			get;
		}

		/// <summary>
		/// Reverted releases no longer appear in Positions, so they are held here to be saved with
		/// the Delete state.
		/// </summary>
		private readonly List< BroadcastReleasePosition > _deletedReleases = new List< BroadcastReleasePosition >();


		public BroadcastReleaseEditorViewModel([NotNull] Broadcast broadcast)
		{
			_broadcast = broadcast ?? throw new ArgumentNullException(nameof(broadcast));
			_modelManager = BroadcastModelManagerBuilder.Invoke();

			CreateReleaseCommand = new RelayCommand(CreateRelease);
			AddCustomClickCommand = new RelayCommand(CreateCustomRelease);
			// Delete is enabled only while a release is selected, and DeleteRelease checks this
			// again itself.
			DeleteClickCommand = new RelayCommand(DeleteRelease, () => SelectedPosition is BroadcastReleasePosition);
			WindowTitle = Resources.str_BroadcastsReleaseEditorTitle + " - '" + broadcast.Name + "'";

			// Initialize runs last because setting SelectedNetwork triggers ReloadPositions, which
			// needs _modelManager, StartDate and DayCount to be set already.
			Initialize();
		}


		private void CreateRelease()
		{
			// Only template positions can become releases, and a release that is already selected
			// is left alone.
			if (SelectedPosition == null || SelectedPosition is BroadcastReleasePosition)
				return;

			var release = new BroadcastReleasePosition
						  {
							  BroadcastId = SelectedPosition.BroadcastId,
							  NetworkId = SelectedPosition.NetworkId,
							  Date = SelectedPosition.Date
						  };

			release.TimeStart = SelectedPosition.TimeStart;
			release.Duration = SelectedPosition.Duration;
			release.SetModelState( ModelStateEnum.New, false );

			// Replacing the item in place keeps the slot at its sorted position in the list.
			var index = Positions.IndexOf( SelectedPosition );
			Positions[ index ] = release;
			SelectedPosition = release;
		}


		private void CreateCustomRelease()
		{
			// With nothing selected, the default is midnight tomorrow. The selector then starts at
			// 12:00 with the broadcast's default duration.
			DateTime default_date = SelectedPosition?.Date ?? DateTime.Today + TimeSpan.FromDays(1);

			var selector = new ReleasePositionSelectorViewModel
						   (
							_broadcast.Name,
							default_date,
							TimeSpan.FromHours(12),
							_broadcast.DurationDefault
						   );

			var result = BroadcastDialogManager.ShowDialog(selector, CurrentWindow);

			// Both false and null, for a cancelled or closed dialog, abort the creation.
			if (result != true)
				return;

			
			var release = new BroadcastReleasePosition
						  {
							  BroadcastId = _broadcast.Id,
							  NetworkId = SelectedNetwork.Key,
							  Date = selector.Date
						  };

			release.TimeStart = selector.TimeStart;
			release.Duration = selector.Duration;
			release.SetModelState(ModelStateEnum.New, false);

			
			// This finds the first position that starts strictly later than the release, which
			// relies on the date and time order set in ReloadPositions. For example, with slots at
			// 10:00, 12:00 and 14:00, a 12:00 release is inserted before 14:00. If nothing starts
			// later, the release is appended.
			var position = Positions.SkipWhile( x => x.Date.Date + x.TimeStart <= release.Date.Date + release.TimeStart ).FirstOrDefault();

			if (position == null)
				Positions.Add( release );

			else
			{
				int index = Positions.IndexOf( position );
				Positions.Insert( index, release );
			}

			SelectedPosition = release;
		}


		private void DeleteRelease()
		{
			// A template slot with the same broadcast, network, date, start and duration takes the
			// release's place, so the time slot stays visible.
			if (!(SelectedPosition is BroadcastReleasePosition release))
				return;

			var index = Positions.IndexOf(SelectedPosition);
			Positions[index] = new BroadcastTemplatePosition
									{
										BroadcastId = release.BroadcastId,
										NetworkId = release.NetworkId,
										Date = release.Date,
										TimeStart = release.TimeStart,
										Duration = release.Duration
									};

			// Releases created in this session but not yet saved are also recorded here with the
			// Delete state.
			release.SetModelState( ModelStateEnum.Delete, false );
			_deletedReleases.Add( release );
		}


		private void Initialize()
		{
			// A broadcast bound to a network hides the selector. The name is left empty because it
			// is never shown.
			if (_broadcast.NetworkId.HasValue)
			{
				ShowNetworkSelector = false;
				SelectedNetwork = new KeyValuePair< int, string >( _broadcast.NetworkId.Value, string.Empty );
			}
			else
			{
				ShowNetworkSelector = true;

				Networks.Clear();
				foreach (var network in _modelManager.GetNetworks())
					Networks.Add(network);

				// An empty network list yields a pair with Key 0, which ReloadPositions ignores.
				SelectedNetwork = Networks.FirstOrDefault();
			}
		}


		private void ReloadPositions()
		{
			int network_id = SelectedNetwork.Key;
			// A non-positive id returns before the list is cleared, so the current positions
			// remain.
			if (network_id <= 0)
				return;

			SelectedPosition = null;
			Positions.Clear();

			// A null result leaves Positions empty. The broadcast id is the last sort key, used to
			// order positions that share a date and start time.
			var positions = _modelManager.GetBroadcastPositions( network_id, _broadcast, StartDate, DayCount )?
										 .OrderBy( x => x.Date )
										 .ThenBy( x => x.TimeStart )
										 .ThenBy( x => x.BroadcastId )
										 .ToList();

			if (positions == null)
				return;

			foreach (var position in positions)
				Positions.Add(position);

			// This selects the first position, or null when the list is empty.
			SelectedPosition = Positions.FirstOrDefault();
		}


		protected override void ModelToViewModel()
		{
			
		}

		protected override bool CheckViewModel()
		{
			return true;
		}

		protected override bool ViewModelToModel()
		{
			var releases = Positions.OfType< BroadcastReleasePosition >()
									.Where     ( x => x.ModelState != ModelStateEnum.Clone )
				                    .ToList    ();

			// Reverted releases are no longer in Positions, so they are appended here, and
			// Distinct drops any entry that appears twice.
			releases.AddRange( _deletedReleases );

			return _modelManager.UpdateReleasePositions( releases.Distinct() );
		}
	}
}
