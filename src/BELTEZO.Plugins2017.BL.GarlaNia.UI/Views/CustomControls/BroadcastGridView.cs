/*
 * Lays out a scrollable broadcast grid made of three parts: a days area that scrolls both ways, a
 * header that follows its horizontal scroll, and a time line that follows its vertical scroll. The
 * two vertical scroll viewers drive each other, and two one-shot flags stop each sync from echoing
 * back as a new scroll event. Ctrl+wheel zooms the day height around the mouse. A plain wheel
 * scrolls the time line, which in turn scrolls the days area. Keys and background clicks are
 * passed to the BaseGridViewModel taken from the DataContext.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BELTEZO.Plugins2017.BL.GarlaNia.UI.ViewModels.CustomControls;
using BELTEZO.Plugins2017.BL.GarlaNia.UI.Views.CustomControls.Support;

namespace BELTEZO.Plugins2017.BL.GarlaNia.UI.Views.CustomControls
{
	/// <summary>
	///     Логика взаимодействия для BroadcastGridView.xaml
	/// </summary>
	public partial class BroadcastGridView : IBaseGridView
	{
		private bool _loaded;
		private BaseGridViewModel _viewModel;
		/// <summary>
		/// Set after the days area is scrolled to match the time line, so the resulting days-area
		/// scroll event does not push the time line back.
		/// </summary>
		private bool _ignoreUpdateTimeLinePositionOnce;
		/// <summary>
		/// Set after the time line is scrolled to match the days area, so the resulting time-line
		/// scroll event does not scroll the days area again.
		/// </summary>
		private bool _ignoreUpdateDaysAreaPositionOnce;

		public BroadcastGridView()
		{
			InitializeComponent();
			DataContextChanged += OnDataContextChanged;
			Loaded += OnLoaded;

			MainStackPanel.Focus();
			Keyboard.Focus(MainStackPanel);
		}

		private void OnLoaded(object sender, RoutedEventArgs routed_event_args)
		{
			_loaded = true;
			Update();

			// Queued at background priority so the scale reset runs after pending layout work,
			// once the scroll viewer's ActualHeight is known.
			Dispatcher.BeginInvoke(new Action(ResetScale), System.Windows.Threading.DispatcherPriority.Background);
		}

		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			_viewModel = DataContext as BaseGridViewModel;
			_viewModel?.SetView(this);
		}

		private void MainStackPanel_OnSizeChanged(object _sender, SizeChangedEventArgs _e)
		{
			UpdateTimeLinePosition();
			UpdateHeaderPosition();
		}

		private void DaysAreaScrollViewer_OnScrollChanged(object sender, ScrollChangedEventArgs e)
		{
			UpdateTimeLinePosition();
			UpdateHeaderPosition();
		}

		private void TimeLineScrollViewer_OnScrollChanged(object sender, ScrollChangedEventArgs e)
		{
			DaysAreaLinePosition();
			TimeLineScrollUpdateViewModel();
		}

		private void TimeLineScrollUpdateViewModel()
		{
			// Reports the time line's content height, its current vertical offset and its viewport
			// height to the view model.
			_viewModel?.SetTimeLineScrollPosition(TimeLineVert.ActualHeight, TimeLineScrollViewer.ContentVerticalOffset,
				TimeLineScrollViewer.ActualHeight);
		}

		private void UpdateTimeLinePosition()
		{
			if (_ignoreUpdateTimeLinePositionOnce)
			{
				_ignoreUpdateTimeLinePositionOnce = false;
				return;
			}

			_ignoreUpdateDaysAreaPositionOnce = true;

			TimeLineVert.Height = MainStackPanel.ActualHeight;
			TimeLineScrollViewer.ScrollToVerticalOffset(DaysAreaScrollViewer.VerticalOffset);
			TimeLineScrollViewer.Height = GetDaysAreaVisibleHeight();
		}

		private void UpdateHeaderPosition()
		{
			HeaderStackPanel.Width = MainStackPanel.ActualWidth;
			HeaderScrollViewer.Width = GetDaysAreaVisibleWidth();
			HeaderScrollViewer.ScrollToHorizontalOffset(DaysAreaScrollViewer.HorizontalOffset);
		}

		private void DaysAreaLinePosition()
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

		private void DaysAreaScrollViewer_OnPreviewMouseWheel(object _sender, MouseWheelEventArgs _e)
		{
			if (Keyboard.Modifiers == ModifierKeys.Control)
			{
				// Mouse Y in pixels, measured from the top of the days area viewport.
				var view_port_offset_in_percentage = _e.GetPosition(DaysAreaScrollViewer).Y;
				// Fraction of the full day height under the mouse. For example, offset 300 plus
				// mouse 100 over a 2000 px panel gives 0.2.
				var percent_offset =
					(DaysAreaScrollViewer.VerticalOffset + view_port_offset_in_percentage) / MainStackPanel.ActualHeight;

				// Wheel up grows the height by 25% and wheel down shrinks it by 20%, so one step
				// each way returns to the start (1.25 × 0.8 = 1).
				var new_height = MainStackPanel.ActualHeight * (_e.Delta > 0 ? 1.25 : 0.8);
				// The result is kept between the visible height, so the day never gets shorter
				// than the viewport, and 28800 px.
				new_height = Math.Max(GetDaysAreaVisibleHeight(), new_height);
				new_height = Math.Min(28800, new_height); MainStackPanel.Height = new_height;

				// Keeps the same point of the day under the mouse. With fraction 0.2 and a new
				// height of 2500, the offset is 2500 × 0.2 − 100 = 400.
				var verticalOffset = Math.Max(0, new_height * percent_offset - view_port_offset_in_percentage);

				DaysAreaScrollViewer.ScrollToVerticalOffset(verticalOffset);
			}
			else
			{
				// Scrolling the time line raises its ScrollChanged event, which then scrolls the
				// days area. A standard delta of 120 moves 48 px, and a positive delta scrolls up.
				TimeLineScrollViewer.ScrollToVerticalOffset(TimeLineScrollViewer.VerticalOffset - _e.Delta / 2.5);
			}

			// Marked handled so the days area scroll viewer does not also apply its own wheel
			// scrolling.
			_e.Handled = true;
		}

		private void DaysAreaScrollViewer_OnSizeChanged(object _sender, SizeChangedEventArgs _e)
		{
			Update();
		}

		private double GetDaysAreaVisibleHeight()
		{
			// Viewport height minus the horizontal scroll bar, never below zero.
			return Math.Max(0, DaysAreaScrollViewer.ActualHeight - SystemParameters.HorizontalScrollBarHeight);
		}

		private double GetDaysAreaVisibleWidth()
		{
			return Math.Max(0, DaysAreaScrollViewer.ActualWidth - SystemParameters.VerticalScrollBarWidth);
		}

		public void Update()
		{
			// Does nothing before Loaded, while actual sizes are not yet known.
			if (!_loaded)
				return;

			// Stretches the main panel so it fills at least the visible height.
			if (MainStackPanel.ActualHeight <
			    (DaysAreaScrollViewer.ActualHeight - SystemParameters.HorizontalScrollBarHeight))
			{
				MainStackPanel.Height = DaysAreaScrollViewer.ActualHeight - SystemParameters.HorizontalScrollBarHeight;
			}

			TimeLineVert.MaxLineWidth = GetDaysAreaVisibleWidth();
			HeaderStackPanel.Width = GetDaysAreaVisibleWidth();
			// Syncs the days area to the time line first. The flag that step sets is then cleared,
			// so the time line is also synced back in the same pass.
			DaysAreaLinePosition();
			_ignoreUpdateTimeLinePositionOnce = false;
			UpdateTimeLinePosition();
		}

		public void ResetScale()
		{
			// Fits the whole day into the visible height, which undoes any zoom.
			MainStackPanel.Height = DaysAreaScrollViewer.ActualHeight - SystemParameters.HorizontalScrollBarHeight;
		}

		public StackPanel MainStackPanelControl => MainStackPanel;

		public StackPanel HeaderStackPanelControl => HeaderStackPanel;

		private void MainStackPanel_OnPreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Every key pressed in the panel goes to the view model and is marked handled, so none
			// reach child controls.
			_viewModel.OnKeyDown(e.Key, Keyboard.Modifiers);
			e.Handled = true;
		}

		private void MainStackPanel_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			MainStackPanel.Focus();
			Keyboard.Focus(MainStackPanel);
			// Focus is taken, but the event stays unhandled so child views still get the click.
			e.Handled = false;
		}

		private void MainBorder_OnMouseDown(object sender, MouseButtonEventArgs e)
		{
			if (e.ChangedButton != MouseButton.Left)
				return;

			// A left click on the background clears the selection.
			_viewModel?.SetSelection(null, false);
		}
	}
}
