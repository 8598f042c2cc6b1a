/*
 * Editable day view model for an unsigned day. It adds a single command that passes the day to the
 * grid's SignDay, the counterpart of the signed day's unsign command.
 */
using System.Windows.Input;
using GarlaNia.Model.Models.Positions;
using GarlaNia.UI.ViewModels.CustomControls.Grids;
using GarlaNia.UI.ViewModels.Dialogs;
using GarlaNia.UI.ViewModels.Dialogs.Broadcasts;
using D23API.Broadcasts.Models;
using WpfUtils.Notifiers;
using WpfUtils.Windows.BaseViewModels;
using WpfUtils.Windows.BaseViewModels.Dialogs;
using RelayCommand = WpfUtils.Notifiers.RelayCommand;

namespace GarlaNia.UI.ViewModels.CustomControls.Days
{
    public class BroadcastUnsignedDayViewModel : BaseDayViewModel
    {
        public ICommand SignDayCommand { get; }
        public BroadcastUnsignedDayViewModel(IBroadcastDay model, BroadcastCalendarGridViewModel parent) : base(model, parent)
        {
            // The can-execute delegate returns true, so the command is always enabled.
            SignDayCommand = new RelayCommand(OnSignDayClick, () => true);
        }

        private void OnSignDayClick() => Parent.SignDay(this);

    }
}
