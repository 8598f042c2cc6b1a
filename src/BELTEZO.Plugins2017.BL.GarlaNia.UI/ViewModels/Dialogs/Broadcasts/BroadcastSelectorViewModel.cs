/*
 * Backs a dialog for picking a broadcast, with an option to hide or show broadcasts marked
 * deleted. The constructor sorts the list by name and wraps it in its default collection view with
 * a Name sort. It then applies the filter. Toggling ShowDeleted reapplies the filter and clears a
 * selection the filter hides. Select is enabled only while a broadcast is selected, and
 * ResetSelectedItem replaces the selection with a new Broadcast(0).
 */
#region Usings

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using CommonUtils;
using BELTEZO.Plugins2017.BL.GarlaNia.Model.Models;
using BELTEZO.Plugins2017.BL.GarlaNia.UI.Properties;
using D23API.Broadcasts.Models;
using WpfUtils.Windows.BaseViewModels.Dialogs;

#endregion

namespace BELTEZO.Plugins2017.BL.GarlaNia.UI.ViewModels.Dialogs.Broadcasts
{
    public class BroadcastSelectorViewModel : BaseSelectDialogViewModel
    {
        #region Override

        public sealed override string WindowTitle { get; set; }
        
        #endregion


        #region Fields

        bool _showDeleted;
        TimeSpan _duration;

        #endregion

        #region Constructors

        public BroadcastSelectorViewModel(List<IBroadcast> broadcasts, TimeSpan time_start, Broadcast selected = null)
            : base(selected != null)
        {
            
            Broadcasts = broadcasts.OrderBy(x => x.Name).ToList();

            TimeStart = time_start;
            SelectedBroadcast = selected;

            // GetDefaultView returns the view shared by every binding to this list instance, so
            // the filter and sort set here apply to all of them.
            BroadcastsView = CollectionViewSource.GetDefaultView(Broadcasts);

            BroadcastsView.Filter = null; // Remove default filter
            BroadcastsView.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));

            // _showDeleted starts false, so deleted broadcasts are hidden at first, and a deleted
            // preselection is cleared.
            UpdateFilter();
            
            WindowTitle = Resources.str_BroadcastSelectorTitle;
        }
        #endregion

        protected override void ResetSelectedItem()
        {
            SelectedBroadcast = new Broadcast(0);
        }


        #region Properties

        public ICollectionView BroadcastsView { get;  }
        public List<IBroadcast> Broadcasts { get; }
        

        public IBroadcast SelectedBroadcast { get; set; }

        public TimeSpan TimeStart { get; set; }
        public TimeSpan Duration
        {
            get { return _duration; }
            set
            {
                _duration = value;
                OnPropertyChanged();
            }
        }

        public bool ShowDeleted
        {
            get { return _showDeleted; }
            set
            {
                if (value == _showDeleted) return;
                _showDeleted = value;
                OnPropertyChanged();

                UpdateFilter();
            }
        }

        void UpdateFilter()
        {
            if (_showDeleted)
            {
                // Even when deleted broadcasts are shown, items that are not the Broadcast class
                // are filtered out.
                BroadcastsView.Filter = x => x is Broadcast;
            }
            else
            {
                // Keeps only items whose Deleted is 0; a value such as 1 hides the item, and a
                // non-Broadcast gives null, which is not 0.
                BroadcastsView.Filter = x => (x as Broadcast)?.Deleted == 0;
            }

            // Clears a selection the filter hid; since SelectedBroadcast raises no notification,
            // this change is silent.
            if (!BroadcastsView.Contains(SelectedBroadcast))
                SelectedBroadcast = null;
        }
        #endregion


        protected override bool CanSelectClick()
        {
            return SelectedBroadcast != null;
        }
    }
}
