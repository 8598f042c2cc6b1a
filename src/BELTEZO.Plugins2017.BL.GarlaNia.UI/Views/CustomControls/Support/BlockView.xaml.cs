/*
 * Draws a block as a band across the full width of the day canvas. Like the position views, it is
 * placed by TimeStart and sized by Duration, with the parent height taken as 1440 minutes. On
 * every size change, the start and end path figures are reshaped so their curves scale with the
 * block's width.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using BELTEZO.Plugins2017.BL.GarlaNia.UI.ViewModels.CustomControls;

namespace BELTEZO.Plugins2017.BL.GarlaNia.UI.Views.CustomControls.Support
{
	/// <summary>
	///     Логика взаимодействия для BlockView.xaml
	/// </summary>
	public partial class BlockView
	{
		private BaseBlockViewModel _viewModel;
		private Size _parentSize;
		/// <summary>
		/// Offset used on the last reshape; the second control point is shifted by the change from
		/// this value.
		/// </summary>
		private double _pathOffset;

		public BlockView()
		{
			InitializeComponent();
			DataContextChanged += OnDataContextChanged;
			SizeChanged += OnSizeChanged;
		}

		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			_viewModel = DataContext as BaseBlockViewModel;
		}

		private void OnSizeChanged(object sender, SizeChangedEventArgs e)
		{
			// One thirtieth of the width; a 300 px block gives 10.
			var offset = e.NewSize.Width / 30d;
			SizePath(PathStart, offset);
			SizePath(PathEnd, offset);
			// Stored only after both paths are reshaped, since each reshape uses the previous
			// offset.
			_pathOffset = offset;
		}

		public void UpdateParentSize(Size new_size)
		{
			_parentSize = new_size;
			Redraw();
		}

		public void Redraw()
		{
			if (_viewModel == null)
				return;

			// Abs keeps the height at zero or more, even for a negative duration.
			var position_length = Math.Abs(_parentSize.Height / 1440 * _viewModel.Duration.TotalMinutes);
			var position = Math.Min(_parentSize.Height, (_parentSize.Height / 1440) * _viewModel.TimeStart.TotalMinutes);

			SetLeft(this, 0);
			Width = Math.Max(0, _parentSize.Width - 0);

			SetTop(this, position);
			Height = position_length;
		}

		private void SizePath(PathGeometry path_geometry, double offset)
		{
			var left_margin = 0;
			var default_version_line_margin = 0;
			// Expects the first figure to start with a PolyBezierSegment that has at least two
			// points.
			var path_figure = (PathFigure)path_geometry.Figures[0];
			path_figure.StartPoint = new Point(left_margin + default_version_line_margin, offset / 2);

			var points = (PolyBezierSegment)path_figure.Segments[0];
			var controlPoint1 = points.Points[0];
			var controlPoint2 = points.Points[1];

			// Keeps the first control point and moves the second up by three quarters of the
			// change in offset. The curve ends at x = 20 + offset, running from half the offset
			// down to the full offset. With offset 10, the last two points are (30, 5) and (30,
			// 10).
			points.Points = new PointCollection(new[]
			{
				new Point(controlPoint1.X, controlPoint1.Y),
				new Point(controlPoint2.X, controlPoint2.Y - (offset - _pathOffset)/4 * 3),
				new Point(left_margin + 20 + offset, offset / 2),
				new Point(left_margin + 20 + offset, offset),
			});
		}
	}
}
