/*
 * Backs a dialog that picks one broadcast from a name-sorted copy of the given list, together with
 * a start time and a duration. Picking a concrete Broadcast loads its default duration into
 * Duration, and CanSelectClick reports false until a broadcast is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarlaNia.Model.Models;
using GarlaNia.UI.Properties;
using CommonUtils.Annotations;
using D23API.Broadcasts.Models;
using WpfUtils.Windows.BaseViewModels.Dialogs;

namespace GarlaNia.UI.ViewModels.Dialogs.BroadcastPositions
{
	public class BroadcastPositionSelectorViewModel : BaseSelectDialogViewModel
	{
		private TimeSpan _duration;

		private IBroadcast _selectedBroadcast;


		public sealed override string WindowTitle
		{
			get;
			set;
		}

		[NotNull]
		public List< IBroadcast > Broadcasts
		{
			get;
		}

		public IBroadcast SelectedBroadcast
		{
			get => _selectedBroadcast;
			set
			{
				if (Equals(value, _selectedBroadcast))
					return;

				_selectedBroadcast = value;
				OnPropertyChanged();

				// Only concrete Broadcast instances carry a default duration. Other IBroadcast
				// implementations, and null, leave Duration as it was.
				if (_selectedBroadcast is Broadcast broadcast)
					Duration = broadcast.DurationDefault;
			}
		}

		public TimeSpan TimeStart
		{
			get;
			set;
		}

		public TimeSpan Duration
		{
			get => _duration;
			set
			{
				_duration = value;
				OnPropertyChanged();
			}
		}


		public BroadcastPositionSelectorViewModel([NotNull] List< IBroadcast > broadcasts, TimeSpan time_start, IBroadcast selected = null)
			: base(false)
		{
			// Sorting builds a new list, so the caller's list keeps its order. A null list throws
			// here.
			Broadcasts = broadcasts.OrderBy(x => x.Name).ToList();
			TimeStart = time_start;
			// This goes through the property rather than the field, so a preselected Broadcast
			// also sets Duration.
			SelectedBroadcast = selected;
			
			WindowTitle = Resources.str_BroadcastSelectorTitle;
		}


		protected override bool CanSelectClick()
		{
			return SelectedBroadcast != null;
		}
	}
}
