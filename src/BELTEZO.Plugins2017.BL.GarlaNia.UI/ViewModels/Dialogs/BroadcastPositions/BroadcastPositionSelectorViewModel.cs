/*
 * Backs a dialog that lists the given broadcasts sorted by name and lets the user pick one. The
 * caller supplies the list, a start time and an optional preselected broadcast. Select stays
 * disabled until a broadcast is chosen.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Linq;
using CommonUtils;
using BELTEZO.Plugins2017.BL.GarlaNia.Model.Models;
using BELTEZO.Plugins2017.BL.GarlaNia.UI.Properties;
using D23API.Broadcasts.Models;
using WpfUtils.Windows.BaseViewModels.Dialogs;

#endregion

namespace BELTEZO.Plugins2017.BL.GarlaNia.UI.ViewModels.Dialogs.BroadcastPositions
{
    public class BroadcastPositionSelectorViewModel : BaseSelectDialogViewModel
    {
        #region Override

        public sealed override string WindowTitle { get; set; }
        
        #endregion


        #region Fields

        TimeSpan _duration;

        #endregion

        #region Constructors

        public BroadcastPositionSelectorViewModel(List<IBroadcast> broadcasts, TimeSpan time_start, IBroadcast selected = null)
            : base(false)
        {
            
            // Sorts into a new list, so the caller's list keeps its order; a null list makes
            // OrderBy throw here.
            Broadcasts = broadcasts.OrderBy(x => x.Name).ToList();

            TimeStart = time_start;
            // The preselected broadcast is stored as given, even if it is not in the list.
            SelectedBroadcast = selected;
            
            WindowTitle = Resources.str_BroadcastSelectorTitle;
        }
        #endregion

        #region Properties
        
        public List<IBroadcast> Broadcasts { get; }

        public IBroadcast SelectedBroadcast { get; set; }

        public TimeSpan TimeStart { get; set; }
        /// <summary>
        /// Unlike TimeStart and SelectedBroadcast, Duration raises a change notification, and does
        /// so on every set, even when the value is unchanged.
        /// </summary>
        public TimeSpan Duration
        {
            get { return _duration; }
            set
            {
                _duration = value;
                OnPropertyChanged();
            }
        }
        #endregion


        protected override bool CanSelectClick()
        {
            return SelectedBroadcast != null;
        }
    }
}
