using System;
using System.Globalization;
using System.Windows.Data;

namespace BELTEZO.Plugins2017.BL.GarlaNia.UI.Views.CustomControls.Support
{
    /// <summary>
    /// Конвертер для динамического изменения Z-index объекта в зависимости от состояния такси Наложение выделено 
    /// </summary>
    public class PositionZIndexMultiBindingConverter : IMultiValueConverter
    {
        #region Implementation of IMultiValueConverter

        /// <summary>Converts source values to a value for the binding target. The data binding engine calls this method when it propagates the values from source bindings to the binding target.</summary>
        /// <returns>A converted value.If the method returns null, the valid null value is used.A return value of <see cref="T:System.Windows.DependencyProperty" />.<see cref="F:System.Windows.DependencyProperty.UnsetValue" /> indicates that the converter did not produce a value, and that the binding will use the <see cref="P:System.Windows.Data.BindingBase.FallbackValue" /> if it is available, or else will use the default value.A return value of <see cref="T:System.Windows.Data.Binding" />.<see cref="F:System.Windows.Data.Binding.DoNothing" /> indicates that the binding does not transfer the value or use the <see cref="P:System.Windows.Data.BindingBase.FallbackValue" /> or the default value.</returns>
        /// <param name="values">The array of values that the source bindings in the <see cref="T:System.Windows.Data.MultiBinding" /> produces. The value <see cref="F:System.Windows.DependencyProperty.UnsetValue" /> indicates that the source binding has no value to provide for conversion.</param>
        /// <param name="target_types">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        public object Convert(object[] values, Type target_types, object parameter, CultureInfo culture)
        {
            // values needs at least three entries in the order moved, resize, selected. Any value
            // with another type, such as an unset binding value, yields z-index 0.
            if (!(values[0] is bool is_moved))
            {
                return 0;
            }

            if (!(values[1] is int resize))
            {
                return 0;
            }

            if (!(values[2] is bool is_selected))
            {
                return 0;
            }

            // двигается ли, размер такси, находится ли сверху
            // ноль - значит можно показать на другом tt_channel
            if (!is_selected
                && !is_moved
                && resize <= 0)
            {
                // An item that is not selected, not moving and not resizing stays on the base
                // layer 0.
                return 0;
            }

            // базовое значение для того что бы мышкой можно было вытащить на верх
            int z_answer = 0;
            // The weights set the stacking order. Moving adds 1, selection adds 10, and resizing
            // adds 100 plus the resize value. Selection and moving together add only 11, so any
            // resizing item sits above every non-resizing one. For example, moved, resize 5 and
            // selected gives 1+105+10=116.
            if (is_moved)
            {
                z_answer++;
            }

            if (resize > 0)
            {
                z_answer += 100 + resize;
            }

            if (is_selected)
            {
                z_answer += 10;
            }

            return z_answer;
        }

        /// <summary>Converts a binding target value to the source binding values.</summary>
        /// <returns>An array of values that have been converted from the target value back to the source values.</returns>
        /// <param name="value">The value that the binding target produces.</param>
        /// <param name="target_types">The array of types to convert to. The array length indicates the number and types of values that are suggested for the method to return.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        public object[] ConvertBack(object value, Type[] target_types, object parameter, CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
