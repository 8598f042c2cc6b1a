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
            if (!(value is BroadcastTemplatePosition position)) return string.Empty;
            
            var dayOfWeek = BroadcastTemplateEditorViewModel.BroadcastDayWeekDayNameList[position.WeekDayView];
            var dayOfWeekNumber = BroadcastTemplateEditorViewModel.BroadcastDayWeekNameList[position.WeekView];
            var monthOfWeekNumber = BroadcastTemplateEditorViewModel.BroadcastDayMonthNumNameList[position.MonthNumView];
            var monthOfWeekName = BroadcastTemplateEditorViewModel.BroadcastDayDayList[position.MonthDayView];

            return new StringBuilder()
                .Append(Resources.str_BroadcastDay_WeekDay +" "+ dayOfWeek + ", ")
                .Append(Resources.str_BroadcastDay_Week +" "+ dayOfWeekNumber + ", ")
                .Append(Resources.str_BroadcastDay_Month +" "+ monthOfWeekNumber + ", ")
                .Append(Resources.str_BroadcastDay_MonthDay +" "+ monthOfWeekName).ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
