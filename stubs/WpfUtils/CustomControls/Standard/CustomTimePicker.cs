// Stand-in for the maker's WpfUtils library: CustomTimePicker.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WpfUtils.CustomControls.Standard
{
    /// <summary>
    /// Text box editing a time of day as hh:mm (h:mm:ss is accepted too); invalid text reverts.
    /// </summary>
    public class CustomTimePicker : UserControl
    {
        #region Fields

        private const string DisplayFormat = @"hh\:mm";

        private static readonly string[] _parseFormats =
        {
            @"h\:mm",
            @"hh\:mm",
            @"h\:mm\:ss",
            @"hh\:mm\:ss"
        };

        private readonly TextBox _textBox;

        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            nameof(Value),
            typeof(TimeSpan),
            typeof(CustomTimePicker),
            new FrameworkPropertyMetadata(TimeSpan.Zero, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        #endregion

        #region Constructors

        public CustomTimePicker()
        {
            _textBox = new TextBox
            {
                MinWidth = 50,
                VerticalContentAlignment = VerticalAlignment.Center,
                Text = FormatValue(Value)
            };
            _textBox.LostKeyboardFocus += OnTextBoxLostKeyboardFocus;
            _textBox.KeyDown += OnTextBoxKeyDown;
            Content = _textBox;
        }

        #endregion

        #region Properties

        public TimeSpan Value
        {
            get
            {
                return (TimeSpan)GetValue(ValueProperty);
            }
            set
            {
                SetValue(ValueProperty, value);
            }
        }

        #endregion

        #region Event processing

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = (CustomTimePicker)d;
            picker._textBox.Text = FormatValue((TimeSpan)e.NewValue);
        }

        private void OnTextBoxLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            CommitText();
        }

        private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                CommitText();
            }
            else if (e.Key == Key.Escape)
            {
                _textBox.Text = FormatValue(Value);
            }
        }

        #endregion

        #region Auxiliary methods

        private void CommitText()
        {
            var text = _textBox.Text == null ? string.Empty : _textBox.Text.Trim();
            if (text == FormatValue(Value))
            {
                // Unchanged text: keep any seconds the value may carry.
                return;
            }

            if (TimeSpan.TryParseExact(text, _parseFormats, CultureInfo.InvariantCulture, out var parsed)
                && parsed < TimeSpan.FromDays(1))
            {
                Value = parsed;
            }

            _textBox.Text = FormatValue(Value);
        }

        private static string FormatValue(TimeSpan value)
        {
            return value.ToString(DisplayFormat, CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
