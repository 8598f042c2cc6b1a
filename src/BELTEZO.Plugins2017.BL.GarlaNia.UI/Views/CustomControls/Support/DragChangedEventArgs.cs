/*
 * Carries one drag step of a resizable frame: NewPosition, the frame's area before the step, and
 * Offset, the clamped change to add to it.
 */
using System;

namespace BELTEZO.Plugins2017.BL.GarlaNia.UI.Views.CustomControls.Support
{
    /// <summary>
    /// Аргументы события перемещения / изменения размера рамки
    /// </summary>
    public class DragChangedEventArgs : EventArgs
    {
        #region Construction and destruction methods

        public DragChangedEventArgs(Area new_position, Area offset, bool enable_frame_move = true)
        {
            NewPosition = new_position;
            Offset = offset;
            EnableFrameMove = enable_frame_move;
        }

        #endregion

        #region Properties

        public Area NewPosition { get; }
        public Area Offset { get; }
        /// <summary>
        /// ResizableFrame adds Offset to itself only when this is true, which is the default.
        /// </summary>
        public bool EnableFrameMove { get; }

        #endregion
    }
}
