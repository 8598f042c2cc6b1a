/*
 * Computes a position's z-index from Collision, NestingLevel and Selected, in that binding order.
 * A selected item goes to 200, a colliding one goes one above its nesting level, and any other
 * stays at its nesting level.
 */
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
			var collision = _values[0] is true;
			// A missing or non-int level counts as 0.
			var nesting_level = _values[1] as int? ?? 0;
			var selected = _values[2] is true;

			// For example, level 3 gives 4 when colliding, 3 otherwise, and 200 when selected.
			return selected ? 200 : collision ? nesting_level + 1 : nesting_level;
		}

		[SuppressMessage("ReSharper", "RedundantNameQualifier")]
		public object[] ConvertBack(object _value, Type[] _target_types, object _parameter,
			System.Globalization.CultureInfo _culture)
		{
			// One-way converter; values are never written back.
			throw new NotSupportedException();
		}
	}
}
