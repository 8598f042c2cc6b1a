/*
 * Draws a vertical 24-hour scale on a Canvas: time labels with a horizontal grid line at each
 * step, plus a vertical divider at x = TIME_LINE_WIDTH. Every size change clears and rebuilds all
 * children, while setting MaxLineWidth only rewidths the existing grid lines. Grid line width is
 * capped both by MaxLineWidth and by 150 pixels per day of the BaseGridViewModel taken from
 * DataContext.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using BELTEZO.Plugins2017.BL.GarlaNia.UI.ViewModels.CustomControls;

namespace BELTEZO.Plugins2017.BL.GarlaNia.UI.Views.CustomControls
{
    /// <summary>
    /// Контрол с отображением линии времени
    /// </summary>
    public class TimeLineVertView : Canvas
    {
        // ширина заголовка времени
        private const double TIME_LINE_WIDTH = 40;

        public double MaxLineWidth
        {
            get { return _maxLineWidth; }
            // Does not trigger a redraw and only adjusts existing lines; the field starts at 0, so
            // lines are zero wide until this is set.
            set
            {
                _maxLineWidth = value;
                UpdateLineWidth();
            }
        }

        #region Fields

        private double _maxLineWidth;

        private BaseGridViewModel _viewModel;

        #endregion

        #region Construction and destruction methods

        public TimeLineVertView()
        {
            SizeChanged += OnSizeChanged;
            DataContextChanged += OnDataContextChanged;
            HorizontalAlignment = HorizontalAlignment.Stretch;
            ClipToBounds = false;
        }

        #endregion

        #region Event processing

        #region Main view events

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // Only cached, so a new DataContext changes line widths at the next Redraw or
            // MaxLineWidth change.
            _viewModel = DataContext as BaseGridViewModel;
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs args)
        {
            Redraw();
        }

        #endregion

        #endregion

        #region Auxiliary methods

        /// <summary>
        /// Перерисовка
        /// </summary>
        private void Redraw()
        {
            if (double.IsNaN(ActualHeight))
            {
                return;
            }

            // All previous labels and lines are discarded, so each redraw starts from an empty
            // canvas.
            Children.Clear();

            // количество линий
            int line_count = 24;
            // Taller canvases get denser steps: 24 lines up to 5000 px, 96 above 5000 px and 288
            // above 15000 px.
            if (ActualHeight > 5000)
            {
                line_count = 96;
            }
            if (ActualHeight > 15000)
            {
                line_count = 24 * 12;
            }
            // Seconds per step: 86400 / 24 = 3600 (hourly), 86400 / 96 = 900 (15 minutes), 86400 /
            // 288 = 300 (5 minutes).
            double delta = TimeSpan.FromDays(1).TotalSeconds / line_count;

            // рисуем дивайдеры и подписи
            double title_step = delta;
            double line_width = GetLineWidth();
            // Starts at 1 and stops before line_count, so 00:00 and 24:00 get no label or line;
            // title_step advances by delta with each i.
            for (int i = 1; i < line_count; i++)
            {
                TimeSpan title_timespan = TimeSpan.FromSeconds(title_step);

                // добавляем подпись
                string title = title_timespan.ToString("hh\\:mm");
                // каждый час выделяем жирным
                TextBlock header = new TextBlock
                {
                    Text = title,
                    FontWeight = title_timespan.Minutes == 0 ? FontWeights.SemiBold : FontWeights.Normal
                };
                // Steps are spaced in proportion to the height, e.g. height 2400 with 24 lines
                // puts i = 1 at y = 100; the label sits 9 px above its line.
                double y = ActualHeight * i / line_count;
                SetTop(header, y - 9);
                SetLeft(header, 5);
                Children.Add(header);

                // добавляем линию
                Rectangle rect = new Rectangle
                {
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    Width = line_width,
                    Height = 1,
                    StrokeThickness = 0,
                    Fill = Application.Current.Resources["BroadcastDataGridLineBrush"] as SolidColorBrush,

                    // выравнивается пиксел в пиксел
                    SnapsToDevicePixels = true
                };
                Canvas.SetTop(rect, y);
                // Grid lines start at the divider, to the right of the label column.
                Canvas.SetLeft(rect, TIME_LINE_WIDTH);
                Children.Add(rect);

                title_step += delta;
            }

            // разделительная линия
            Rectangle divider = new Rectangle
            {
                Width = 1,
                Height = ActualHeight,
                StrokeThickness = 0,
                Fill = Application.Current.Resources["BroadcastDataGridLineBrush"] as SolidColorBrush,

                // выравнивается пиксел в пиксел
                SnapsToDevicePixels = true
            };
            Canvas.SetLeft(divider, TIME_LINE_WIDTH);
            divider.Width = 1;
            Children.Add(divider);
        }

        private void UpdateLineWidth()
        {
            double width = GetLineWidth();
            foreach (object child in Children)
            {
                Rectangle line = child as Rectangle;
                // Grid lines are 1 pixel high; the divider is ActualHeight tall and is skipped
                // whenever that exceeds 1.
                if (line is object && !(line.Height > 1))
                {
                    line.Width = width;
                }
            }
        }

        private double GetLineWidth()
        {
            double daysWidth = double.MaxValue;
            if (_viewModel != null)
            {
                // 150 pixels per day, e.g. 3 days give 450, so with MaxLineWidth 600 the lines are
                // 450 wide; without a view model only MaxLineWidth limits them.
                daysWidth = _viewModel.Days.Count * 150;
            }
            return Math.Min(MaxLineWidth, daysWidth);
        }
        #endregion
    }
}
