/*
 * Day view model for unsigned days, whose CreatePosition accepts only template positions.
 */
using BELTEZO.Plugins2017.BL.GarlaNia.Model.Models.Days;
using BELTEZO.Plugins2017.BL.GarlaNia.Model.Models.Positions;
using D23API.Broadcasts.Models;
using WpfUtils.Notifiers;
using WpfUtils.Windows.BaseViewModels;
using BELTEZO.Plugins2017.BL.GarlaNia.UI.ViewModels.Dialogs;

namespace BELTEZO.Plugins2017.BL.GarlaNia.UI.ViewModels.CustomControls.Template
{
    public class BroadcastUnsignedDayViewModel : BaseDayViewModel
    {
        public BroadcastUnsignedDayViewModel(IBroadcastDay model, BaseGridViewModel parent) : base(model, parent)
        {
        }

        /// <summary>
        /// Any other position kind returns without change. An accepted position is marked Created,
        /// added to the day model's positions, given a view model by AddExistingPosition, checked
        /// for collisions and then made the only selection.
        /// </summary>
        public override void CreatePosition(IBroadcastPosition base_model)
        {
            var position = base_model as BroadcastTemplatePosition;
            if (position == null)
                return;

            position.SetModelState(D23API.Base.ModelStateEnum.Created, false);
            position.Broadcast = position.Broadcast;

            Model.Positions.Add(position);

            var view_model = AddExistingPosition(position);
            UpdateCollisions();
            SetSelected(view_model, false);
        }
    }
}
