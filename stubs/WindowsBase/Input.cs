// Stand-in, at test run time on Linux, for WPF's WindowsBase: the input enums that view model signatures name, with WPF's values.
using System;

namespace System.Windows.Input
{
    public enum Key
    {
        None = 0,
        Return = 6,
        Left = 23,
        Up = 24,
        Right = 25,
        Down = 26,
        Delete = 32
    }

    [Flags]
    public enum ModifierKeys
    {
        None = 0,
        Control = 2,
        Shift = 4
    }
}
