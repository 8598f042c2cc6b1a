// Stand-in for the D2 host's API (D23API): a broadcast's position on a day.
using System;
using System.ComponentModel;
using D23API.Base;

namespace D23API.Broadcasts.Models
{
    public interface IBroadcastPosition : INotifyPropertyChanged
    {
        int BroadcastId { get; }

        IBroadcast Broadcast { get; }

        int NetworkId { get; }

        DateTime Date { get; }

        TimeSpan TimeStart { get; set; }

        TimeSpan Duration { get; set; }

        ModelStateEnum ModelState { get; }
    }
}
