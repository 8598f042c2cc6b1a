/*
 * Draws a vertical time ruler on a canvas: time labels down the left and, for each, a horizontal
 * grid line running right from a fixed 40-unit gutter, plus one vertical line along that gutter.
 * Every size change clears and rebuilds all children. The horizontal line width is the smaller of
 * MaxLineWidth and 190 per day in the bound BroadcastCalendarGridViewModel. Setting MaxLineWidth
 * resizes the existing lines in place without a rebuild.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using GarlaNia.UI.ViewModels.CustomControls.Grids;

namespace GarlaNia.UI.Views.CustomControls.Support
{
    public class TimeLineVertView : Canvas
    {
        private const double TIME_LINE_WIDTH = 40.0;
        
        private double                           _maxLineWidth;
        private BroadcastCalendarGridViewModel _viewModel;

        public double MaxLineWidth
        {
            get => _maxLineWidth;
            set
            {
                _maxLineWidth = value;
                UpdateLineWidth();
            }
        }
        
        public TimeLineVertView()
        {
            SizeChanged += OnSizeChanged;
            DataContextChanged += OnDataContextChanged;
            HorizontalAlignment = HorizontalAlignment.Stretch;
            ClipToBounds = false;
        }
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            _viewModel = DataContext as BroadcastCalendarGridViewModel;
        }
        
        private void OnSizeChanged(object pSender, SizeChangedEventArgs pArgs)
        {
            Redraw();
        }

        private void Redraw()
        {
            if (double.IsNaN(ActualHeight))
            {
                return;
            }
            
            Children.Clear();
            
            // The canvas height picks the tick count: 24 gives hourly ticks, 96 gives 15-minute
            // ticks and 288 gives 5-minute ticks, so a canvas 6000 high gets 96 ticks about 62.5
            // apart.
            var lineStep = 24;
            
            if (ActualHeight > 5000)
            {
                lineStep = 96;
            }
            if (ActualHeight > 15000)
            {
                lineStep = 288;
            }

            // With 24 ticks this is 86400 / 24 = 3600 seconds, so labels run from 01:00 to 23:00;
            // the loop starts at 1, so neither midnight edge gets a tick.
            var timeStep = TimeSpan.FromDays(1).TotalSeconds / lineStep;
            var time     = timeStep;

            var lineSize = GetLineWidth();
            
            for (var i = 1; i < lineStep; i++)
            {
                var timeSpan = TimeSpan.FromSeconds(time);
                var text = timeSpan.ToString(@"hh\:mm");
                // Labels that fall on a whole hour are semibold, so the hour marks stand out at
                // 15-minute or 5-minute steps.
                var textBlock = new TextBlock
                {
                    Text       = text,
                    FontWeight = timeSpan.Minutes == 0 ? FontWeights.SemiBold : FontWeights.Normal
                };
            
                var yPos = ActualHeight * i / lineStep;

                // Shifting the label up by 9 places it roughly across its line rather than below
                // it.
                SetTop(textBlock, yPos - 9);
                SetLeft(textBlock, 5);
                Children.Add(textBlock);
                
                var horLine = new Rectangle
                {
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    Width = lineSize,
                    Height = 1,
                    StrokeThickness     = 0,
                    Fill                = (Application.Current.Resources["BroadcastDataGridLineBrush"] as SolidColorBrush),
                    SnapsToDevicePixels = true,

                };
                SetTop(horLine, yPos);
                SetLeft(horLine, TIME_LINE_WIDTH);
                Children.Add(horLine);

                time += timeStep;
            }
            
            var vertLine = new Rectangle
            {
                Width     = 1,
                Height    = ActualHeight,
                StrokeThickness = 0,
                Fill            = (Application.Current.Resources["BroadcastDataGridLineBrush"] as SolidColorBrush),
                SnapsToDevicePixels = true,

            };
            SetLeft(vertLine, TIME_LINE_WIDTH);
            vertLine.Width = 1;
            Children.Add(vertLine);
        }

        private void UpdateLineWidth()
        {
            var width = GetLineWidth();

            foreach (var child in Children)
            {
                if (child is Rectangle rect)
                {
                    // Only the 1-high horizontal lines are resized; the vertical line is as tall
                    // as the canvas and keeps its width.
                    if (!(rect.Height > 1))
                    {
                        rect.Width = width;
                    }
                }
            }
        }

        private double GetLineWidth()
        {
            // Without a view model the day count gives no bound, so MaxLineWidth alone decides the
            // width.
            var columnsWidth = double.MaxValue;
            if (_viewModel != null)
            {
                columnsWidth = _viewModel.Days.Count * 190;
            }
            
            return Math.Min(MaxLineWidth, columnsWidth);
        }
    }
}
