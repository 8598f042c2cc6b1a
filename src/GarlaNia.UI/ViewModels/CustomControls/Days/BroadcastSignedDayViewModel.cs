/*
 * Read-only day view model for a signed day; its only addition is a command that passes the day to
 * the grid's UnsignDay.
 */
using WpfUtils.Notifiers;
using WpfUtils.Windows.BaseViewModels;
using RelayCommand = WpfUtils.Notifiers.RelayCommand;

namespace GarlaNia.UI.ViewModels.CustomControls.Days;

using System.Windows.Input;
using Grids;
using D23API.Broadcasts.Models;

public class BroadcastSignedDayViewModel : BaseDayViewModel
{
    public ICommand UnsignDayClickCommand { get; }

    public BroadcastSignedDayViewModel(IBroadcastDay model, BroadcastCalendarGridViewModel parent)
        : base(model, parent)
    {
        // It is marked read-only after the base constructor has run.
        IsReadOnly = true;
        UnsignDayClickCommand = new RelayCommand(UnsignDayClick, null);
    }

    private void UnsignDayClick() => Parent.UnsignDay(this);
}
