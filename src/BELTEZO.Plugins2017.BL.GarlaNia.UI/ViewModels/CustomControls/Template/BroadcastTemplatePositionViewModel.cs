/*
 * Position view model for template positions; it differs from the base only by being read-only, so
 * the base Selected setter skips the view's selection visuals.
 */
using System.Windows;
using BELTEZO.Plugins2017.BL.GarlaNia.Model.Models.Positions;
using D23API.Broadcasts.Models;
using BELTEZO.Plugins2017.BL.GarlaNia.UI.Views.CustomControls;
using BELTEZO.Plugins2017.BL.GarlaNia.UI.ViewModels.Dialogs.Broadcasts;
using BELTEZO.Plugins2017.BL.GarlaNia.UI.ViewModels.Dialogs;
using WpfUtils.Windows.BaseViewModels.Dialogs;
using WpfUtils.Notifiers;

namespace BELTEZO.Plugins2017.BL.GarlaNia.UI.ViewModels.CustomControls.Template
{
    public class BroadcastTemplatePositionViewModel : BasePositionViewModel
    {
        public BroadcastTemplatePositionViewModel(IBroadcastPosition model, BaseDayViewModel parent = null) : base(model, parent)
        {
            IsReadOnly = true;
        }
    }
}
