/*
 * Turns a BroadcastTemplatePosition into a one-line, comma-separated description for WPF bindings.
 * It uses the position's four View indices to look up names in static lists on
 * BroadcastTemplateEditorViewModel, and puts a localized resource label before each name.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows.Data;
using GarlaNia.Model.Models.Positions;
using GarlaNia.UI.Properties;
using GarlaNia.UI.ViewModels.Dialogs.BroadcastTemplates;

namespace GarlaNia.UI.Views.CustomConverters
{
    public class BroadcastTemplatePositionToDescriptionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any other value, including null, gives an empty string instead of throwing.
            if (!(value is BroadcastTemplatePosition position)) return string.Empty;
            
            // Each View property is used directly as a lookup index, so every value these
            // properties can take must have an entry in its list.
            var weekDayName = BroadcastTemplateEditorViewModel.BroadcastDayWeekDayNameList[position.WeekDayView];
            var weekName = BroadcastTemplateEditorViewModel.BroadcastDayWeekNameList[position.WeekView];
            var monthName = BroadcastTemplateEditorViewModel.BroadcastDayMonthNumNameList[position.MonthNumView];
            var monthDayName = BroadcastTemplateEditorViewModel.BroadcastDayDayList[position.MonthDayView];

            // The parts always appear in this order: week day, week, month, month day.
            return new StringBuilder()
                .Append(Resources.str_BroadcastDay_WeekDay +" "+ weekDayName + ", ")
                .Append(Resources.str_BroadcastDay_Week +" "+ weekName + ", ")
                .Append(Resources.str_BroadcastDay_Month +" "+ monthName + ", ")
                .Append(Resources.str_BroadcastDay_MonthDay +" "+ monthDayName).ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The conversion is one-way, so binding back to the source throws.
            throw new NotSupportedException();
        }
    }
}
