/*
 * Draws the vertical time scale beside the days area. It paints a background that fades to gray at
 * the right edge, then labels every two hours from 0 to 24, spaced over its actual height as a
 * 1440-minute day. It repaints on load, and setting MaxLineWidth invalidates its inner grid.
 */
using System.Windows;
using System.Windows.Media;
using WpfUtils.Converters;

namespace BELTEZO.Plugins2017.BL.GarlaNia.UI.Views.CustomControls.Support
{
	/// <summary>
	///     Логика взаимодействия для TimeLineVertView.xaml
	/// </summary>
	public partial class TimeLineVertView
	{
		public double MaxLineWidth
		{
			get { return (double)GetValue(LineWidthProperty); }
			set { SetValue(LineWidthProperty, value); }
		}

		public static readonly DependencyProperty LineWidthProperty =
			DependencyProperty.Register("MaxLineWidth",
				typeof(double),
				typeof(TimeLineVertView),
				new FrameworkPropertyMetadata(new PropertyChangedCallback(OnLinePropertyChanged)));

		public Color LineBrushColor
		{
			get { return (Color)GetValue(LineBrushColorProperty); }
			set { SetValue(LineBrushColorProperty, value); }
		}

		public static readonly DependencyProperty LineBrushColorProperty =
			DependencyProperty.Register("LineBrushColor",
				typeof(Color),
				typeof(TimeLineVertView),
				new FrameworkPropertyMetadata(new PropertyChangedCallback(OnLineColorPropertyChanged)));

		public TimeLineVertView()
		{
			InitializeComponent();

			Loaded += (_sender, _e) => InvalidateVisual();
			LineBrushColor = Colors.Green;
		}

		protected override void OnRender(DrawingContext _drawing_context)
		{
			base.OnRender(_drawing_context);

			DrawTime(_drawing_context);
		}

		private void DrawTime(DrawingContext _drawing_context)
		{
			const double dashWidth = 0;
			const double dashLength = 0;
			const double fontSize = 10;

			const double characterSize = fontSize / 2.5;

			{
				var brush = new LinearGradientBrush
				{
					StartPoint = new Point(0, 0.5),
					EndPoint = new Point(1, 0.5),
				};
				brush.GradientStops.Add(new GradientStop(Colors.Transparent, 0.0));
				// Transparent across the first 95% of the width, then blending to gray at the
				// right edge.
				brush.GradientStops.Add(new GradientStop(Colors.Transparent, 0.95));
				brush.GradientStops.Add(new GradientStop(Colors.Gray, 1.0));

				var rect = new Rect(0, 0, ActualWidth - 0d, ActualHeight);
				_drawing_context.DrawRectangle(brush, null, rect);
			}
			{
				var pen = new Pen(new SolidColorBrush(Color.FromArgb(255, 128, 128, 128)), 1.5)
				{
					DashStyle = new DashStyle(new double[] { dashWidth, dashLength }, 0),
				};

				// Steps of 120 minutes give 13 labels, for hours 0 through 24.
				for (var i = 0; i <= 1440; i += 120)
				{
					// The label is the hour with at least two digits, so i = 120 gives "02" and i
					// = 600 gives "10".
					var formatted_text = new FormattedText($"{i / 60f:00.##}", System.Globalization.CultureInfo.CurrentUICulture, System.Windows.FlowDirection.LeftToRight, new Typeface("/Fonts/Bariol-Regular.otf"), fontSize, Brushes.DarkGray);
					var position = ActualHeight * i / 1440;

					// The first label sits at the top edge, the last is lifted by the font size to
					// stay inside, and the rest are centred on their line.
					position = position == 0
						? 0
						: i == 1440
							? ActualHeight - fontSize
							: position - fontSize / 2;

					// Places the labels near the right edge, with a 2 px margin.
					var x = ActualWidth - fontSize * 2 - 2;
					var char_befor = (int)formatted_text.Text.Length;
					if (char_befor == 1)
					{
						x += fontSize - 1;
					}

					_drawing_context.DrawText(formatted_text, new Point(x, position));
				}
			}
		}

		private static void OnLinePropertyChanged(DependencyObject _dependency_object, DependencyPropertyChangedEventArgs _event_args)
		{
			var view = _dependency_object as TimeLineVertView;
			// Only the inner grid is invalidated, not this control itself.
			view?.MainGrid.InvalidateVisual();
		}

		private static void OnLineColorPropertyChanged(DependencyObject _dependency_object, DependencyPropertyChangedEventArgs _event_args)
		{
		}
	}
}
