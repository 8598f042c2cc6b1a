using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Data;

namespace GarlaNia.UI.Views.CustomControls.Support.Converters
{
	public class PositionZIndexMultiBindingConverter : IMultiValueConverter
	{
		[SuppressMessage("ReSharper", "RedundantNameQualifier")]
		public object Convert(object[] _values, Type _target_type, object _parameter,
			System.Globalization.CultureInfo _culture)
		{
			var collision = (bool)_values[0];
			var nesting_level = (int)_values[1];
			var selected = (bool)_values[2];

			return selected ? 200 : collision ? nesting_level + 1 : nesting_level;
		}

		[SuppressMessage("ReSharper", "RedundantNameQualifier")]
		public object[] ConvertBack(object _value, Type[] _target_types, object _parameter,
			System.Globalization.CultureInfo _culture)
		{
			throw new NotSupportedException();
		}
	}
}
