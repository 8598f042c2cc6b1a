/*
 * Builds the shared starting host store and adds template and release rows to it, so every test
 * begins from the same known rows. The id constants are never read back from the rows, so they
 * hold only while Create adds its five rows in this order as the store's first NewId calls.
 */
using System;
using D23API.Broadcasts;

namespace GarlaNia.Tests
{
    /// <summary>
    /// Rows of the host store that the tests start from, with the ids the store hands out in turn:
    /// two networks, a broadcast of each network and one without a network.
    /// </summary>
    internal static class HostStore
    {
        public const int Network = 1;
        public const int OtherNetwork = 2;
        public const int News = 3;
        public const int OtherNews = 4;
        public const int Music = 5;

        public static BroadcastDataStore Create()
        {
            BroadcastDataStore store = new BroadcastDataStore();
            store.Networks.Add(new NetworkRow { Id = store.NewId(), Name = "Radio 1" });
            store.Networks.Add(new NetworkRow { Id = store.NewId(), Name = "Radio 2" });
            store.Broadcasts.Add(new BroadcastRow { Id = store.NewId(), NetworkId = Network, Name = "News" });
            store.Broadcasts.Add(new BroadcastRow { Id = store.NewId(), NetworkId = OtherNetwork, Name = "Other news" });
            // Music carries no NetworkId and is the only row with a default duration; the tests
            // use it as the broadcast that every network sees.
            store.Broadcasts.Add(new BroadcastRow { Id = store.NewId(), Name = "Music", DurationDefault = TimeSpan.FromMinutes(30) });
            return store;
        }

        public static TemplatePositionRow AddTemplate(this BroadcastDataStore store, int broadcast_id, TimeSpan time_start, DateTime start_date)
        {
            // Only the broadcast, start date, start time and a fixed 30-minute duration are set.
            // The tests rely on a row with no rule fields set applying every day from its start
            // date, and they set WeekDay, Week, MonthNum or MonthDay themselves when they need a
            // rule.
            TemplatePositionRow row = new TemplatePositionRow
            {
                Id = store.NewId(),
                BroadcastId = broadcast_id,
                StartDate = start_date,
                TimeStart = time_start,
                Duration = TimeSpan.FromMinutes(30)
            };
            store.TemplatePositions.Add(row);
            return row;
        }

        public static ReleasePositionRow AddRelease(this BroadcastDataStore store, int broadcast_id, DateTime date, TimeSpan time_start, TimeSpan duration)
        {
            // NetworkId is always the first network, whatever the broadcast's own network. Each
            // call takes the next id from NewId, so rows added later get higher ids.
            ReleasePositionRow row = new ReleasePositionRow
            {
                Id = store.NewId(),
                BroadcastId = broadcast_id,
                NetworkId = Network,
                Date = date,
                TimeStart = time_start,
                Duration = duration
            };
            store.ReleasePositions.Add(row);
            return row;
        }
    }
}
