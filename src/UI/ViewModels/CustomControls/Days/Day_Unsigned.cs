using System.Windows.Input;
using System.Windows.Media.Media3D;
using GarlaNia.Model.Database;
using GarlaNia.Model.Models.Positions;
using GarlaNia.ModelProviders;
using GarlaNia.UI.ViewModels.CustomControls.Grids;
using GarlaNia.UI.ViewModels.Dialogs;
using GarlaNia.UI.ViewModels.Dialogs.Broadcasts;
using GarlaNia.UI.ViewModels.Dialogs.Dates;
using GarlaNia.UI.Views.CustomControls.Days;
using CommonUtils.BasicDateListing.Models;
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
            SignDayCommand = new RelayCommand(OnSignDayClick, () => true);
        }

        private void OnSignDayClick() => Parent.SignDay(this);

    }
}
