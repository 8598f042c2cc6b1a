/*
 * Read-only position view model, so selecting it updates Selected without calling the view's
 * select hooks.
 */
using GarlaNia.UI.ViewModels.CustomControls.Days;
using D23API.Broadcasts.Models;

namespace GarlaNia.UI.ViewModels.CustomControls.Positions;

public class BroadcastBlockPositionViewModel : BasePositionViewModel
{
    public BroadcastBlockPositionViewModel(IBroadcastPosition model, BaseDayViewModel parent = null)
        : base(model, parent)
    {
        IsReadOnly = true;
    }
}
