/*
 * Read-only position view model for template positions; selecting it skips the view's select
 * hooks.
 */
using GarlaNia.UI.ViewModels.CustomControls.Days;
using D23API.Broadcasts.Models;

namespace GarlaNia.UI.ViewModels.CustomControls.Positions;

public class BroadcastTemplatePositionViewModel : BasePositionViewModel
{

    public BroadcastTemplatePositionViewModel(IBroadcastPosition model, BaseDayViewModel parent = null)
        : base(model, parent)
    {
        IsReadOnly = true;
    }
}
