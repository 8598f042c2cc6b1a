/*
 * Edits a template position's period, time and four recurrence rules in a dialog view model. The
 * constructor copies the model into the view-model fields, CheckViewModel validates them, and
 * ViewModelToModel writes them back. It changes only the in-memory model, which must then be saved
 * through the manager's UpdateTemplatePositions. Rule lists are indexed so that each index equals
 * the stored rule value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarlaNia.Model.Models.Positions;
using GarlaNia.UI.Properties;
using CommonUtils.Annotations;
using WpfUtils.Windows.BaseViewModels.Dialogs;

namespace GarlaNia.UI.ViewModels.Dialogs.BroadcastTemplates
{
    public sealed class BroadcastTemplateEditorViewModel : BaseEditorDialogViewModel
    {
        #region Списки правил (индекс 0 - любой)

        /// <summary>
        /// Eleven entries, indices 0 to 10, matching WeekDayView values, where 0 means any day.
        /// </summary>
        public static IReadOnlyList<string> BroadcastDayWeekDayNameList { get; } = new[]
        {
            Resources.str_BroadcastDay_WeekDay_0, Resources.str_BroadcastDay_WeekDay_1, Resources.str_BroadcastDay_WeekDay_2,
            Resources.str_BroadcastDay_WeekDay_3, Resources.str_BroadcastDay_WeekDay_4, Resources.str_BroadcastDay_WeekDay_5,
            Resources.str_BroadcastDay_WeekDay_6, Resources.str_BroadcastDay_WeekDay_7, Resources.str_BroadcastDay_WeekDay_8,
            Resources.str_BroadcastDay_WeekDay_9, Resources.str_BroadcastDay_WeekDay_10
        };

        /// <summary>
        /// Eight entries, indices 0 to 7, matching WeekView values.
        /// </summary>
        public static IReadOnlyList<string> BroadcastDayWeekNameList { get; } = new[]
        {
            Resources.str_BroadcastDay_Week_0, Resources.str_BroadcastDay_Week_1, Resources.str_BroadcastDay_Week_2,
            Resources.str_BroadcastDay_Week_3, Resources.str_BroadcastDay_Week_4, Resources.str_BroadcastDay_Week_5,
            Resources.str_BroadcastDay_Week_6, Resources.str_BroadcastDay_Week_7
        };

        /// <summary>
        /// Thirteen entries: index 0 means any month, and 1 to 12 are month numbers.
        /// </summary>
        public static IReadOnlyList<string> BroadcastDayMonthNumNameList { get; } = new[]
        {
            Resources.str_BroadcastDay_MonthNum_0, Resources.str_BroadcastDay_MonthNum_1, Resources.str_BroadcastDay_MonthNum_2,
            Resources.str_BroadcastDay_MonthNum_3, Resources.str_BroadcastDay_MonthNum_4, Resources.str_BroadcastDay_MonthNum_5,
            Resources.str_BroadcastDay_MonthNum_6, Resources.str_BroadcastDay_MonthNum_7, Resources.str_BroadcastDay_MonthNum_8,
            Resources.str_BroadcastDay_MonthNum_9, Resources.str_BroadcastDay_MonthNum_10, Resources.str_BroadcastDay_MonthNum_11,
            Resources.str_BroadcastDay_MonthNum_12
        };

        /// <summary>
        /// Index 0 is the "any" entry, followed by "1" to "31", so a list index equals
        /// MonthDayView.
        /// </summary>
        public static IReadOnlyList<string> BroadcastDayDayList { get; } =
            new[] { Resources.str_BroadcastDay_Day_0 }.Concat(Enumerable.Range(1, 31).Select(x => x.ToString())).ToList();

        #endregion

        private readonly BroadcastTemplatePosition _model;
        private DateTime _startDate;
        private DateTime? _endDate;
        private TimeSpan _timeStart;
        private TimeSpan _duration;
        private int _weekDayView;
        private int _weekView;
        private int _monthNumView;
        private int _monthDayView;

        public override string WindowTitle { get; set; }

        public DateTime StartDate
        {
            get => _startDate;
            set
            {
                _startDate = value;
                OnPropertyChanged();
            }
        }

        public DateTime? EndDate
        {
            get => _endDate;
            set
            {
                _endDate = value;
                OnPropertyChanged();
            }
        }

        public TimeSpan TimeStart
        {
            get => _timeStart;
            set
            {
                _timeStart = value;
                OnPropertyChanged();
            }
        }

        public TimeSpan Duration
        {
            get => _duration;
            set
            {
                _duration = value;
                OnPropertyChanged();
            }
        }

        public int WeekDayView
        {
            get => _weekDayView;
            set
            {
                _weekDayView = value;
                OnPropertyChanged();
            }
        }

        public int WeekView
        {
            get => _weekView;
            set
            {
                _weekView = value;
                OnPropertyChanged();
            }
        }

        public int MonthNumView
        {
            get => _monthNumView;
            set
            {
                _monthNumView = value;
                OnPropertyChanged();
            }
        }

        public int MonthDayView
        {
            get => _monthDayView;
            set
            {
                _monthDayView = value;
                OnPropertyChanged();
            }
        }

        // --------------------------------------------
        // --------------------------------------------
        public BroadcastTemplateEditorViewModel([NotNull] BroadcastTemplatePosition model)
        {
            _model = model ?? throw new ArgumentNullException(nameof(model));
            // When the model has no Broadcast the title ends with empty quotes.
            WindowTitle = Resources.str_BroadcastTemplateEditorTitle + " - '" + model.Broadcast?.Name + "'";
            // The constructor fills the properties from the model, raising change notifications
            // before any view is bound.
            ModelToViewModel();
        }

        // --------------------------------------------
        // --------------------------------------------
        protected override void ModelToViewModel()
        {
            StartDate = _model.StartDate;
            EndDate = _model.EndDate;
            TimeStart = _model.TimeStart;
            Duration = _model.Duration;
            WeekDayView = _model.WeekDayView;
            WeekView = _model.WeekView;
            MonthNumView = _model.MonthNumView;
            MonthDayView = _model.MonthDayView;
        }

        // --------------------------------------------
        // --------------------------------------------
        protected override bool CheckViewModel()
        {
            // Duration must be positive, and an end date may equal but not precede the start. For
            // example, start and end both on the 5th passes, while an end on the 4th fails.
            return Duration > TimeSpan.Zero && (EndDate == null || EndDate.Value.Date >= StartDate.Date);
        }

        // --------------------------------------------
        // --------------------------------------------
        protected override bool ViewModelToModel()
        {
            // Dates are cut to their date part, because applicability is checked against date
            // parts.
            _model.StartDate = StartDate.Date;
            _model.EndDate = EndDate?.Date;
            _model.TimeStart = TimeStart;
            _model.Duration = Duration;
            _model.WeekDayView = WeekDayView;
            _model.WeekView = WeekView;
            _model.MonthNumView = MonthNumView;
            _model.MonthDayView = MonthDayView;
            // Always reports success; the model's ModelState is not changed here.
            return true;
        }
    }
}
