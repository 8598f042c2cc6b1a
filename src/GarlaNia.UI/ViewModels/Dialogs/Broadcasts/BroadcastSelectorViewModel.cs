/*
 * Backs a dialog that picks a broadcast through a filtered, name-sorted view over a name-sorted
 * copy of the given list. ShowDeleted switches the filter between all Broadcast items and only
 * those with Deleted equal to 0. Other IBroadcast types are always hidden. After each filter
 * change, a selection that is no longer visible is cleared.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using GarlaNia.Model.Models;
using GarlaNia.UI.Properties;
using CommonUtils;
using CommonUtils.Annotations;
using D23API.Broadcasts.Models;
using WpfUtils.Windows.BaseViewModels.Dialogs;

namespace GarlaNia.UI.ViewModels.Dialogs.Broadcasts
{
	public class BroadcastSelectorViewModel : BaseSelectDialogViewModel
	{
		private bool _showDeleted;

		private TimeSpan _duration;

		
		public sealed override string WindowTitle
		{
			get;
			set;
		}

		
		[NotNull]
		public ICollectionView BroadcastsView
		{
			get;
		}

		[NotNull]
		public List< IBroadcast > Broadcasts
		{
			get;
		}

		public IBroadcast SelectedBroadcast
		{
			get;
			set;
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

		public bool ShowDeleted
		{
			get => _showDeleted;
			set
			{
				if (value == _showDeleted)
					return;

				_showDeleted = value;
				OnPropertyChanged();

				UpdateFilter();
			}
		}


		public BroadcastSelectorViewModel([NotNull] List< IBroadcast > broadcasts, TimeSpan time_start, Broadcast selected = null)
			: base(selected != null)
		{
			Broadcasts = broadcasts.OrderBy(x => x.Name).ToList();
			TimeStart = time_start;
			SelectedBroadcast = selected;

			// Broadcasts is a new list built above, so this default view is separate from any view
			// of the caller's list.
			BroadcastsView = CollectionViewSource.GetDefaultView(Broadcasts);
			BroadcastsView.Filter = null;
			BroadcastsView.SortDescriptions.Add(new SortDescription(nameof(IBroadcast.Name), ListSortDirection.Ascending));

			// This applies the initial filter, which hides deleted broadcasts because _showDeleted
			// starts false, so a preselected deleted broadcast is cleared here.
			UpdateFilter();

			
			WindowTitle = Resources.str_BroadcastSelectorTitle;
		}


		protected override void ResetSelectedItem()
		{
			// The reset uses a new Broadcast(0) rather than null, so CanSelectClick still returns
			// true afterwards.
			SelectedBroadcast = new Broadcast(0);
		}


		private void UpdateFilter()
		{
			if (_showDeleted)
				BroadcastsView.Filter = x => x is Broadcast;
			else
				BroadcastsView.Filter = x => x is Broadcast broadcast && broadcast.Deleted == 0;

			// Contains checks the filtered view, so a selection hidden by the filter, or a null
			// selection, ends up as null.
			if (!BroadcastsView.Contains(SelectedBroadcast))
				SelectedBroadcast = null;
		}


		protected override bool CanSelectClick()
		{
			return SelectedBroadcast != null;
		}
	}
}
