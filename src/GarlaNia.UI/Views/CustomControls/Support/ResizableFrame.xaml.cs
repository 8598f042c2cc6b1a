/*
 * Moves and resizes a grid overlay through named drag thumbs. The frame is placed by its top-left
 * margin and explicit Width and Height. A thumb's drag change is routed by the thumb's name and
 * the current FrameType to one calculator. The calculator clamps the change to the boundary and
 * the minimum size and returns an offset Area: X and Y shift the margin, Width and Height change
 * the size. OnDragDelta raises DragBegin on the first real movement, then DragDelta, then applies
 * the offset if allowed. A mouse up on a thumb raises DragEnd.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarlaNia.UI.Views.CustomControls.Support
{
    public partial class ResizableFrame : Grid
    {
        /// <summary>
        /// Smallest size that every resize calculator clamps to; move offsets never change size, so
        /// they ignore it.
        /// </summary>
        public const double MIN_HEIGHT = 15.0;
        public const double MIN_WIDTH = 15.0;
        
        /// <summary>
        /// Area the frame's edges may not leave. SetPosition always fills it, so the calculators
        /// can read it without a null check.
        /// </summary>
        private Area      _boundary;
        /// <summary>
        /// Selects both which thumbs are shown and which offset calculator answers a drag.
        /// </summary>
        private FrameType _type;
        
        /// <summary>
        /// True from the first non-negligible drag delta until the next thumb mouse up; it keeps
        /// DragBegin and DragEnd paired.
        /// </summary>
        public bool    IsDragTracking { get; private set; }
        /// <summary>
        /// Width change per unit of height change in the uniform corner resizes, as in dragX =
        /// dragY * Ratio. It must not be zero, because those paths also divide by it.
        /// </summary>
        public double  Ratio          { get; set; }

        public event EventHandler                  DragBegin;
        public event EventHandler                  DragEnd;
        /// <summary>
        /// Raised before the offset is applied; a handler that clears EnableFrameMove keeps the
        /// frame where it is.
        /// </summary>
        public event EventHandler<DragChangedEventArgs> DragDelta;

        /// <summary>
        /// pPosition is required. A null pBoundary means the frame is effectively unbounded.
        /// </summary>
        public ResizableFrame(Area pPosition, Area pBoundary = null, FrameType pStartupType = FrameType.Collapsed, double pRatio = 1.0)
        {
            if (pPosition == null)
            {
                throw new ArgumentNullException(nameof(pPosition));
            }
            
            // Size and margin are plain properties, so they can be set before the XAML content
            // exists.
            SetPosition(pPosition, pBoundary);
            Ratio                   = pRatio;
            
            // Left/Top alignment makes Margin.Left and Margin.Top act as x/y coordinates inside
            // the parent grid.
            HorizontalAlignment     = HorizontalAlignment.Left;
            VerticalAlignment       = VerticalAlignment.Top;
            // Spanning far more rows and columns than a grid is likely to have makes the margin
            // measure from the grid's origin, not from one cell.
            SetColumnSpan(this, 1000);
            SetRowSpan(this, 1000);

            InitializeComponent();
            
            // Must follow InitializeComponent, because UpdateThumbsVisibility touches the named
            // thumbs that it creates.
            SetType(pStartupType);
        }

        /// <summary>
        /// Adds an offset from the calculators to the margin and size, or subtracts it when pInvert
        /// is true, which undoes an earlier application of the same offset. The right and bottom
        /// margins are always reset to 0.
        /// </summary>
        public void ApplyOffset(Area pOffset, bool pInvert = false)
        {
            var margin = Margin;
            if (pInvert)
            {
                Margin = new Thickness(margin.Left - pOffset.X, margin.Top - pOffset.Y, 0, 0);
                Height -= pOffset.Height;
                Width  -= pOffset.Width;
            }
            else
            {
                Margin = new Thickness(margin.Left + pOffset.X, margin.Top + pOffset.Y, 0, 0);
                Height += pOffset.Height;
                Width  += pOffset.Width;
            }
        }

        /// <summary>
        /// Replaces the placement and the boundary together; calling it again with no boundary
        /// removes any earlier limit.
        /// </summary>
        public void SetPosition(Area pPosition, Area pBoundary = null)
        {
            Width  = pPosition.Width;
            Height = pPosition.Height;
            Margin = new Thickness(pPosition.X, pPosition.Y, 0, 0);
            // Halving matters: with double.MinValue the right edge X + Width would be 0 and would
            // clamp every drag, while this sum lands near double.MaxValue / 2.
            _boundary = pBoundary ?? new Area(double.MinValue / 2, double.MinValue / 2, double.MaxValue, double.MaxValue);
        }

        /// <summary>
        /// Returns a new Area, so changing the result does not move the frame.
        /// </summary>
        public Area GetCurrentPosition()
        {
            return new Area(Margin.Left, Margin.Top,
                            Width, Height);
        }

        /// <summary>
        /// Can be called at any time to switch modes; the thumbs update at once.
        /// </summary>
        public void SetType(FrameType pType)
        {
            _type = pType;
            UpdateThumbsVisibility();
        }

        /// <summary>
        /// Collapsed, and any value not listed in the switch, leaves every thumb hidden.
        /// </summary>
        private void UpdateThumbsVisibility()
        {
            // Hide everything first so that each case only lists what it shows.
            Move.Visibility        = Visibility.Collapsed;
            MiddleBottom.Visibility = Visibility.Collapsed;
            MiddleTop.Visibility    = Visibility.Collapsed;
            MiddleLeft.Visibility   = Visibility.Collapsed;
            MiddleRight.Visibility  = Visibility.Collapsed;
            TopLeft.Visibility      = Visibility.Collapsed;
            TopRight.Visibility     = Visibility.Collapsed;
            BottomRight.Visibility  = Visibility.Collapsed;
            BottomLeft.Visibility   = Visibility.Collapsed;

            switch (_type)
            {
                case FrameType.Common:
                    Move.Visibility         = Visibility.Visible;
                    MiddleBottom.Visibility = Visibility.Visible;
                    MiddleTop.Visibility    = Visibility.Visible;
                    MiddleLeft.Visibility   = Visibility.Visible;
                    MiddleRight.Visibility  = Visibility.Visible;
                    TopLeft.Visibility      = Visibility.Visible;
                    TopRight.Visibility     = Visibility.Visible;
                    BottomRight.Visibility  = Visibility.Visible;
                    BottomLeft.Visibility   = Visibility.Visible;
                    break;
                // Corners only, because the uniform calculators exist only for corners and Move.
                case FrameType.UniformResizeOnly:
                    Move.Visibility        = Visibility.Visible;
                    TopLeft.Visibility     = Visibility.Visible;
                    TopRight.Visibility    = Visibility.Visible;
                    BottomRight.Visibility = Visibility.Visible;
                    BottomLeft.Visibility  = Visibility.Visible;
                    break;
                case FrameType.MoveOnly:
                    Move.Visibility = Visibility.Visible;
                    break;
                // Vertical resize plus move; OnDragDelta zeroes horizontal motion for this type.
                case FrameType.MoveUpDown:
                    Move.Visibility         = Visibility.Visible;
                    MiddleBottom.Visibility = Visibility.Visible;
                    MiddleTop.Visibility    = Visibility.Visible;
                    break;
            }
        }
        
        /// <summary>
        /// Shared handler for all thumbs. The sender's Name selects the action, so XAML names must
        /// match the strings in the calculator switches exactly.
        /// </summary>
        private void Thumb_OnDragDelta(object pSender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            if (!(pSender is FrameworkElement control))
            {
                return;
            }

            OnDragDelta(control.Name,
                        e.HorizontalChange,
                        e.VerticalChange);
        }

        /// <summary>
        /// OnDragEnd ignores a mouse up that was not preceded by a tracked drag.
        /// </summary>
        private void Thumb_OnMouseUp(object pSender, MouseButtonEventArgs e)
        {
            OnDragEnd();
        }

        /// <summary>
        /// Returns null when the type and the thumb name have no calculator, for example a corner
        /// under MoveOnly, or any thumb under Collapsed. OnDragDelta then drops the delta.
        /// </summary>
        private Area CalculateOffset(double pDragX, double pDragY, string pActionName)
        {
            var curPos = new Area(Margin.Left, Margin.Top, Width, Height);

            switch (_type)
            {
                case FrameType.Common:
                    return CalculateCommonOffset(pDragX, pDragY, pActionName, curPos);
                
                case FrameType.UniformResizeOnly:
                    return CalculateUniformOffset(pDragX, pDragY, pActionName, curPos);
                
                // Only the Move thumb answers in this mode; any other name falls through to null.
                case FrameType.MoveOnly:
                    if (pActionName == "Move")
                    {
                        return CalculateMoveOffset(pDragX, pDragY, curPos);
                    }
                    break;
                
                case FrameType.MoveUpDown:
                    return CalculateMoveUpDownOffset(pDragX, pDragY, pActionName, curPos);
            }
            
            return null;
        }

        /// <summary>
        /// Full mode: every corner and edge, plus Move, maps to its own calculator.
        /// </summary>
        private Area CalculateCommonOffset(double pDragX, double pDragY, string pActionName, Area pCurPos)
        {
            switch (pActionName)
            {
                case "TopLeft":
                    return CalculateTopLeftOffset(pDragX, pDragY, pCurPos);
                case "TopRight":
                    return CalculateTopRightOffset(pDragX, pDragY, pCurPos);
                case "BottomLeft":
                    return CalculateBottomLeftOffset(pDragX, pDragY, pCurPos);
                case "BottomRight":
                    return CalculateBottomRightOffset(pDragX, pDragY, pCurPos);
                case "MiddleLeft":
                    return CalculateMiddleLeftOffset(pDragX, pCurPos);
                case "MiddleRight":
                    return CalculateMiddleRightOffset(pDragX, pCurPos);
                case "MiddleTop":
                    return CalculateMiddleTopOffset(pDragY, pCurPos);
                case "MiddleBottom":
                    return CalculateMiddleBottomOffset(pDragY, pCurPos);
                case "Move":
                    return CalculateMoveOffset(pDragX, pDragY, pCurPos);
                default:
                    return null;
            }
        }
        
        /// <summary>
        /// Corners keep the Ratio proportion here; edge thumbs return null.
        /// </summary>
        private Area CalculateUniformOffset(double pDragX, double pDragY, string pActionName, Area pCurPos)
        {
            switch (pActionName)
            {
                case "TopLeft":
                    return CalculateTopLeftUniformOffset(pDragX, pDragY, pCurPos);
                case "TopRight":
                    return CalculateTopRightUniformOffset(pDragX, pDragY, pCurPos);
                case "BottomLeft":
                    return CalculateBottomLeftUniformOffset(pDragX, pDragY, pCurPos);
                case "BottomRight":
                    return CalculateBottomRightUniformOffset(pDragX, pDragY, pCurPos);
                case "Move":
                    return CalculateMoveOffset(pDragX, pDragY, pCurPos);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Only vertical edges and Move; horizontal change is already zero here.
        /// </summary>
        private Area CalculateMoveUpDownOffset(double pDragX, double pDragY, string pActionName, Area pCurPos)
        {
            switch (pActionName)
            {
                case "MiddleTop":
                    return CalculateMiddleTopOffset(pDragY, pCurPos);
                case "MiddleBottom":
                    return CalculateMiddleBottomOffset(pDragY, pCurPos);
                case "Move":
                    return CalculateMoveOffset(pDragX, pDragY, pCurPos);
                default:
                    return null;
            }
        }

        #region Common Offsets
        /// <summary>
        /// Left and top edges move while the right and bottom edges stay put, so the size changes
        /// by the negated drag. Bounds are clamped first and minimum size second, so the size limit
        /// wins. Example: X=100, Y=50, W=40, H=30, boundary top 0, drag (30, -60). Y becomes -10
        /// and is clamped to dragY=-50. Width would be 10 and is clamped to dragX=25. The result is
        /// (25, -50, -25, 50), giving a 15×80 frame at (125, 0).
        /// </summary>
        internal virtual Area CalculateTopLeftOffset(double pDragX, double pDragY, Area pCurPos)
        {
            // check bounds
            if (pCurPos.X + pDragX < _boundary.X)
            {
                pDragX = _boundary.X - pCurPos.X;
            }
            if (pCurPos.Y + pDragY < _boundary.Y)
            {
                pDragY = _boundary.Y - pCurPos.Y;
            }
            
            // check min size
            if (pCurPos.Width - pDragX < MIN_WIDTH)
            {
                pDragX = pCurPos.Width - MIN_WIDTH;
            }
            if (pCurPos.Height - pDragY < MIN_HEIGHT)
            {
                pDragY = pCurPos.Height - MIN_HEIGHT;
            }
            
            // Returned as (margin dx, margin dy, width change, height change), like every
            // calculator.
            return new Area(pDragX, pDragY, -pDragX, -pDragY);
        }
        
        /// <summary>
        /// Top edge moves and the right edge grows. Only the top bound is checked before the size
        /// limits.
        /// </summary>
        internal virtual Area CalculateTopRightOffset(double pDragX, double pDragY, Area pCurPos)
        {
            // check bounds
            if (pCurPos.Y + pDragY < _boundary.Y)
            {
                pDragY = _boundary.Y - pCurPos.Y;
            }
            
            // check min size
            if (pCurPos.Width + pDragX < MIN_WIDTH)
            {
                pDragX = MIN_WIDTH - pCurPos.Width;
            }
            if (pCurPos.Height - pDragY < MIN_HEIGHT)
            {
                pDragY = pCurPos.Height - MIN_HEIGHT;
            }
            
            // The right-bound check runs after the minimum width, so on a conflict the boundary
            // wins.
            if (pCurPos.X + pCurPos.Width + pDragX > _boundary.X + _boundary.Width)
            {
                pDragX = _boundary.X + _boundary.Width - (pCurPos.X + pCurPos.Width);
            }
            
            return new Area(0, pDragY, pDragX, -pDragY);
        }
        
        /// <summary>
        /// Left edge moves and the bottom edge grows; the margin's Y never changes.
        /// </summary>
        internal virtual Area CalculateBottomLeftOffset(double pDragX, double pDragY, Area pCurPos)
        {
            // check bounds
            if (pCurPos.X + pDragX < _boundary.X)
            {
                pDragX = _boundary.X - pCurPos.X;
            }
            
            if (pCurPos.Y + pCurPos.Height + pDragY > _boundary.Y + _boundary.Height)
            {
                pDragY = _boundary.Y + _boundary.Height - (pCurPos.Y + pCurPos.Height);
            }
            
            // check min size
            if (pCurPos.Width - pDragX < MIN_WIDTH)
            {
                pDragX = pCurPos.Width - MIN_WIDTH;
            }
            if (pCurPos.Height + pDragY < MIN_HEIGHT)
            {
                pDragY = MIN_HEIGHT - pCurPos.Height;
            }
            
            return new Area(pDragX, 0, -pDragX, pDragY);
        }
        
        /// <summary>
        /// Only the size changes; the margin stays, so the top-left corner is fixed.
        /// </summary>
        internal virtual Area CalculateBottomRightOffset(double pDragX, double pDragY, Area pCurPos)
        {
            // check bounds
            if (pCurPos.X + pCurPos.Width + pDragX > _boundary.X + _boundary.Width)
            {
                pDragX = _boundary.X + _boundary.Width - (pCurPos.X + pCurPos.Width);
            }
            
            if (pCurPos.Y + pCurPos.Height + pDragY > _boundary.Y + _boundary.Height)
            {
                pDragY = _boundary.Y + _boundary.Height - (pCurPos.Y + pCurPos.Height);
            }
            
            // check min size
            if (pCurPos.Width + pDragX < MIN_WIDTH)
            {
                pDragX = MIN_WIDTH - pCurPos.Width;
            }
            if (pCurPos.Height + pDragY < MIN_HEIGHT)
            {
                pDragY = MIN_HEIGHT - pCurPos.Height;
            }
            
            return new Area(0, 0, pDragX, pDragY);
        }
        #endregion
        
        #region Uniform Offsets
        /// <summary>
        /// Same clamps as the free top-left resize, wrapped in two proportion steps. Example: Ratio
        /// 2, drag (10, 2). Since 10*2 &gt; 2, dragX becomes 2*2 = 4, so the frame shrinks by 4 in
        /// width and 2 in height.
        /// </summary>
        private Area CalculateTopLeftUniformOffset(double pDragX, double pDragY, Area pCurPos)
        {
            if (pDragX * Ratio > pDragY)
            {
                pDragX = pDragY * Ratio;
            }
            else
            {
                pDragY = pDragX / Ratio;
            }
            
            // check bounds
            if (pCurPos.X + pDragX < _boundary.X)
            {
                pDragX = _boundary.X - pCurPos.X;
            }
            if (pCurPos.Y + pDragY < _boundary.Y)
            {
                pDragY = _boundary.Y - pCurPos.Y;
            }
            
            // check min size
            if (pCurPos.Width - pDragX < MIN_WIDTH)
            {
                pDragX = pCurPos.Width - MIN_WIDTH;
            }
            if (pCurPos.Height - pDragY < MIN_HEIGHT)
            {
                pDragY = pCurPos.Height - MIN_HEIGHT;
            }
            
            // The clamps may have cut one component, so the one that overshoots Ratio is pulled
            // back to match the other.
            if (Math.Abs(pDragX) > Math.Abs(pDragY) * Ratio)
            {
                pDragX = pDragY * Ratio;
            }
            else if (Math.Abs(pDragY) * Ratio > Math.Abs(pDragX))
            {
                pDragY = pDragX / Ratio;
            }
            
            return new Area(pDragX, pDragY, -pDragX, -pDragY);
        }
        
        /// <summary>
        /// Growing width must raise the top edge, so dragX and dragY get opposite signs. Example:
        /// Ratio 1, drag (6, -2). Since 6 &gt; 2, dragY becomes -6. The result is (0, -6, 6, 6):
        /// the top rises 6, width and height grow by 6.
        /// </summary>
        private Area CalculateTopRightUniformOffset(double pDragX, double pDragY, Area pCurPos)
        {
            if (pDragX * Ratio > -pDragY)
            {
                pDragY = -pDragX / Ratio;
            }
            else
            {
                pDragX = -pDragY * Ratio;
            }
            
            // check bounds
            if (pCurPos.Y + pDragY < _boundary.Y)
            {
                pDragY = _boundary.Y - pCurPos.Y;
            }
            
            // check min size
            if (pCurPos.Width + pDragX < MIN_WIDTH)
            {
                pDragX = MIN_WIDTH - pCurPos.Width;
            }
            if (pCurPos.Height - pDragY < MIN_HEIGHT)
            {
                pDragY = pCurPos.Height - MIN_HEIGHT;
            }
            
            if (pCurPos.X + pCurPos.Width + pDragX > _boundary.X + _boundary.Width)
            {
                pDragX = _boundary.X + _boundary.Width - (pCurPos.X + pCurPos.Width);
            }
            
            // Final re-alignment keeps the opposite signs that this corner needs.
            if (Math.Abs(pDragX) > Math.Abs(pDragY) * Ratio)
            {
                pDragX = -pDragY * Ratio;
            }
            else if (Math.Abs(pDragY) * Ratio > Math.Abs(pDragX))
            {
                pDragY = -pDragX / Ratio;
            }
            
            return new Area(0, pDragY, pDragX, -pDragY);
        }
        
        /// <summary>
        /// Mirror of the top-right case: moving the left edge left (negative dx) must lower the
        /// bottom edge, so the signs are opposite again.
        /// </summary>
        private Area CalculateBottomLeftUniformOffset(double pDragX, double pDragY, Area pCurPos)
        {
            if (pDragX * Ratio > -pDragY)
            {
                pDragX = -pDragY * Ratio;
            }
            else
            {
                pDragY = -pDragX / Ratio;
            }
            
            // check bounds
            if (pCurPos.X + pDragX < _boundary.X)
            {
                pDragX = _boundary.X - pCurPos.X;
            }
            
            if (pCurPos.Y + pCurPos.Height + pDragY > _boundary.Y + _boundary.Height)
            {
                pDragY = _boundary.Y + _boundary.Height - (pCurPos.Y + pCurPos.Height);
            }
            
            // check min size
            if (pCurPos.Width - pDragX < MIN_WIDTH)
            {
                pDragX = pCurPos.Width - MIN_WIDTH;
            }
            if (pCurPos.Height + pDragY < MIN_HEIGHT)
            {
                pDragY = MIN_HEIGHT - pCurPos.Height;
            }
            
            if (Math.Abs(pDragX) > Math.Abs(pDragY) * Ratio)
            {
                pDragX = -pDragY * Ratio;
            }
            else if (Math.Abs(pDragY) * Ratio > Math.Abs(pDragX))
            {
                pDragY = -pDragX / Ratio;
            }
            
            return new Area(pDragX, 0, -pDragX, pDragY);
        }
        
        /// <summary>
        /// Both deltas grow together, so the proportion uses the same signs, as in the top-left
        /// case. Example: Ratio 2, drag (3, 4). Since 6 &gt; 4, dragY becomes 1.5.
        /// </summary>
        private Area CalculateBottomRightUniformOffset(double pDragX, double pDragY, Area pCurPos)
        {
            if (pDragX * Ratio > pDragY)
            {
                pDragY = pDragX / Ratio;
            }
            else
            {
                pDragX = pDragY * Ratio;
            }
            
            // check bounds
            if (pCurPos.X + pCurPos.Width + pDragX > _boundary.X + _boundary.Width)
            {
                pDragX = _boundary.X + _boundary.Width - (pCurPos.X + pCurPos.Width);
            }
            
            if (pCurPos.Y + pCurPos.Height + pDragY > _boundary.Y + _boundary.Height)
            {
                pDragY = _boundary.Y + _boundary.Height - (pCurPos.Y + pCurPos.Height);
            }
            
            // check min size
            if (pCurPos.Width + pDragX < MIN_WIDTH)
            {
                pDragX = MIN_WIDTH - pCurPos.Width;
            }
            if (pCurPos.Height + pDragY < MIN_HEIGHT)
            {
                pDragY = MIN_HEIGHT - pCurPos.Height;
            }
            
            if (Math.Abs(pDragX) > Math.Abs(pDragY) * Ratio)
            {
                pDragX = pDragY * Ratio;
            }
            else if (Math.Abs(pDragY) * Ratio > Math.Abs(pDragX))
            {
                pDragY = pDragX / Ratio;
            }
            
            return new Area(0, 0, pDragX, pDragY);
        }
        #endregion
        
        #region Middle Offsets
        /// <summary>
        /// Left edge only: the margin moves by dragX and the width shrinks by the same amount. The
        /// minimum width wins over the left bound.
        /// </summary>
        internal virtual Area CalculateMiddleLeftOffset(double pDragX, Area pCurPos)
        {
            // check bounds
            if (pCurPos.X + pDragX < _boundary.X)
            {
                pDragX = _boundary.X - pCurPos.X;
            }

            // check min size
            if (pCurPos.Width - pDragX < MIN_WIDTH)
            {
                pDragX = pCurPos.Width - MIN_WIDTH;
            }
            
            return new Area(pDragX, 0, -pDragX, 0);
        }
        
        /// <summary>
        /// Here the minimum width is checked first and the right bound last, so the boundary wins
        /// on a conflict.
        /// </summary>
        internal virtual Area CalculateMiddleRightOffset(double pDragX, Area pCurPos)
        {
            // check min size
            if (pCurPos.Width + pDragX < MIN_WIDTH)
            {
                pDragX = MIN_WIDTH - pCurPos.Width;
            }
            
            // check bounds
            if (pCurPos.X + pCurPos.Width + pDragX > _boundary.X + _boundary.Width)
            {
                pDragX = _boundary.X + _boundary.Width - (pCurPos.X + pCurPos.Width);
            }
            
            return new Area(0, 0, pDragX, 0);
        }
        
        /// <summary>
        /// Top edge only; the height changes by the negated vertical drag.
        /// </summary>
        internal virtual Area CalculateMiddleTopOffset(double pDragY, Area pCurPos)
        {
            // check bounds
            if (pCurPos.Y + pDragY < _boundary.Y)
            {
                pDragY = _boundary.Y - pCurPos.Y;
            }

            // check min size
            if (pCurPos.Height - pDragY < MIN_HEIGHT)
            {
                pDragY = pCurPos.Height - MIN_HEIGHT;
            }
            
            return new Area(0, pDragY, 0, -pDragY);
        }
        
        /// <summary>
        /// Bottom edge only; as with the right edge, the boundary check runs last and wins.
        /// </summary>
        internal virtual Area CalculateMiddleBottomOffset(double pDragY, Area pCurPos)
        {
            // check min size
            if (pCurPos.Height + pDragY < MIN_HEIGHT)
            {
                pDragY = MIN_HEIGHT - pCurPos.Height;
            }
            
            // check bounds
            if (pCurPos.Y + pCurPos.Height + pDragY > _boundary.Y + _boundary.Height)
            {
                pDragY = _boundary.Y + _boundary.Height - (pCurPos.Y + pCurPos.Height);
            }
            
            return new Area(0, 0, 0, pDragY);
        }
        #endregion
        
        /// <summary>
        /// Translation only: each edge is kept inside the boundary and the size is untouched. When
        /// the frame is wider than the boundary, the right-edge check runs last and decides the
        /// position.
        /// </summary>
        internal virtual Area CalculateMoveOffset(double pDragX, double pDragY, Area pCurPos)
        {
            // check bounds
            if (pCurPos.X + pDragX < _boundary.X)
            {
                pDragX = _boundary.X - pCurPos.X;
            }
            if (pCurPos.Y + pDragY < _boundary.Y)
            {
                pDragY = _boundary.Y - pCurPos.Y;
            }
            if (pCurPos.X + pCurPos.Width + pDragX > _boundary.X + _boundary.Width)
            {
                pDragX = _boundary.X + _boundary.Width - (pCurPos.X + pCurPos.Width);
            }
            if (pCurPos.Y + pCurPos.Height + pDragY > _boundary.Y + _boundary.Height)
            {
                pDragY = _boundary.Y + _boundary.Height - (pCurPos.Y + pCurPos.Height);
            }
            
            return new Area(pDragX, pDragY, 0, 0);
        }
        
        /// <summary>
        /// Called lazily from OnDragDelta, so a click without movement never raises DragBegin.
        /// </summary>
        private void OnDragBegin()
        {
            IsDragTracking = true;
            DragBegin?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Pipeline for one thumb movement: filter the delta, start tracking, compute the clamped
        /// offset, let handlers see it, then apply it. The offset is added to the frame's current
        /// margin and size each time.
        /// </summary>
        private void OnDragDelta(string pDragActionName, double pHorizontalChange, double pVerticalChange)
        {
            if (_type == FrameType.MoveUpDown)
            {
                // Zeroed before the negligible check, so a purely sideways drag in this mode is
                // dropped completely.
                pHorizontalChange = 0;
            }
            // Both axes must be under 0.01 for the delta to be ignored.
            if (Math.Abs(pHorizontalChange) < 0.01 && Math.Abs(pVerticalChange) < 0.01)
            {
                // no need to raise changed event for negligible changes
                return;
            }

            // DragBegin fires even when the offset computed next turns out to be null.
            if (!IsDragTracking)
            {
                OnDragBegin();
            }

            // Uses ActualWidth and ActualHeight for the reported previous size, while the
            // calculators use Width and Height.
            var prevPosition = new Area(Margin.Left, Margin.Top, ActualWidth, ActualHeight);
            var offset       = CalculateOffset(pHorizontalChange, pVerticalChange, pDragActionName);
            if (offset == null)
            {
                return;
            }
            
            var args = new DragChangedEventArgs(prevPosition, offset, true);
            DragDelta?.Invoke(this, args);
            // A handler can set EnableFrameMove to false to handle the change itself, for example
            // by moving the frame some other way.
            if (args.EnableFrameMove)
            {
                ApplyOffset(offset);
            }
        }

        /// <summary>
        /// Returns early if no drag was tracked, so DragEnd never fires without a matching
        /// DragBegin.
        /// </summary>
        private void OnDragEnd()
        {
            if (!IsDragTracking)
            {
                return;
            }

            IsDragTracking = false;
            DragEnd?.Invoke(this, EventArgs.Empty);
        }
    }
}
