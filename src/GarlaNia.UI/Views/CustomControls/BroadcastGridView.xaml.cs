/*
 * Keeps a scrollable calendar grid aligned: day columns sit in MainStackPanel inside
 * DaysAreaScrollViewer, while a header strip follows it horizontally and a time line follows it
 * vertically. Scroll, size and mouse events feed UpdateTimeLinePosition, UpdateHeaderPosition and
 * UpdateDaysAreaPosition, which copy offsets and sizes from one scroll viewer to another. Two
 * one-shot flags break the loop in which scrolling one viewer raises a ScrollChanged that would
 * scroll the other back. The view model comes from DataContext and receives this view through its
 * View property, then adds and removes day columns through IGridView. Update does nothing until
 * Loaded has run.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using GarlaNia.UI.ViewModels.CustomControls.Grids;

namespace GarlaNia.UI.Views.CustomControls
{
    public partial class BroadcastGridView : IGridView
    {
        /// <summary>
        /// Set once in OnLoaded; until then Update returns at once, so sizes read before the first
        /// layout are never applied.
        /// </summary>
        private bool _loaded;

        private BroadcastCalendarGridViewModel _viewModel;

        /// <summary>
        /// One-shot guard set by UpdateDaysAreaPosition: its scroll of the days area raises
        /// ScrollChanged, and without this guard the next UpdateTimeLinePosition would push that
        /// offset straight back into the time line.
        /// </summary>
        private bool _ignoreUpdateTimeLinePositionOnce;

        /// <summary>
        /// Mirror guard for the other direction, set by UpdateTimeLinePosition so the time line
        /// ScrollChanged it causes does not scroll the days area again.
        /// </summary>
        private bool _ignoreUpdateDaysAreaPositionOnce;

        public BroadcastGridView()
        {
            InitializeComponent();

            DataContextChanged += OnDataContextChanged;
            Loaded += OnLoaded;

            MainBorder.MouseDown += MainBorder_OnMouseDown;

            HeaderScrollViewer.PreviewMouseDown += HeaderScrollViewer_OnPreviewMouseDown;

            DaysAreaScrollViewer.PreviewMouseWheel += DaysAreaScrollViewer_OnPreviewMouseWheel;
            DaysAreaScrollViewer.ScrollChanged += DaysAreaScrollViewer_OnScrollChanged;
            DaysAreaScrollViewer.SizeChanged += DaysAreaScrollViewer_OnSizeChanged;

            MainStackPanel.PreviewKeyDown += MainStackPanel_OnPreviewKeyDown;
            MainStackPanel.PreviewMouseDown += MainStackPanel_OnPreviewMouseDown;
            MainStackPanel.SizeChanged += MainStackPanel_OnSizeChanged;

            TimeLineScrollViewer.ScrollChanged += TimeLineScrollViewer_OnScrollChanged;

            // Focus is taken here and again on every mouse press, so MainStackPanel's
            // PreviewKeyDown keeps receiving keys.
            MainStackPanel.Focus();
            Keyboard.Focus(MainStackPanel);
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Any other DataContext type gives null; the view is then not attached, and handlers
            // that use _viewModel?. skip the call.
            _viewModel = DataContext as BroadcastCalendarGridViewModel;
            if (_viewModel != null)
            {
                _viewModel.View = this;
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs routed_event_args)
        {
            _loaded = true;
            Update();
            // Queued at Background priority so it runs after pending layout, when
            // DaysAreaScrollViewer.ActualHeight holds a real value.
            Dispatcher.BeginInvoke(new Action(ResetScale), DispatcherPriority.Background);
        }

        private void MainStackPanel_OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateTimeLinePosition();
            UpdateHeaderPosition();
        }

        private void DaysAreaScrollViewer_OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            UpdateTimeLinePosition();
            UpdateHeaderPosition();
        }

        private void HeaderScrollViewer_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Deferred so the header has finished its own scroll from this click before its offset
            // is copied to the days area.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                DaysAreaScrollViewer.ScrollToHorizontalOffset(HeaderScrollViewer.HorizontalOffset);
                UpdateTimeLinePosition();
            }), DispatcherPriority.Background);
        }

        private void TimeLineScrollViewer_OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            UpdateDaysAreaPosition();
            TimeLineScrollUpdateViewModel();
        }

        private void TimeLineScrollUpdateViewModel()
        {
            // Passes the full time line height, the current top offset and the viewport height.
            _viewModel?.SetTimeLineScrollPosition(TimeLineVert.ActualHeight,
                                                  TimeLineScrollViewer.ContentVerticalOffset,
                                                  TimeLineScrollViewer.ActualHeight);
        }

        private void UpdateTimeLinePosition()
        {
            if (_ignoreUpdateTimeLinePositionOnce)
            {
                _ignoreUpdateTimeLinePositionOnce = false;
                return;
            }

            // ScrollToVerticalOffset below raises a time line ScrollChanged; this makes the
            // resulting UpdateDaysAreaPosition return without scrolling back.
            _ignoreUpdateDaysAreaPositionOnce = true;

            // The time line is kept as tall as the day columns, so the same vertical offset means
            // the same time of day in both viewers.
            TimeLineVert.Height = MainStackPanel.ActualHeight;
            TimeLineScrollViewer.ScrollToVerticalOffset(DaysAreaScrollViewer.VerticalOffset);
            // The viewport excludes the days area's horizontal scrollbar, so both scroll ranges
            // end at the same point.
            TimeLineScrollViewer.Height = GetDaysAreaVisibleHeight();
        }

        private void UpdateHeaderPosition()
        {
            // Header content matches the column width and its viewport excludes the vertical
            // scrollbar, so equal horizontal offsets keep headers over their columns.
            HeaderStackPanel.Width = MainStackPanel.ActualWidth;
            HeaderScrollViewer.Width = GetDaysAreaVisibleWidth();
            HeaderScrollViewer.ScrollToHorizontalOffset(DaysAreaScrollViewer.HorizontalOffset);
        }

        private void UpdateDaysAreaPosition()
        {
            if (_ignoreUpdateDaysAreaPositionOnce)
            {
                _ignoreUpdateDaysAreaPositionOnce = false;
                return;
            }

            _ignoreUpdateTimeLinePositionOnce = true;

            TimeLineVert.Height = MainStackPanel.ActualHeight;
            DaysAreaScrollViewer.ScrollToVerticalOffset(TimeLineScrollViewer.VerticalOffset);
        }

        private void DaysAreaScrollViewer_OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                var cursor_y = e.GetPosition(DaysAreaScrollViewer).Y;

                // Fraction of the whole content height that lies under the cursor. Example: height
                // 1000, offset 200, cursor 100 gives 0.3.
                var ratio =(DaysAreaScrollViewer.VerticalOffset + cursor_y) / MainStackPanel.ActualHeight;

                // Ctrl+wheel zooms by 1.25 or 0.8, clamped between the visible height and 20 px
                // per minute of a day (28800 px). Continuing the example, zooming in gives 1250.
                var height = MainStackPanel.ActualHeight * (e.Delta > 0 ? 1.25 : 0.8);
                height = Math.Max(GetDaysAreaVisibleHeight(), height);
                height = Math.Min(TimeSpan.FromDays(1).TotalMinutes * 20, height);

                MainStackPanel.Height = height;

                // Keeps the same time under the cursor: 1250 * 0.3 - 100 = 275.
                var new_offset = Math.Max(0, height * ratio - cursor_y);

                DaysAreaScrollViewer.ScrollToVerticalOffset(new_offset);
            }
            else
            {
                // A plain wheel scrolls the time line: a delta of 120 moves it up 48 px, and its
                // ScrollChanged then scrolls the days area.
                TimeLineScrollViewer.ScrollToVerticalOffset(TimeLineScrollViewer.VerticalOffset - e.Delta / 2.5);
            }
            // Handled in both branches, so the ScrollViewer does not add its own wheel scrolling.
            e.Handled = true;
        }

        private void DaysAreaScrollViewer_OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            Update();
        }

        private double GetDaysAreaVisibleHeight()
        {
            // Clamped to zero so a viewer smaller than its scrollbar, or not yet measured, gives
            // no negative height.
            return Math.Max(0, DaysAreaScrollViewer.ActualHeight - SystemParameters.HorizontalScrollBarHeight);
        }

        private double GetDaysAreaVisibleWidth()
        {
            return Math.Max(0, DaysAreaScrollViewer.ActualWidth - SystemParameters.VerticalScrollBarWidth);
        }

        void IGridView.Update()
        {
            Update();
        }

        private void Update()
        {
            if (!_loaded)
            {
                return;
            }

            // Only grows the content to fill the viewport; a taller, zoomed grid is left as it is.
            if (MainStackPanel.ActualHeight < DaysAreaScrollViewer.ActualHeight - SystemParameters.HorizontalScrollBarHeight)
            {
                MainStackPanel.Height = DaysAreaScrollViewer.ActualHeight - SystemParameters.HorizontalScrollBarHeight;
            }

            TimeLineVert.MaxLineWidth = GetDaysAreaVisibleWidth();
            HeaderStackPanel.Width = GetDaysAreaVisibleWidth();
            // UpdateDaysAreaPosition sets the time line flag (or, if its own flag was set, only
            // clears that one); clearing the time line flag afterwards ensures the time line is
            // synced in every case.
            UpdateDaysAreaPosition();
            _ignoreUpdateTimeLinePositionOnce = false;
            UpdateTimeLinePosition();
        }

        public void ResetScale()
        {
            // Fits the whole day into the visible height, undoing any Ctrl+wheel zoom.
            MainStackPanel.Height = DaysAreaScrollViewer.ActualHeight - SystemParameters.HorizontalScrollBarHeight;
        }

        void IGridView.AddDayView(int index, UIElement day_view, UIElement header_view)
        {
            // Day and header go in at the same index so columns and headers stay paired; the index
            // must be valid for both panels.
            MainStackPanel.Children.Insert(index, day_view);
            HeaderStackPanel.Children.Insert(index, header_view);
        }

        void IGridView.ClearChildren()
        {
            MainStackPanel.Children.Clear();
            HeaderStackPanel.Children.Clear();
        }

        void IGridView.RemoveChild(UIElement day_view, UIElement header_view)
        {
            // The Contains checks make removing an absent element a no-op.
            if (MainStackPanel.Children.Contains(day_view))
            {
                MainStackPanel.Children.Remove(day_view);
            }

            if (HeaderStackPanel.Children.Contains(header_view))
            {
                HeaderStackPanel.Children.Remove(header_view);
            }
        }

        private void MainStackPanel_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            _viewModel.OnKeyDown(e.Key, Keyboard.Modifiers);
            // Marking every key handled in the preview phase stops it from reaching the day views
            // inside the panel.
            e.Handled = true;
        }

        private void MainStackPanel_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            MainStackPanel.Focus();
            Keyboard.Focus(MainStackPanel);
            // Left unhandled so the press still reaches the day and position views beneath.
            e.Handled = false;
        }

        private void MainBorder_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton != MouseButton.Left)
            {
                return;
            }

            // Position views mark their mouse presses handled in the preview phase, so presses on
            // a position do not clear the selection here.
            _viewModel?.SetSelection(null, false);
        }
    }
}
