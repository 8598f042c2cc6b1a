/*
 * Draws one broadcast position as a block on a parent Canvas that spans a day, scaling the view
 * model's start time and duration at parent height / 1440 pixels per minute, and indenting by
 * nesting level. When the position is selected and not read-only, a ResizableFrame is added to the
 * same Canvas. Dragging that frame turns pixel offsets into ticks, gathers them, and writes whole
 * minutes into the model's TimeStart and Duration. Redraws come from the owner through
 * IPositionView or from a new parent size. The frame is repositioned after each redraw, except
 * during a drag. Unloading removes the frame and drops the view model and parent.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using GarlaNia.UI.ViewModels.CustomControls;
using GarlaNia.UI.Views.CustomControls.Support;
using GarlaNia.UI.Views.CustomControls.Support.Converters;

namespace GarlaNia.UI.Views.CustomControls
{
    public partial class BroadcastPositionView : IPositionView
    {
        /// <summary>
        /// Added to this block's own z-index so the frame's thumbs draw above the block.
        /// </summary>
        private const int SELECTION_THUMBS_Z_INDEX = 100;

        private bool _loaded;

        /// <summary>
        /// Tick remainders not yet applied to the model (Y for start, H for duration), kept so
        /// small drag steps add up instead of being lost.
        /// </summary>
        private long _deltaOffsetY;
        private long _deltaOffsetH;

        private Canvas _parent;

        private Size _parentSize;

        private ResizableFrame _selectionFrame;

        private BasePositionViewModel _viewModel;

        /// <summary>
        /// True from DragBegin to DragEnd; while set, IPositionView.Redraw leaves the frame where
        /// the user is dragging it.
        /// </summary>
        private bool _dragIsInProgress;

        private readonly Dispatcher _dispatcher;

        public BroadcastPositionView()
        {
            InitializeComponent();

            _dispatcher = Dispatcher.CurrentDispatcher;

            // Stacking order comes from Collision, NestingLevel and Selected through the converter
            // and is re-evaluated when any of them changes.
            var z_index_binding = new MultiBinding()
                                  {
                                      Converter = new PositionZIndexMultiBindingConverter(),
                                      NotifyOnSourceUpdated = true
                                  };
            z_index_binding.Bindings.Add(new Binding("Collision"));
            z_index_binding.Bindings.Add(new Binding("NestingLevel"));
            z_index_binding.Bindings.Add(new Binding("Selected"));
            SetBinding(ZIndexProperty, z_index_binding);

            // Starting values only; Redraw later sets Left to the nesting gap.
            Canvas.SetLeft(this, 0);
            Canvas.SetRight(this, 0);

            DataContextChanged += OnDataContextChanged;
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
            SizeChanged += OnSizeChanged;
            PreviewMouseDown += OnPreviewMouseDown;
        }

        void IPositionView.Redraw()
        {
            Redraw();
            if (!_dragIsInProgress)
            {
                // Background priority lets layout apply the Width and Height just set by Redraw
                // before the frame reads ActualWidth and ActualHeight.
                _dispatcher.BeginInvoke(new Action(RedrawSelectionFrame), DispatcherPriority.Background);
            }
        }

        void IPositionView.SetParentSizeAndRedraw(Size new_size)
        {
            SetParentSizeAndRedraw(new_size);
        }

        void IPositionView.OnSelect()
        {
            OnSelect();
        }

        void IPositionView.OnSelectLost()
        {
            OnSelectLost();
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            _viewModel = DataContext as BasePositionViewModel;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            _loaded = true;
            // Read again because OnUnloaded clears it, and a reload may come without any
            // DataContext change.
            _viewModel = DataContext as BasePositionViewModel;
            // Only a Canvas parent counts; otherwise _parent stays null and OnSelect never creates
            // a frame.
            _parent = VisualTreeHelper.GetParent(this) as Canvas;
            if (_parent == null)
            {
                return;
            }

            // An unmeasured parent is skipped; the size arrives later through
            // SetParentSizeAndRedraw.
            if (!_parent.RenderSize.IsEmpty)
            {
                SetParentSizeAndRedraw(_parent.RenderSize);
            }
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            OnSelectLost();
            _viewModel = null;
            _parent = null;
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Blocks 22 px tall or less show only the simple rectangle.
            var show_full_view = e.NewSize.Height > 22;

            CollisionBorder.Visibility = show_full_view ? Visibility.Visible : Visibility.Hidden;
            TextWrapPanel.Visibility = show_full_view ? Visibility.Visible : Visibility.Hidden;
            SimpleViewRectangle.Visibility = show_full_view ? Visibility.Hidden : Visibility.Visible;
        }

        private void OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Every press is marked handled, so nothing else processes clicks on this block, but
            // only left and right buttons select it.
            e.Handled = true;

            if (e.ChangedButton != MouseButton.Left && e.ChangedButton != MouseButton.Right)
            {
                return;
            }

            var is_ctrl_pressed = Keyboard.Modifiers == ModifierKeys.Control;

            // True only when Ctrl is the sole modifier; Ctrl+Shift counts as not pressed.
            _viewModel?.SetSelected(_viewModel, is_ctrl_pressed);
        }

        private void SetParentSizeAndRedraw(Size new_size)
        {
            // A new size removes any selection frame; RedrawSelectionFrame then finds none, and
            // the frame comes back only through OnSelect.
            if (_parentSize.Equals(new_size))
            {
                return;
            }

            _parentSize = new_size;
            OnSelectLost();
            Redraw();
            RedrawSelectionFrame();
        }

        private void Redraw()
        {
            if (!_loaded || _viewModel == null)
            {
                return;
            }

            // Indent is 20 px per nesting level, capped at half the parent width, plus 20.
            // Example: level 2, width 300 gives min(40, 150) + 20 = 60, so the block is 240 wide.
            var gap = Math.Min(_viewModel.NestingLevel * 20, _parentSize.Width / 2) + 20;

            Width = Math.Max(0, _parentSize.Width - gap);
            // At parent height 720, one minute is 0.5 px: 90 minutes gives 45 px, and a 600-minute
            // start gives top 300. Top is clamped to the parent height.
            Height = Math.Max(0, (_parentSize.Height / 1440) * _viewModel.Duration.TotalMinutes);

            var top = Math.Min(_parentSize.Height, (_parentSize.Height / 1440) * _viewModel.TimeStart.TotalMinutes);

            Canvas.SetLeft(this, gap);
            Canvas.SetTop(this, top);
        }

        private void OnSelect()
        {
            if (_selectionFrame != null)
            {
                return;
            }

            if (_parent == null)
            {
                return;
            }

            // A missing view model counts as read-only.
            if (_viewModel?.IsReadOnly ?? true)
            {
                return;
            }

            var this_area = new Area(Canvas.GetLeft(this), Canvas.GetTop(this), (int)ActualWidth, (int)ActualHeight);
            var parent_area = new Area(0, 0, _parent.ActualWidth, _parent.ActualHeight);
            _selectionFrame = new ResizableFrame(this_area, parent_area,FrameType.MoveUpDown, 1);
            _selectionFrame.ContextMenu = CreateContextMenu();
            _selectionFrame.DragBegin += SelectionFrameOnDragBegin;
            _selectionFrame.DragDelta += SelectionFrameOnDragDelta;
            _selectionFrame.DragEnd += SelectionFrameOnDragEnd;

            _parent.Children.Add(_selectionFrame);

            UpdateSelectionFramePositionZIndex();
            Focus();
        }

        private void OnSelectLost()
        {
            if (_selectionFrame == null)
            {
                return;
            }

            if (_parent != null && _parent.Children.Contains(_selectionFrame))
            {
                _parent.Children.Remove(_selectionFrame);
            }

            _selectionFrame.DragBegin -= SelectionFrameOnDragBegin;
            _selectionFrame.DragDelta -= SelectionFrameOnDragDelta;
            _selectionFrame.DragEnd -= SelectionFrameOnDragEnd;
            _selectionFrame = null;
        }

        private void SelectionFrameOnDragBegin(object sender, EventArgs e)
        {
            _dragIsInProgress = true;
            _deltaOffsetY = 0;
            _deltaOffsetH = 0;
        }

        private void SelectionFrameOnDragDelta(object sender, DragChangedEventArgs e)
        {
            // A parent under 1 px tall would make the pixel-to-tick division blow up.
            if (Math.Abs(_parentSize.Height) < 1)
            {
                return;
            }

            if (_viewModel == null)
            {
                return;
            }

            // One parent height equals one day of ticks: at 1440 px, a 3 px drag adds 3 minutes'
            // worth.
            _deltaOffsetY += (long)(TimeSpan.TicksPerDay * e.Offset.Y / _parentSize.Height);
            _deltaOffsetH += (long)(TimeSpan.TicksPerDay * e.Offset.Height / _parentSize.Height);

            UpdateModelPosition();
            UpdateSelectionFramePositionZIndex();
        }

        private void UpdateModelPosition()
        {
            var delta_ts = TimeSpan.FromTicks(_deltaOffsetY);
            // Only whole minutes move into the model, and only once the total exceeds one minute.
            // Example: 2.5 minutes adds 2, and 0.5 stays. The (int) cast rounds toward zero, so
            // upward drags behave the same.
            if (Math.Abs(delta_ts.TotalMinutes) > 1)
            {
                var total_minutes_ts = TimeSpan.FromMinutes((int)delta_ts.TotalMinutes);
                _viewModel.Model.TimeStart += total_minutes_ts;
                _deltaOffsetY -= total_minutes_ts.Ticks;
            }

            var delta_d = TimeSpan.FromTicks(_deltaOffsetH);
            if (Math.Abs(delta_d.TotalMinutes) > 1)
            {
                var total_minutes_ts = TimeSpan.FromMinutes((int)delta_d.TotalMinutes);
                _viewModel.Model.Duration += total_minutes_ts;
                _deltaOffsetH -= total_minutes_ts.Ticks;
            }
        }

        private void SelectionFrameOnDragEnd(object sender, EventArgs e)
        {
            // Snaps the frame to the block's final place before frame redraws resume.
            RedrawSelectionFrame();
            _dragIsInProgress = false;
        }

        private void RedrawSelectionFrame()
        {
            if (_selectionFrame == null)
            {
                return;
            }

            var this_area = new Area(Canvas.GetLeft(this), Canvas.GetTop(this), (int)ActualWidth, (int)ActualHeight);
            var parent_area = new Area(0, 0, _parent.ActualWidth, _parent.ActualHeight);
            _selectionFrame.SetPosition(this_area, parent_area);
            UpdateSelectionFramePositionZIndex();
        }

        private void UpdateSelectionFramePositionZIndex()
        {
            // Each caller reaches this only after a frame exists.
            Panel.SetZIndex(_selectionFrame, Panel.GetZIndex(this) + SELECTION_THUMBS_Z_INDEX);
        }

        private ContextMenu CreateContextMenu()
        {
            // The menu shares this view's DataContext. Plain command paths resolve on the position
            // view model, and Parent.Parent paths go up that view model's Parent chain.
            return new ContextMenu()
                   {
                       DataContext = DataContext,
                       Items =
                       {
                           CreateMenuItem(Properties.Resources.str_Copy, "Parent.Parent.CopyBroadcastPositionCommand"),
                           CreateMenuItem(Properties.Resources.str_Paste, "Parent.Parent.PasteReleasePositionCommand"),
                           CreateMenuItem(Properties.Resources.str_Delete, "Parent.Parent.DeleteSelectedItemCommand"),
                           CreateMenuItem(Properties.Resources.str_BroadcastPosition_EditBroadcastDDD, "EditBroadcastCommand"),
                           CreateMenuItem("Unselect", "UnselectItemCommand")
                       }
                   };
        }

        private static MenuItem CreateMenuItem(string header, string command_path)
        {
            var menu_item = new MenuItem
                            {
                                Header = header
                            };

            BindingOperations.SetBinding(menu_item,
                                         MenuItem.CommandProperty,
                                         new Binding(command_path));
            // An empty Binding passes the inherited DataContext, the position view model, as the
            // command parameter.
            BindingOperations.SetBinding(menu_item,
                                         MenuItem.CommandParameterProperty,
                                         new Binding());
            return menu_item;
        }
    }
}
