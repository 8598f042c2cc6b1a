/*
 * Provides a rectangular frame whose position and size are kept as its left/top Margin plus Width
 * and Height, and which is moved or resized by dragging named marker thumbs. A thumb drag reports
 * its name and pixel change. OnDragDelta turns that into an offset through CalculateOffset, which
 * picks a per-marker rule by the current FrameType and clamps the offset to the boundary area and
 * minimum size. It then raises DragDelta and adds the offset to the frame with ApplyOffset.
 * DragBegin is raised lazily on the first real movement and DragEnd on mouse-up, with
 * IsDragTracking shared between them so each drag raises each event once.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace BELTEZO.Plugins2017.BL.GarlaNia.UI.Views.CustomControls.Support
{
    public partial class ResizableFrame
    {
        #region Construction and destruction methods

        /// <summary>
        /// position is required (null throws ArgumentNullException), a null boundary means
        /// unbounded, and ratio is the width-per-height factor read only by the uniform corner
        /// rules.
        /// </summary>
        public ResizableFrame(Area position, Area boundary = null, FrameType startup_type = FrameType.Collapsed, double ratio = 1)
        {
            if (position == null)
            {
                throw new ArgumentNullException("position");
            }
            SetPosition(position, boundary);

            Ratio = ratio;

            // растягиваютс НЕ во всю ширину / высоту панели с днями
            HorizontalAlignment = HorizontalAlignment.Left;
            VerticalAlignment = VerticalAlignment.Top;
            // A span of 1000 rows and columns lets the frame cover the whole parent Grid instead
            // of one cell, so together with Left/Top alignment Margin.Left and Margin.Top act as
            // coordinates inside the parent.
            SetColumnSpan(this, 1000);
            SetRowSpan(this, 1000);

            InitializeComponent();
            // SetType must follow InitializeComponent because UpdateThumbsVisibility sets
            // properties on the named marker elements that InitializeComponent creates.
            SetType(startup_type);
        }

        #endregion

        #region Fields

        /// <summary>
        /// Minimum Width and Height the resize rules clamp toward, e.g. a frame 60 wide dragged 50
        /// inward at its left edge is stopped at drag_x = 45, leaving width 15.
        /// </summary>
        public const double MIN_HEIGHT = 15;
        public const double MIN_WIDTH = 15;
        /// <summary>
        /// Limits every offset rule and is replaced on each SetPosition call.
        /// </summary>
        private Area _boundary;
        /// <summary>
        /// Decides both which markers are visible and which offset rules apply, so change it only
        /// through SetType to keep the two in step.
        /// </summary>
        private FrameType _type;

        #endregion

        #region Properties

        /// <summary>
        /// True from the first non-trivial drag delta until the following mouse-up.
        /// </summary>
        public bool IsDragTracking { get; private set; }
        /// <summary>
        /// A uniform offset keeps drag_x equal to drag_y times Ratio up to sign, so with Ratio 2 a
        /// 10 pixel height change pairs with a 20 pixel width change; the uniform rules divide by
        /// it, so it must be nonzero.
        /// </summary>
        public double Ratio { get; set; }

        #endregion

        #region Public methods

        public event EventHandler DragBegin;
        public event EventHandler DragEnd;
        /// <summary>
        /// Raised on every accepted movement step before the offset is applied, with the pre-step
        /// position and the clamped offset.
        /// </summary>
        public event EventHandler<DragChangedEventArgs> DragDelta;

        /// <summary>
        /// Adds the offset's X/Y to the left/top margin and its Width/Height to the size, or
        /// subtracts them when invert is set, which undoes an earlier call with the same offset.
        /// For example, offset (-20, -10, 20, 10) on margin (100, 50) and size 60 by 40 gives
        /// margin (80, 40) and size 80 by 50. Right and bottom margins are reset to 0.
        /// </summary>
        public void ApplyOffset(Area offset, bool invert = false)
        {
            Thickness loc = Margin;
            if (invert)
            {
                Margin = new Thickness(loc.Left - offset.X, loc.Top - offset.Y, 0, 0);
                Height = Height - offset.Height;
                Width = Width - offset.Width;
            }
            else
            {
                Margin = new Thickness(loc.Left + offset.X, loc.Top + offset.Y, 0, 0);
                Height = Height + offset.Height;
                Width = Width + offset.Width;
            }
        }

        /// <summary>
        /// Sets position and boundary directly, without clamping the position to the boundary and
        /// without raising any drag event.
        /// </summary>
        public void SetPosition(Area position, Area boundary = null)
        {
            Width = position.Width;
            Height = position.Height;
            Margin = new Thickness(position.X, position.Y, 0, 0);
            // The default boundary has X and Y of double.MinValue/2 and extent double.MaxValue, so
            // its right and bottom edges come to double.MaxValue/2 and stay finite in the edge
            // sums used by the rules.
            _boundary = boundary ?? new Area(
                double.MinValue / 2,
                double.MinValue / 2,
                double.MaxValue,
                double.MaxValue);
        }

        /// <summary>
        /// Reads the layout values written by SetPosition and ApplyOffset, that is Width and Height
        /// rather than ActualWidth and ActualHeight.
        /// </summary>
        public Area GetCurrentPosition()
        {
            return new Area(Margin.Left, Margin.Top, Width, Height);
        }

        /// <summary>
        /// Markers are re-shown at once; the offset rules pick up the new type on the next drag
        /// delta.
        /// </summary>
        public void SetType(FrameType type)
        {
            _type = type;
            UpdateThumbsVisibility();
        }

        #endregion

        #region Main view controls events

        /// <summary>
        /// The thumb's Name, such as TopLeft, Move or MiddleBottom, is the action name the offset
        /// dispatchers switch on, so a thumb whose name is not listed there produces no offset.
        /// </summary>
        private void Thumb_OnDragDelta(object sender, DragDeltaEventArgs e)
        {
            FrameworkElement control = sender as FrameworkElement;
            if (control == null) return;

            OnDragDelta(control.Name, e.HorizontalChange, e.VerticalChange);
        }

        /// <summary>
        /// Mouse-up on any thumb ends tracking; OnDragEnd ignores it when no movement started.
        /// </summary>
        private void Thumb_OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            OnDragEnd();
        }

        #endregion

        #region Auxiliary methods

        private void UpdateThumbsVisibility()
        {
            // по умолчанию все маркеры скрыты
            Move.Visibility = Visibility.Collapsed;
            MiddleBottom.Visibility = Visibility.Collapsed;
            MiddleTop.Visibility = Visibility.Collapsed;
            MiddleLeft.Visibility = Visibility.Collapsed;
            MiddleRight.Visibility = Visibility.Collapsed;
            TopLeft.Visibility = Visibility.Collapsed;
            TopRight.Visibility = Visibility.Collapsed;
            BottomRight.Visibility = Visibility.Collapsed;
            BottomLeft.Visibility = Visibility.Collapsed;

            // Common shows all nine markers, UniformResizeOnly the four corners plus Move,
            // MoveOnly just Move, MoveUpDown Move plus top and bottom; any other value, such as
            // Collapsed, leaves all of them hidden after the reset above.
            switch (_type)
            {
                case FrameType.Common:
                    Move.Visibility = Visibility.Visible;
                    MiddleBottom.Visibility = Visibility.Visible;
                    MiddleTop.Visibility = Visibility.Visible;
                    MiddleLeft.Visibility = Visibility.Visible;
                    MiddleRight.Visibility = Visibility.Visible;
                    TopLeft.Visibility = Visibility.Visible;
                    TopRight.Visibility = Visibility.Visible;
                    BottomRight.Visibility = Visibility.Visible;
                    BottomLeft.Visibility = Visibility.Visible;
                    break;

                case FrameType.UniformResizeOnly:
                    Move.Visibility = Visibility.Visible;
                    TopLeft.Visibility = Visibility.Visible;
                    TopRight.Visibility = Visibility.Visible;
                    BottomRight.Visibility = Visibility.Visible;
                    BottomLeft.Visibility = Visibility.Visible;
                    break;

                case FrameType.MoveOnly:
                    Move.Visibility = Visibility.Visible;
                    break;

                case FrameType.MoveUpDown:
                    Move.Visibility = Visibility.Visible;
                    MiddleBottom.Visibility = Visibility.Visible;
                    MiddleTop.Visibility = Visibility.Visible;
                    break;
            }
        }

        /// <summary>
        /// Builds the current position from Margin, Width and Height and dispatches by _type. It
        /// returns null when the type has no rule for the marker, such as a corner under MoveOnly,
        /// or the type is not one of the four handled; callers treat null as no movement.
        /// </summary>
        private Area CalculateOffset(double drag_x, double drag_y, string action_name)
        {
            Area cur_pos = new Area(Margin.Left, Margin.Top, Width, Height);
            switch (_type)
            {
                case FrameType.Common:
                    return CalculateCommonOffset(drag_x, drag_y, action_name, cur_pos);

                case FrameType.UniformResizeOnly:
                    return CalculateUniformOffset(drag_x, drag_y, action_name, cur_pos);

                case FrameType.MoveOnly:
                    {
                        if (action_name == "Move")
                        {
                            return CalculateMoveOffset(drag_x, drag_y, cur_pos);
                        }
                        break;
                    }

                case FrameType.MoveUpDown:
                    return CalculateMoveUpDownOffset(drag_x, drag_y, action_name, cur_pos);

            }
            return null;
        }

        /// <summary>
        /// Every marker has its own edge rule here; a name outside this list gives null.
        /// </summary>
        private Area CalculateCommonOffset(double drag_x, double drag_y, string action_name, Area cur_pos)
        {
            switch (action_name)
            {
                case "TopLeft":
                    return CalculateTopLeftOffset(drag_x, drag_y, cur_pos);

                case "TopRight":
                    return CalculateTopRightOffset(drag_x, drag_y, cur_pos);

                case "BottomLeft":
                    return CalculateBottomLeftOffset(drag_x, drag_y, cur_pos);

                case "BottomRight":
                    return CalculateBottomRightOffset(drag_x, drag_y, cur_pos);

                case "MiddleLeft":
                    return CalculateMiddleLeftOffset(drag_x, cur_pos);

                case "MiddleRight":
                    return CalculateMiddleRightOffset(drag_x, cur_pos);

                case "MiddleTop":
                    return CalculateMiddleTopOffset(drag_y, cur_pos);

                case "MiddleBottom":
                    return CalculateMiddleBottomOffset(drag_y, cur_pos);

                case "Move":
                    return CalculateMoveOffset(drag_x, drag_y, cur_pos);
            }
            return null;
        }

        /// <summary>
        /// Uniform mode accepts only the four corners and Move; a side marker name gives null.
        /// </summary>
        private Area CalculateUniformOffset(double drag_x, double drag_y, string action_name, Area cur_pos)
        {
            switch (action_name)
            {
                case "TopLeft":
                    return CalculateTopLeftUniformOffset(drag_x, drag_y, cur_pos);

                case "TopRight":
                    return CalculateTopRightUniformOffset(drag_x, drag_y, cur_pos);

                case "BottomLeft":
                    return CalculateBottomLeftUniformOffset(drag_x, drag_y, cur_pos);

                case "BottomRight":
                    return CalculateBottomRightUniformOffset(drag_x, drag_y, cur_pos);

                case "Move":
                    return CalculateMoveOffset(drag_x, drag_y, cur_pos);
            }
            return null;
        }

        /// <summary>
        /// Only the top and bottom side markers and Move are accepted.
        /// </summary>
        private Area CalculateMoveUpDownOffset(double drag_x, double drag_y, string action_name, Area cur_pos)
        {
            switch (action_name)
            {
                case "MiddleTop":
                    return CalculateMiddleTopOffset(drag_y, cur_pos);

                case "MiddleBottom":
                    return CalculateMiddleBottomOffset(drag_y, cur_pos);

                case "Move":
                    return CalculateMoveOffset(drag_x, drag_y, cur_pos);
            }
            return null;
        }

        /// <summary>
        /// Moves the origin by the drag and shrinks the size by the same amount, returning (dx, dy,
        /// -dx, -dy). Boundary checks run before the minimum-size checks, so on conflict the
        /// minimum size wins. Example: X=100, boundary X=80, drag_x=-30 gives 70 &lt; 80, so drag_x
        /// becomes -20, moving X left 20 and widening by 20.
        /// </summary>
        internal virtual Area CalculateTopLeftOffset(double drag_x, double drag_y, Area cur_pos)
        {
            // оцениваем с левой границей
            if (cur_pos.X + drag_x < _boundary.X)
            {
                drag_x = _boundary.X - cur_pos.X;
            }
            // оцениваем с верхней границей
            if (cur_pos.Y + drag_y < _boundary.Y)
            {
                drag_y = _boundary.Y - cur_pos.Y;
            }
            // оцениваем по минимальному размеру ресайза
            if (cur_pos.Width - drag_x < MIN_WIDTH)
            {
                drag_x = cur_pos.Width - MIN_WIDTH;
            }
            // оцениваем по минимальному размеру ресайза
            if (cur_pos.Height - drag_y < MIN_HEIGHT)
            {
                drag_y = cur_pos.Height - MIN_HEIGHT;
            }

            return new Area(drag_x, drag_y, -drag_x, -drag_y);
        }

        /// <summary>
        /// Only the top and right edges move: X offset stays 0, width grows by drag_x, Y shifts by
        /// drag_y and height shrinks by it. The right-boundary check runs after the minimum-width
        /// check, so for x the boundary takes precedence.
        /// </summary>
        internal virtual Area CalculateTopRightOffset(double drag_x, double drag_y, Area cur_pos)
        {
            // оцениваем с верхней границей
            if (cur_pos.Y + drag_y < _boundary.Y)
            {
                drag_y = _boundary.Y - cur_pos.Y;
            }
            // оцениваем по минимальному размеру ресайза
            if (cur_pos.Width + drag_x < MIN_WIDTH)
            {
                drag_x = MIN_WIDTH - cur_pos.Width;
            }
            // оцениваем по минимальному размеру ресайза
            if (cur_pos.Height - drag_y < MIN_HEIGHT)
            {
                drag_y = cur_pos.Height - MIN_HEIGHT;
            }
            // оцениваем с правой границей
            if (cur_pos.X + cur_pos.Width + drag_x > _boundary.X + _boundary.Width)
            {
                drag_x = _boundary.X + _boundary.Width - (cur_pos.X + cur_pos.Width);
            }
            return new Area(0, drag_y, drag_x, -drag_y);
        }

        /// <summary>
        /// Counterpart of the top-right rule for the left and bottom edges: X shifts while width
        /// shrinks by the same amount, height grows by drag_y and Y stays put.
        /// </summary>
        internal virtual Area CalculateBottomLeftOffset(double drag_x, double drag_y, Area cur_pos)
        {
            // оцениваем с левой границей
            if (cur_pos.X + drag_x < _boundary.X)
            {
                drag_x = _boundary.X - cur_pos.X;
            }
            // оцениваем с нижней границей
            if (cur_pos.Y + cur_pos.Height + drag_y > _boundary.Y + _boundary.Height)
            {
                drag_y = _boundary.Y + _boundary.Height - (cur_pos.Y + cur_pos.Height);
            }
            // оцениваем по минимальному размеру ресайза
            if (cur_pos.Width - drag_x < MIN_WIDTH)
            {
                drag_x = cur_pos.Width - MIN_WIDTH;
            }
            // оцениваем по минимальному размеру ресайза
            if (cur_pos.Height + drag_y < MIN_HEIGHT)
            {
                drag_y = MIN_HEIGHT - cur_pos.Height;
            }
            return new Area(drag_x, 0, -drag_x, drag_y);
        }

        /// <summary>
        /// Only the right and bottom edges move, so the offset has no X/Y shift; size limits are
        /// checked after the boundaries and win on conflict.
        /// </summary>
        internal virtual Area CalculateBottomRightOffset(double drag_x, double drag_y, Area cur_pos)
        {
            // оцениваем с правой границей
            if (cur_pos.X + cur_pos.Width + drag_x > _boundary.X + _boundary.Width)
            {
                drag_x = _boundary.X + _boundary.Width - (cur_pos.X + cur_pos.Width);
            }
            // оцениваем с нижней границей
            if (cur_pos.Y + cur_pos.Height + drag_y > _boundary.Y + _boundary.Height)
            {
                drag_y = _boundary.Y + _boundary.Height - (cur_pos.Y + cur_pos.Height);
            }
            // оцениваем по минимальному размеру ресайза
            if (cur_pos.Width + drag_x < MIN_WIDTH)
            {
                drag_x = MIN_WIDTH - cur_pos.Width;
            }
            // оцениваем по минимальному размеру ресайза
            if (cur_pos.Height + drag_y < MIN_HEIGHT)
            {
                drag_y = MIN_HEIGHT - cur_pos.Height;
            }
            return new Area(0, 0, drag_x, drag_y);
        }

        /// <summary>
        /// First puts the drag on the Ratio line, then applies the same boundary and minimum clamps
        /// as the free corner, then re-projects so a clamp on one axis also limits the other.
        /// Example with Ratio 1: drag (-10, -4) gives -10 &gt; -4 false, so drag_y becomes -10 and
        /// the frame grows 10 each way.
        /// </summary>
        private Area CalculateTopLeftUniformOffset(double drag_x, double drag_y, Area cur_pos)
        {
            // вычисляем пропорцию ресайза
            if (drag_x * Ratio > drag_y)
            {
                drag_x = drag_y * Ratio;
            }
            else
            {
                drag_y = drag_x / Ratio;
            }
            // оцениваем с левой границей
            if (cur_pos.X + drag_x < _boundary.X)
            {
                drag_x = _boundary.X - cur_pos.X;
            }
            // оцениваем с верхней границей
            if (cur_pos.Y + drag_y < _boundary.Y)
            {
                drag_y = _boundary.Y - cur_pos.Y;
            }
            // оцениваем по минимальному размеру ресайза
            if (cur_pos.Width - drag_x < MIN_WIDTH)
            {
                drag_x = cur_pos.Width - MIN_WIDTH;
            }
            // оцениваем по минимальному размеру ресайза
            if (cur_pos.Height - drag_y < MIN_HEIGHT)
            {
                drag_y = cur_pos.Height - MIN_HEIGHT;
            }
            // корректируем полученный офсет
            if (Math.Abs(drag_x) > Math.Abs(drag_y) * Ratio)
            {
                // After clamping, the axis that is larger relative to Ratio is cut to match the
                // other, e.g. with Ratio 1 a clamped (-5, -10) becomes (-5, -5).
                drag_x = drag_y * Ratio;
            }
            else if (Math.Abs(drag_y) * Ratio > Math.Abs(drag_x))
            {
                drag_y = drag_x / Ratio;
            }
            return new Area(drag_x, drag_y, -drag_x, -drag_y);
        }

        /// <summary>
        /// Width grows with positive drag_x while height grows with negative drag_y, hence the
        /// negated comparisons and assignments in both projection steps.
        /// </summary>
        private Area CalculateTopRightUniformOffset(double drag_x, double drag_y, Area cur_pos)
        {
            // вычисляем пропорцию ресайза
            if (drag_x * Ratio > -drag_y)
            {
                drag_y = -drag_x / Ratio;
            }
            else
            {
                drag_x = -drag_y * Ratio;
            }
            // оцениваем с верхней границей
            if (cur_pos.Y + drag_y < _boundary.Y)
            {
                drag_y = _boundary.Y - cur_pos.Y;
            }
            // оцениваем по минимальному размеру ресайза
            if (cur_pos.Width + drag_x < MIN_WIDTH)
            {
                drag_x = MIN_WIDTH - cur_pos.Width;
            }
            // оцениваем по минимальному размеру ресайза
            if (cur_pos.Height - drag_y < MIN_HEIGHT)
            {
                drag_y = cur_pos.Height - MIN_HEIGHT;
            }
            // оцениваем с правой границей
            if (cur_pos.X + cur_pos.Width + drag_x > _boundary.X + _boundary.Width)
            {
                drag_x = _boundary.X + _boundary.Width - (cur_pos.X + cur_pos.Width);
            }
            // корректируем полученный офсет
            if (Math.Abs(drag_x) > Math.Abs(drag_y) * Ratio)
            {
                drag_x = -drag_y * Ratio;
            }
            else if (Math.Abs(drag_y) * Ratio > Math.Abs(drag_x))
            {
                drag_y = -drag_x / Ratio;
            }
            return new Area(0, drag_y, drag_x, -drag_y);
        }

        /// <summary>
        /// Width grows with negative drag_x while height grows with positive drag_y, hence the
        /// negated projections.
        /// </summary>
        private Area CalculateBottomLeftUniformOffset(double drag_x, double drag_y, Area cur_pos)
        {
            // вычисляем пропорцию ресайза
            if (drag_x * Ratio > -drag_y)
            {
                drag_x = -drag_y * Ratio;
            }
            else
            {
                drag_y = -drag_x / Ratio;
            }
            // оцениваем с левой границей
            if (cur_pos.X + drag_x < _boundary.X)
            {
                drag_x = _boundary.X - cur_pos.X;
            }
            // оцениваем с нижней границей
            if (cur_pos.Y + cur_pos.Height + drag_y > _boundary.Y + _boundary.Height)
            {
                drag_y = _boundary.Y + _boundary.Height - (cur_pos.Y + cur_pos.Height);
            }
            // оцениваем по минимальному размеру ресайза
            if (cur_pos.Width - drag_x < MIN_WIDTH)
            {
                drag_x = cur_pos.Width - MIN_WIDTH;
            }
            // оцениваем по минимальному размеру ресайза
            if (cur_pos.Height + drag_y < MIN_HEIGHT)
            {
                drag_y = MIN_HEIGHT - cur_pos.Height;
            }
            // корректируем полученный офсет
            if (Math.Abs(drag_x) > Math.Abs(drag_y) * Ratio)
            {
                drag_x = -drag_y * Ratio;
            }
            else if (Math.Abs(drag_y) * Ratio > Math.Abs(drag_x))
            {
                drag_y = -drag_x / Ratio;
            }
            return new Area(drag_x, 0, -drag_x, drag_y);
        }

        /// <summary>
        /// Both sizes grow with positive drags. Example with Ratio 2: drag (20, 5) gives 40 &gt; 5,
        /// so drag_y becomes 10 and the offset is (0, 0, 20, 10).
        /// </summary>
        private Area CalculateBottomRightUniformOffset(double drag_x, double drag_y, Area cur_pos)
        {
            // вычисляем пропорцию ресайза
            if (drag_x * Ratio > drag_y)
            {
                drag_y = drag_x / Ratio;
            }
            else
            {
                drag_x = drag_y * Ratio;
            }
            // оцениваем с правой границей
            if (cur_pos.X + cur_pos.Width + drag_x > _boundary.X + _boundary.Width)
            {
                drag_x = _boundary.X + _boundary.Width - (cur_pos.X + cur_pos.Width);
            }
            // оцениваем с нижней границей
            if (cur_pos.Y + cur_pos.Height + drag_y > _boundary.Y + _boundary.Height)
            {
                drag_y = _boundary.Y + _boundary.Height - (cur_pos.Y + cur_pos.Height);
            }
            // оцениваем по минимальному размеру ресайза
            if (cur_pos.Width + drag_x < MIN_WIDTH)
            {
                drag_x = MIN_WIDTH - cur_pos.Width;
            }
            // оцениваем по минимальному размеру ресайза
            if (cur_pos.Height + drag_y < MIN_HEIGHT)
            {
                drag_y = MIN_HEIGHT - cur_pos.Height;
            }
            // корректируем полученный офсет
            if (Math.Abs(drag_x) > Math.Abs(drag_y) * Ratio)
            {
                drag_x = drag_y * Ratio;
            }
            else if (Math.Abs(drag_y) * Ratio > Math.Abs(drag_x))
            {
                drag_y = drag_x / Ratio;
            }
            return new Area(0, 0, drag_x, drag_y);
        }

        /// <summary>
        /// X shifts by drag_x while width changes by the opposite amount; the minimum-width check
        /// runs last and wins over the boundary.
        /// </summary>
        internal virtual Area CalculateMiddleLeftOffset(double drag_x, Area cur_pos)
        {
            // оцениваем с левой границей
            if (cur_pos.X + drag_x < _boundary.X)
            {
                drag_x = _boundary.X - cur_pos.X;
            }
            // оцениваем по минимальному размеру ресайза
            if (cur_pos.Width - drag_x < MIN_WIDTH)
            {
                drag_x = cur_pos.Width - MIN_WIDTH;
            }
            return new Area(drag_x, 0, -drag_x, 0);
        }

        /// <summary>
        /// Only width changes; the boundary check follows the minimum-width check, so the boundary
        /// wins on conflict.
        /// </summary>
        internal virtual Area CalculateMiddleRightOffset(double drag_x, Area cur_pos)
        {
            // оцениваем по минимальному размеру ресайза
            if (cur_pos.Width + drag_x < MIN_WIDTH)
            {
                drag_x = MIN_WIDTH - cur_pos.Width;
            }
            // оцениваем с правой границей
            if (cur_pos.X + cur_pos.Width + drag_x > _boundary.X + _boundary.Width)
            {
                drag_x = _boundary.X + _boundary.Width - (cur_pos.X + cur_pos.Width);
            }
            return new Area(0, 0, drag_x, 0);
        }

        /// <summary>
        /// Y shifts by drag_y while height changes by the opposite amount; the minimum height wins
        /// over the top boundary.
        /// </summary>
        internal virtual Area CalculateMiddleTopOffset(double drag_y, Area cur_pos)
        {
            // оцениваем с верхней границей
            if (cur_pos.Y + drag_y < _boundary.Y)
            {
                drag_y = _boundary.Y - cur_pos.Y;
            }
            // оцениваем по минимальному размеру ресайза
            if (cur_pos.Height - drag_y < MIN_HEIGHT)
            {
                drag_y = cur_pos.Height - MIN_HEIGHT;
            }
            return new Area(0, drag_y, 0, -drag_y);
        }

        /// <summary>
        /// Only height changes; the bottom boundary, checked last, wins over the minimum height.
        /// </summary>
        internal virtual Area CalculateMiddleBottomOffset(double drag_y, Area cur_pos)
        {
            // оцениваем по минимальному размеру ресайза
            if (cur_pos.Height + drag_y < MIN_HEIGHT)
            {
                drag_y = MIN_HEIGHT - cur_pos.Height;
            }
            // оцениваем с нижней границей
            if (cur_pos.Y + cur_pos.Height + drag_y > _boundary.Y + _boundary.Height)
            {
                drag_y = _boundary.Y + _boundary.Height - (cur_pos.Y + cur_pos.Height);
            }
            return new Area(0, 0, 0, drag_y);
        }

        /// <summary>
        /// Translates without resizing. Right and bottom checks run last, so a frame larger than
        /// the boundary ends up held by those edges. Example: X=80, Width=60, boundary 0 to 150,
        /// drag_x=20 gives 160 &gt; 150, so drag_x becomes 10.
        /// </summary>
        internal virtual Area CalculateMoveOffset(double drag_x, double drag_y, Area cur_pos)
        {
            // оцениваем с левой границей
            if (cur_pos.X + drag_x < _boundary.X)
            {
                drag_x = _boundary.X - cur_pos.X;
            }
            // оцениваем с верхней границей
            if (cur_pos.Y + drag_y < _boundary.Y)
            {
                drag_y = _boundary.Y - cur_pos.Y;
            }
            // оцениваем с правой границей
            if (cur_pos.X + cur_pos.Width + drag_x > _boundary.X + _boundary.Width)
            {
                drag_x = _boundary.X + _boundary.Width - (cur_pos.X + cur_pos.Width);
            }
            // оцениваем с нижней границей
            if (cur_pos.Y + cur_pos.Height + drag_y > _boundary.Y + _boundary.Height)
            {
                drag_y = _boundary.Y + _boundary.Height - (cur_pos.Y + cur_pos.Height);
            }
            return new Area(drag_x, drag_y, 0, 0);
        }

        private void OnDragBegin()
        {
            // Set before raising DragBegin so handlers already see IsDragTracking as true.
            IsDragTracking = true;

            // сообщаем, что началось перемещение
            DragBegin?.Invoke(this, EventArgs.Empty);
        }

        private void OnDragDelta(string drag_action_name, double horizontal_change, double vertical_change)
        {
            // Changes under 0.01 pixel on both axes are ignored, so a click without real movement
            // raises neither DragBegin nor, on mouse-up, DragEnd.
            if (Math.Abs(horizontal_change) < 0.01 && Math.Abs(vertical_change) < 0.01)
            {
                return;
            }

            // оповещаем о начале перемещения если необходимо
            if (!IsDragTracking)
            {
                OnDragBegin();
            }

            // запрашиваем рассчет офсета
            Area pos = new Area(Margin.Left, Margin.Top, ActualWidth, ActualHeight);
            // pos is the position before this step and uses the rendered ActualWidth and
            // ActualHeight, while CalculateOffset works from Width and Height.
            Area offset = CalculateOffset(horizontal_change, vertical_change, drag_action_name);

            if (offset == null)
            {
                // No rule for this marker: nothing is raised for the step and the frame stays
                // where it is, though DragBegin may already have fired.
                return;
            }
            // Built with the default EnableFrameMove of true.
            DragChangedEventArgs args = new DragChangedEventArgs(pos, offset);
            // координаты могут поменяться в хэндлере события
            DragDelta?.Invoke(this, args);
            // The offset is applied after the handlers run, so they see the frame still at its
            // pre-step position.
            if (args.EnableFrameMove)
            {
                // применяем сдвиг гланой рамке
                ApplyOffset(offset);
            }
        }

        private void OnDragEnd()
        {
            // A mouse-up with no tracked movement is ignored, so each DragEnd matches one earlier
            // DragBegin.
            if (!IsDragTracking)
            {
                return;
            }

            IsDragTracking = false;

            // сообщаем, что закончилось перемещение
            DragEnd?.Invoke(this, EventArgs.Empty);
        }
        #endregion
    }
}
