/*
 * Checks how the manager assembles one network's day from stored releases, templates and blocks,
 * how signing turns a day's templates into releases and unsigning restores them, and how one
 * broadcast's positions are listed across several days. Each test starts from HostStore.Create,
 * adds rows straight into the store and then reads through a new BroadcastModelManager.
 */
using System;
using System.Linq;
using GarlaNia.Model.Managers;
using GarlaNia.Model.Models.Days;
using GarlaNia.Model.Models.Positions;
using D23API.Base;
using D23API.Broadcasts;
using D23API.Broadcasts.Models;
using Xunit;

namespace GarlaNia.Tests.Model
{
    public class BroadcastDayTests
    {
        /// <summary>
        /// Fixed day of the tests, a Thursday. Templates get it as their start date, so they apply
        /// from it on.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2026, 12, 10);

        [Fact]
        public void DayHoldsStoredReleasesTemplatesAndBlocksAndAReleaseReplacesItsTemplateAtTheSameTime()
        {
            BroadcastDataStore store = HostStore.Create();
            store.AddTemplate(HostStore.News, TimeSpan.FromHours(8), Day);
            store.AddTemplate(HostStore.News, TimeSpan.FromHours(12), Day);
            store.AddTemplate(HostStore.Music, TimeSpan.FromHours(8), Day);
            store.AddRelease(HostStore.News, Day, TimeSpan.FromHours(8), TimeSpan.FromMinutes(20));
            store.Blocks.Add(new BlockRow { NetworkId = HostStore.Network, Date = Day, TypeName = "News" });
            store.Blocks.Add(new BlockRow { NetworkId = HostStore.OtherNetwork, Date = Day, TypeName = "News" });

            // Two days are asked for but only the first is checked; with no signed-day row it is
            // expected to come back unsigned.
            IBroadcastDay day = new BroadcastModelManager(store).GetBroadcastDays(HostStore.Network, Day, 2).First();

            Assert.IsType<BroadcastUnsignedDay>(day);
            // Only the block of the requested network is kept; the other network's block on the
            // same date is not.
            Assert.Single(day.Blocks);
            Assert.Equal(new[] { HostStore.News }, day.Positions.OfType<BroadcastReleasePosition>().Select(x => x.BroadcastId));
            // The News template at 8:00 is gone because the stored News release starts at the same
            // time. The Music template at 8:00 stays, since a release replaces only a template of
            // its own broadcast.
            Assert.Equal(new[] { (HostStore.News, 12), (HostStore.Music, 8) },
                day.Positions.OfType<BroadcastTemplatePosition>().Select(x => (x.BroadcastId, x.TimeStart.Hours)));
            Assert.All(day.Positions, x => Assert.Equal(ModelStateEnum.Clone, x.ModelState));
        }

        /// <summary>
        /// The Music template runs 10:00 to 10:30 and the Music release 10:10 to 10:40, so signing
        /// drops that template. Only the News template becomes a release flagged
        /// CreatedFromTemplate, and the stored release at 610 minutes is expected before the
        /// created one at 480.
        /// </summary>
        [Fact]
        public void SignDayStoresItsTemplatesAsReleasesSaveOnesThatAReleaseOfTheirBroadcastOverlapsAndUnsignDayShowsTheTemplatesAgainOnlyWhereNoReleaseReplacesThem()
        {
            BroadcastDataStore store = HostStore.Create();
            store.AddTemplate(HostStore.News, TimeSpan.FromHours(8), Day);
            store.AddTemplate(HostStore.Music, TimeSpan.FromHours(10), Day);
            store.AddRelease(HostStore.Music, Day, new TimeSpan(10, 10, 0), TimeSpan.FromMinutes(30));
            BroadcastModelManager manager = new BroadcastModelManager(store);
            BroadcastUnsignedDay unsigned = (BroadcastUnsignedDay)manager.GetBroadcastDays(HostStore.Network, Day, 1).Single();

            IBroadcastDay signed = manager.SignDay(unsigned);

            Assert.IsType<BroadcastSignedDay>(signed);
            Assert.Equal(new[] { (HostStore.Music, 610.0, false), (HostStore.News, 480.0, true) },
                signed.Positions.Cast<BroadcastReleasePosition>().Select(x => (x.BroadcastId, x.TimeStart.TotalMinutes, x.CreatedFromTemplate)));

            // A template added after signing does not change the signed day, which still holds its
            // two releases.
            store.AddTemplate(HostStore.Music, TimeSpan.FromHours(9), Day);
            Assert.Equal(2, manager.GetBroadcastDays(HostStore.Network, Day, 1).Single().Positions.Count);

            // After unsigning, the release made from the News template still stands at 8:00 and
            // hides that template. Both Music templates come back, because the 10:10 release does
            // not start at the same time as the 10:00 template, and they are listed in the order
            // they were added.
            IBroadcastDay unsignedAgain = manager.UnsignDay(HostStore.Network, Day);

            Assert.IsType<BroadcastUnsignedDay>(unsignedAgain);
            Assert.Empty(store.SignedDays);
            Assert.Equal(new[] { 10, 9 }, unsignedAgain.Positions.OfType<BroadcastTemplatePosition>().Select(x => x.TimeStart.Hours));
        }

        [Fact]
        public void BroadcastPositionsAreThoseOfTheBroadcastOverTheDays()
        {
            BroadcastDataStore store = HostStore.Create();
            store.AddTemplate(HostStore.News, TimeSpan.FromHours(8), Day);
            store.AddTemplate(HostStore.Music, TimeSpan.FromHours(9), Day);
            BroadcastModelManager manager = new BroadcastModelManager(store);
            // With only one News template, one position per day is expected over the three days;
            // the Music template at 9:00 adds none.
            var news = (GarlaNia.Model.Models.Broadcast)manager.GetBroadcasts(HostStore.Network, false).First(x => x.Id == HostStore.News);

            Assert.Equal(new[] { Day, Day.AddDays(1), Day.AddDays(2) },
                manager.GetBroadcastPositions(HostStore.Network, news, Day, 3).Select(x => x.Date));
        }
    }
}
