/*
 * Immutable event data holding a position area, an offset area and a flag that defaults to true
 * when omitted.
 */
using System;

namespace GarlaNia.UI.Views.CustomControls.Support
{
    public class DragChangedEventArgs : EventArgs
    {
        public Area NewPosition { get; }
        public Area Offset { get; }
        public bool EnableFrameMove { get; }

        public DragChangedEventArgs(Area new_position, Area offset, bool enable_frame_move = true)
        {
            NewPosition = new_position;
            Offset = offset;
            EnableFrameMove = enable_frame_move;
        }
    }
}
