using System;

namespace GarlaNia.Model.Models.Positions
{
    /// <summary>
    /// Позиция шаблона: выходит в каждый день периода, подходящий под все четыре правила (0 - любой)
    /// </summary>
    public class BroadcastTemplatePosition : BroadcastPosition
    {
        private DateTime _startDate;
        private DateTime? _endDate;
        private int _weekDayView;
        private int _weekView;
        private int _monthNumView;
        private int _monthDayView;

        public DateTime StartDate
        {
            get => _startDate;
            set => SetProperty(ref _startDate, value);
        }

        public DateTime? EndDate
        {
            get => _endDate;
            set => SetProperty(ref _endDate, value);
        }

        /// <summary>
        /// 1..7 - понедельник..воскресенье, 8 - пн-пт, 9 - сб-вс, 10 - пн-сб
        /// </summary>
        public int WeekDayView
        {
            get => _weekDayView;
            set => SetProperty(ref _weekDayView, value);
        }

        /// <summary>
        /// 1..5 - n-е семь дней месяца, 6 - чётная неделя ISO, 7 - нечётная
        /// </summary>
        public int WeekView
        {
            get => _weekView;
            set => SetProperty(ref _weekView, value);
        }

        public int MonthNumView
        {
            get => _monthNumView;
            set => SetProperty(ref _monthNumView, value);
        }

        public int MonthDayView
        {
            get => _monthDayView;
            set => SetProperty(ref _monthDayView, value);
        }

    }
}
