/*
 * Draws one broadcast position as a bar on a day canvas. The bar is placed by start time and
 * duration over a day height, taken as 1440 minutes, that is set through UpdateParentSize.
 * Bindings on Collision, NestingLevel and Selected set its opacity and z-order. When OnSelect runs
 * for an editable position, a ResizableFrame is added to the same parent canvas. Dragging that
 * frame accumulates pixel offsets as ticks and writes whole minutes into the view model's
 * TimeStart and Duration. OnSelectLost, which also runs on unload, removes the frame and detaches
 * its handlers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Color = System.Windows.Media.Color;
using BELTEZO.Plugins2017.BL.GarlaNia.UI.ViewModels.CustomControls;
using BELTEZO.Plugins2017.BL.GarlaNia.UI.Views.CustomControls.Support;
using TimeSpan = System.TimeSpan;
using Area = BELTEZO.Plugins2017.BL.GarlaNia.UI.Views.CustomControls.Support.Area;
using PMC = BELTEZO.Plugins2017.BL.GarlaNia.UI.Properties.Resources;

namespace BELTEZO.Plugins2017.BL.GarlaNia.UI.Views.CustomControls
{
	/// <summary>
	///     Логика взаимодействия для BroadcastPositionView.xaml
	/// </summary>
	public partial class BroadcastPositionView
	{
		/// <summary>
		/// Added to this view's z-index so the selection frame stays above the bar and its
		/// neighbours.
		/// </summary>
		private const int SELECTION_THUMBS_Z_INDEX = 100;
		private BasePositionViewModel _viewModel;
		private Size _parentSize;
		private bool _loaded;

		private ResizableFrame _resizableFrame;
		/// <summary>
		/// Canvas cached on load; the selection frame is added to it as a sibling of this view.
		/// </summary>
		private Canvas _parent;
		/// <summary>
		/// Drag offsets, in ticks, not yet applied to the model. The part below a whole minute is
		/// carried from one drag event to the next.
		/// </summary>
		private double _deltaOffsetY;
		private double _deltaOffsetH;

		public BroadcastPositionView()
		{
			InitializeComponent();

			var opacity_binding = new Binding("Collision");
			opacity_binding.Converter = new WpfUtils.Converters.BoolToOpacityConverter();
			opacity_binding.ConverterParameter = 0.65;

			BindingOperations.SetBinding(BackgroundRectangle, OpacityProperty, opacity_binding);

			var zindex_binding = new MultiBinding();
			zindex_binding.Converter = new PositionZIndexMultiBindingConverter();
			zindex_binding.NotifyOnSourceUpdated = true;

			zindex_binding.Bindings.Add(new Binding("Collision"));
			zindex_binding.Bindings.Add(new Binding("NestingLevel"));
			zindex_binding.Bindings.Add(new Binding("Selected"));
			BindingOperations.SetBinding(this, ZIndexProperty, zindex_binding);

			Canvas.SetLeft(this, .0);
			Canvas.SetRight(this, .0);

			DataContextChanged += OnDataContextChanged;
			Loaded += OnLoaded;
			Unloaded += OnUnloaded;

			SizeChanged += OnSizeChanged;
			PreviewMouseDown += BroadcastVertView_OnMouseDown;
		}

		private void OnLoaded(object _sender, RoutedEventArgs _e)
		{
			_loaded = true;
			_viewModel = DataContext as BasePositionViewModel;
			// The parent must be a Canvas, or no frame can be shown on selection.
			_parent = VisualTreeHelper.GetParent(this) as Canvas;
			Redraw();
			UpdateResizableFramePosition();
		}

		private void OnUnloaded(object _sender, RoutedEventArgs _e)
		{
			OnSelectLost();
			_viewModel = null;
			_parent = null;
		}

		private void OnDataContextChanged(object _sender, DependencyPropertyChangedEventArgs _args)
		{
			_viewModel = DataContext as BasePositionViewModel;
		}

		public void UpdateParentSize(Size new_size)
		{
			_parentSize = new_size;
			Redraw();
			UpdateResizableFramePosition();
		}

		public void Redraw()
		{
			if (!_loaded)
				return;

			if (_viewModel == null)
				return;

			// Indents by 20 px per nesting level, capped at half the parent width, plus a fixed 20
			// px. For example, level 2 in a 300 px parent gives min(40, 150) + 20 = 60.
			var offset = Math.Min(_viewModel.NestingLevel * 20, _parentSize.Width / 2) + 20;

			Width = Math.Max(0, _parentSize.Width - offset - 0);
			// The parent height stands for 1440 minutes. In a 1440 px parent a 90-minute item is
			// 90 px tall, and in a 2880 px parent it is 180 px.
			Height = Math.Max(0, (_parentSize.Height / 1440) * _viewModel.Duration.TotalMinutes);
			// The top is kept at or above the parent's bottom edge, so a start past the day still
			// stays on the canvas.
			var position_y = Math.Min(_parentSize.Height, (_parentSize.Height / 1440) * _viewModel.TimeStart.TotalMinutes);

			Canvas.SetLeft(this, offset + 0);
			Canvas.SetTop(this, position_y);

			UpdateTitle();
		}

		private void BroadcastVertView_OnMouseDown(object _sender, MouseButtonEventArgs _e)
		{
			// Other mouse buttons are swallowed without changing the selection.
			if (_e.ChangedButton != MouseButton.Left && _e.ChangedButton != MouseButton.Right)
			{
				_e.Handled = true;
				return;
			}

			var use_multi_select = Keyboard.Modifiers == ModifierKeys.Control;

			_viewModel?.SetSelected(_viewModel, use_multi_select);
			_e.Handled = true;
		}

		private void OnSizeChanged(object _sender, SizeChangedEventArgs _e)
		{
			UpdateContentVisibility(_e);
			UpdateFrameSize(_e);
		}

		private void UpdateContentVisibility(SizeChangedEventArgs _e)
		{
			// Text is shown only when the bar is taller than 22 px. Hidden, unlike Collapsed,
			// keeps the text's layout space.
			TextWrapPanel.Visibility = _e.NewSize.Height > 22
				? Visibility.Visible
				: Visibility.Hidden;

			UpdateTitle();
		}

		private void UpdateTitle()
		{
			if (_viewModel == null)
				return;

			// Shows the start as hours:minutes, then the duration as whole minutes followed by
			// seconds when nonzero. For example, 5 min 30 s gives " — 5'30".
			this.StartTimeTextBlock.Text = string.Format("{0:hh\\:mm} ", _viewModel.TimeStart);
			this.TitleTextBlock.Text = _viewModel.Name;
			this.DurationTextBlock.Text = string.Format(" — {0}'", (int)_viewModel.Duration.TotalMinutes);
			if (_viewModel.Duration.Seconds != 0)
			{
				this.DurationTextBlock.Text += string.Format("{0}", _viewModel.Duration.Seconds);
			}

		}

		private void UpdateFrameSize(SizeChangedEventArgs _e)
		{
			var frame = _resizableFrame;
			if (frame == null)
				return;

			frame.Width = _e.NewSize.Width;
			frame.Height = _e.NewSize.Height;
		}

		public void OnSelect()
		{
			// Keeps a single frame per view. A frame also needs the parent cached on load and an
			// editable view model.
			if (_resizableFrame != null)
				return;

			if (_parent == null)
				return;

			if (_viewModel?.IsReadOnly ?? true)
				return;


			var content_position = new Area(Canvas.GetLeft(this),
				Canvas.GetTop(this),
				(int)ActualWidth,
				(int)ActualHeight);

			var content_bounds = new Area(0,
				0,
				_parent.ActualWidth,
				_parent.ActualHeight);

			// The frame starts at the bar's own bounds and is kept inside the parent canvas, as a
			// move-up/down frame.
			_resizableFrame = new ResizableFrame(content_position, content_bounds, FrameType.MoveUpDown, 1d);
			_resizableFrame.ContextMenu = CreateContextMenu();
			UpdateResizableFramePositionZIndex();
			_resizableFrame.DragBegin += ResizableFrameOnDragBegin;
			_resizableFrame.DragDelta += ResizableFrameOnDragDelta;
			_resizableFrame.DragEnd += ResizableFrameOnDragEnd;

			if (!_parent.Children.Contains(_resizableFrame))
			{
				_parent.Children.Add(_resizableFrame);
			}

			Focus();
		}


		public void OnSelectLost()
		{
			if (_resizableFrame == null)
				return;

			if (_parent != null && _parent.Children.Contains(_resizableFrame))
			{
				_parent.Children.Remove(_resizableFrame);
			}

			// Handlers are detached so the discarded frame no longer calls into this view.
			_resizableFrame.DragBegin -= ResizableFrameOnDragBegin;
			_resizableFrame.DragDelta -= ResizableFrameOnDragDelta;
			_resizableFrame.DragEnd -= ResizableFrameOnDragEnd;
			_resizableFrame = null;
		}

		private void ResizableFrameOnDragBegin(object sender, EventArgs e)
		{
			// Turns off the view model's frame-position updates while dragging and restarts both
			// carried offsets from zero.
			_viewModel.UpdateResizableFramePositionEnable = false;
			_deltaOffsetY = _deltaOffsetH = 0;
		}

		private void ResizableFrameOnDragDelta(object _sender, DragChangedEventArgs _e)
		{
			//  «время_в_px» = «время_в_ticks» * «высота_px» / 864000000000
			if (Math.Abs(_parentSize.Height) < 1)
				return;

			// Without a view model there is nothing to update, so this drag event is dropped.
			if (_viewModel == null)
				return;

			// Pixels are turned into ticks with the parent height as one day. In a 1440 px parent,
			// 1 px is 1/1440 of a day, which is 600000000 ticks, or one minute.
			_deltaOffsetY += TimeSpan.TicksPerDay * _e.Offset.Y / _parentSize.Height;
			_deltaOffsetH += TimeSpan.TicksPerDay * _e.Offset.Height / _parentSize.Height;
			UpdateModelPosition();
			UpdateResizableFramePositionZIndex();
		}

		private void ResizableFrameOnDragEnd(object sender, EventArgs e)
		{
			// When the drag ends, the frame is moved back to the bar's actual position and the
			// view model's updates are turned on again.
			UpdateResizableFramePosition();
			_viewModel.UpdateResizableFramePositionEnable = true;
		}

		private void UpdateModelPosition()
		{
			var offsetY = TimeSpan.FromTicks((long)_deltaOffsetY);
			var offsetH = TimeSpan.FromTicks((long)_deltaOffsetH);

			// Applies only whole minutes, once the carry is more than one minute, and subtracts
			// just what was applied. For example, a carry of 2.7 minutes moves TimeStart by 2 and
			// leaves 0.7.
			if (Math.Abs(offsetY.TotalMinutes) > 1)
			{
				var additionalTimeMinutes = TimeSpan.FromMinutes((int)offsetY.TotalMinutes);

				_viewModel.TimeStart += additionalTimeMinutes;

				_deltaOffsetY -= additionalTimeMinutes.Ticks;
			}

			// Duration follows the same whole-minute rule as the start time, using its own carry.
			if (Math.Abs(offsetH.TotalMinutes) > 1)
			{
				var additionalH = TimeSpan.FromMinutes((int)offsetH.TotalMinutes);

				_viewModel.Duration += additionalH;

				_deltaOffsetH -= additionalH.Ticks;
			}
		}

		public void UpdateResizableFramePosition()
		{
			if (_resizableFrame == null)
				return;

			var content_position = new Area(Canvas.GetLeft(this),
				Canvas.GetTop(this),
				(int)ActualWidth,
				(int)ActualHeight);

			var content_bounds = new Area(0,
				0,
				_parent.ActualWidth,
				_parent.ActualHeight);

			_resizableFrame.SetPosition(content_position, content_bounds);
			UpdateResizableFramePositionZIndex();
		}

		private void UpdateResizableFramePositionZIndex()
		{
			// Puts the frame 100 above this view's current z-index, which the z-index binding may
			// have changed.
			SetZIndex(_resizableFrame, GetZIndex(this) + SELECTION_THUMBS_Z_INDEX);
		}

		private ContextMenu CreateContextMenu()
		{
			// The menu shares this view's DataContext, so the command paths are resolved from the
			// position's view model.
			return new ContextMenu
			{
				DataContext = this.DataContext,
				Items =
				{
					CreateMenuItem(PMC.str_Copy, "Parent.Parent.CopyBroadcastPositionCommand"),
					CreateMenuItem(PMC.str_Paste, "Parent.Parent.PasteBroadcastPositionCommand"),
					CreateMenuItem(PMC.str_Delete, "Parent.Parent.DeleteSelectedItemCommand")
				},
			};
		}

		private static MenuItem CreateMenuItem(string header, string command_path)
		{
			var menu_item = new MenuItem { Header = header };
			BindingOperations.SetBinding(menu_item,
				MenuItem.CommandProperty,
				new Binding(command_path));

			// An empty Binding passes the data context itself as the command parameter.
			BindingOperations.SetBinding(menu_item,
				MenuItem.CommandParameterProperty,
				new Binding());

			return menu_item;
		}
	}
}
