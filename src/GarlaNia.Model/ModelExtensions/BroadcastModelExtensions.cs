/*
 * Provides extension methods that copy one model's fields onto another and set a broadcast's model
 * state through BaseModel. Broadcast.Clone relies on UpdateModel to fill a new instance.
 */
using GarlaNia.Model.Models;
using GarlaNia.Model.Models.Positions;
using CommonUtils.ModelProviders;
using D23API.Base;
using D23API.Broadcasts.Models;

namespace GarlaNia.Model.ModelExtensions
{
    public static class BroadcastModelExtensions
    {
        #region UpdateModel

        /// <summary>
        /// Копирует поля <paramref name="source"/> в <paramref name="target"/> и возвращает <paramref name="target"/>
        /// </summary>
        public static IBroadcast UpdateModel(this IBroadcast target, IBroadcast source)
        {
            // When either side is not a Broadcast nothing is copied and target is returned
            // unchanged. Id is never copied.
            if (target is not Broadcast to || source is not Broadcast from)
            {
                return target;
            }

            to.Name = from.Name;
            to.Description = from.Description;
            to.DurationDefault = from.DurationDefault;
            to.Color = from.Color;
            to.NetworkId = from.NetworkId;
            to.Deleted = from.Deleted;
            // The model state is copied too, so a copy carries the source's New, Delete or Clone
            // state.
            to.ModelState = from.ModelState;
            return to;
        }

        public static BroadcastReleasePosition UpdateModel(this BroadcastReleasePosition target, BroadcastReleasePosition source)
        {
            UpdatePosition(target, source);
            target.Theme = source.Theme;
            target.Description = source.Description;
            target.CreatedFromTemplate = source.CreatedFromTemplate;
            target.ModelState = source.ModelState;
            return target;
        }

        public static BroadcastTemplatePosition UpdateModel(this BroadcastTemplatePosition target, BroadcastTemplatePosition source)
        {
            UpdatePosition(target, source);
            target.StartDate = source.StartDate;
            target.EndDate = source.EndDate;
            target.WeekDayView = source.WeekDayView;
            target.WeekView = source.WeekView;
            target.MonthNumView = source.MonthNumView;
            target.MonthDayView = source.MonthDayView;
            target.ModelState = source.ModelState;
            return target;
        }

        private static void UpdatePosition(BroadcastPosition target, BroadcastPosition source)
        {
            target.Id = source.Id;
            target.BroadcastId = source.BroadcastId;
            // The Broadcast reference is shared, not duplicated.
            target.Broadcast = source.Broadcast;
            target.NetworkId = source.NetworkId;
            target.Date = source.Date;
            target.TimeStart = source.TimeStart;
            target.Duration = source.Duration;
        }

        #endregion

        #region ModelState

        /// <summary>
        /// A model that does not derive from BaseModel is left as it is.
        /// </summary>
        public static void SetModelState(this IBroadcast model, ModelStateEnum model_state, bool notify = true)
        {
            (model as BaseModel)?.SetModelState(model_state, notify);
        }

        #endregion
    }
}
