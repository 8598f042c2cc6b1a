// Stand-in for the D2 host's API (D23API): a block of the host's own day schedule.
using System;
using System.ComponentModel;

namespace D23API.Broadcasts.Models
{
    public interface IBlock : INotifyPropertyChanged
    {
        string TypeName { get; }

        TimeSpan TimeStart { get; }

        TimeSpan Duration { get; }
    }
}
