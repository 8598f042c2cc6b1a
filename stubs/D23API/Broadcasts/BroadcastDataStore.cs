// Stand-in for the D2 host's broadcast data store: plain in-memory rows that hand out new ids and keep no rules.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using D23API.Broadcasts.Models;

namespace D23API.Broadcasts
{
    public class BroadcastDataStore
    {
        private int _lastId;

        public List<NetworkRow> Networks { get; } = new List<NetworkRow>();

        public List<BroadcastRow> Broadcasts { get; } = new List<BroadcastRow>();

        public List<TemplatePositionRow> TemplatePositions { get; } = new List<TemplatePositionRow>();

        public List<ReleasePositionRow> ReleasePositions { get; } = new List<ReleasePositionRow>();

        public List<SignedDayRow> SignedDays { get; } = new List<SignedDayRow>();

        public List<BlockRow> Blocks { get; } = new List<BlockRow>();

        public int NewId()
        {
            return ++_lastId;
        }
    }

    public class NetworkRow
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class BroadcastRow
    {
        public int Id { get; set; }
        public int? NetworkId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public TimeSpan DurationDefault { get; set; }
        public int? Color { get; set; }
        public int Deleted { get; set; }
    }

    public class TemplatePositionRow
    {
        public int Id { get; set; }
        public int BroadcastId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public TimeSpan TimeStart { get; set; }
        public TimeSpan Duration { get; set; }
        public int WeekDay { get; set; }
        public int Week { get; set; }
        public int MonthNum { get; set; }
        public int MonthDay { get; set; }
    }

    public class ReleasePositionRow
    {
        public int Id { get; set; }
        public int BroadcastId { get; set; }
        public int NetworkId { get; set; }
        public DateTime Date { get; set; }
        public TimeSpan TimeStart { get; set; }
        public TimeSpan Duration { get; set; }
        public string Theme { get; set; }
        public string Description { get; set; }
        public bool CreatedFromTemplate { get; set; }
    }

    public class SignedDayRow
    {
        public int NetworkId { get; set; }
        public DateTime Date { get; set; }
    }

    public class BlockRow : IBlock
    {
        public int NetworkId { get; set; }
        public DateTime Date { get; set; }
        public string TypeName { get; set; }
        public TimeSpan TimeStart { get; set; }
        public TimeSpan Duration { get; set; }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { }
            remove { }
        }
    }
}
