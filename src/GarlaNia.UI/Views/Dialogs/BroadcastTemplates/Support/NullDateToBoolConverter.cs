/*
 * Two-way converter between an optional date and a boolean flag for bindings.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace GarlaNia.UI.Views.Dialogs.BroadcastTemplates.Support
{
    public class NullDateToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type target_type, object parameter, CultureInfo culture)
        {
            // Any boxed DateTime gives true, and null gives false.
            return value is DateTime;
        }

        public object ConvertBack(object value, Type target_type, object parameter, CultureInfo culture)
        {
            bool has_date;
            if (value is bool)
                has_date = (bool)value;
            else
                return null;

            // Setting the flag yields today's date with no time part, and clearing it yields null.
            return has_date ? (DateTime?)DateTime.Now.Date : null;
        }
    }
}
