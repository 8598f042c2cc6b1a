/*
 * Exercises the manager's write paths and cache: which broadcasts a network sees, how broadcasts,
 * templates and releases are inserted, written, removed or skipped according to their model state,
 * and that one broadcast instance is shared until the cache is cleared. The tests read objects
 * through the manager, change them or their state, save them back and then inspect the store rows
 * directly. Rows changed in the store behind the manager's back show whether an unchanged object
 * gets written again.
 */
using System;
using System.Linq;
using GarlaNia.Model.Managers;
using GarlaNia.Model.Models;
using GarlaNia.Model.Models.Positions;
using GarlaNia.Model.ModelExtensions;
using D23API.Base;
using D23API.Broadcasts;
using D23API.Broadcasts.Models;
using Xunit;

namespace GarlaNia.Tests.Model
{
    public class BroadcastModelManagerTests
    {
        #region Broadcasts

        [Fact]
        public void BroadcastsOfANetworkIncludeThoseWithoutANetworkAndNoNetworkMeansAll()
        {
            BroadcastModelManager manager = new BroadcastModelManager(HostStore.Create());

            // The first network sees News and Music, the broadcast without a network, but not
            // OtherNews; null for the network returns all three. With false, deleted broadcasts
            // are left out, as the soft-delete test below shows by passing true.
            Assert.Equal(new[] { HostStore.News, HostStore.Music }, manager.GetBroadcasts(HostStore.Network, false).Select(x => x.Id));
            Assert.Equal(3, manager.GetBroadcasts(null, false).Count());
        }

        [Fact]
        public void BroadcastIsInsertedUpdatedAndSoftDeletedByItsState()
        {
            BroadcastDataStore store = HostStore.Create();
            BroadcastModelManager manager = new BroadcastModelManager(store);
            // The store row is later found by added.Id, so saving must put the new row's id on the
            // object.
            Broadcast added = new Broadcast { Name = "Talk", NetworkId = HostStore.Network };
            added.SetModelState(ModelStateEnum.New);
            IBroadcast news = manager.GetBroadcasts(HostStore.Network, false).First();
            // Only the name is changed and no state is set, so the update relies on the change
            // itself marking news as modified.
            news.Name = "Morning news";

            Assert.True(manager.UpdateBroadcasts(new[] { added, news }));

            Assert.Equal("Talk", store.Broadcasts.Single(x => x.Id == added.Id).Name);
            Assert.Equal("Morning news", store.Broadcasts.Single(x => x.Id == HostStore.News).Name);
            // After the save, the inserted object has Clone state, the same state that loaded
            // objects carry.
            Assert.Equal(ModelStateEnum.Clone, added.ModelState);

            news.SetModelState(ModelStateEnum.Delete);
            manager.UpdateBroadcasts(new[] { news });

            // Deleting a broadcast keeps its row and sets Deleted to 1. It then shows only when
            // the second argument of GetBroadcasts is true.
            Assert.Equal(1, store.Broadcasts.Single(x => x.Id == HostStore.News).Deleted);
            Assert.DoesNotContain(manager.GetBroadcasts(HostStore.Network, false), x => x.Id == HostStore.News);
            Assert.Contains(manager.GetBroadcasts(HostStore.Network, true), x => x.Id == HostStore.News);
        }

        [Fact]
        public void UnchangedBroadcastIsSkippedAndAMissingRowFailsTheUpdate()
        {
            BroadcastDataStore store = HostStore.Create();
            BroadcastModelManager manager = new BroadcastModelManager(store);
            IBroadcast news = manager.GetBroadcasts(HostStore.Network, false).First();
            // The store row is changed behind the manager. Since news itself is unchanged, the
            // update is expected to skip it and leave the host's name.
            store.Broadcasts.Single(x => x.Id == HostStore.News).Name = "Changed by the host";

            Assert.True(manager.UpdateBroadcasts(new[] { news }));
            Assert.Equal("Changed by the host", store.Broadcasts.Single(x => x.Id == HostStore.News).Name);

            // With the row gone, writing the changed news fails, and UpdateBroadcasts returns
            // false rather than throwing.
            store.Broadcasts.RemoveAll(x => x.Id == HostStore.News);
            news.Name = "Gone";
            Assert.False(manager.UpdateBroadcasts(new[] { news }));
        }

        [Fact]
        public void ManagerKeepsOneInstancePerBroadcastUntilClearCache()
        {
            BroadcastDataStore store = HostStore.Create();
            store.AddTemplate(HostStore.News, TimeSpan.FromHours(8), new DateTime(2026, 1, 1));
            BroadcastModelManager manager = new BroadcastModelManager(store);
            IBroadcast news = manager.GetBroadcasts(HostStore.Network, false).First();

            // The template loaded for the first network points at the very object GetBroadcasts
            // returned, since the manager holds one instance per broadcast. After ClearCache a new
            // read builds a fresh one.
            Assert.Same(news, manager.GetTemplatePositions(HostStore.Network).Single().Broadcast);

            manager.ClearCache();

            Assert.NotSame(news, manager.GetBroadcasts(HostStore.Network, false).First());
        }

        #endregion

        #region Positions

        [Fact]
        public void NewTemplateTakesItsBroadcastsIdAndTemplatesAreUpdatedOrRemovedByState()
        {
            BroadcastDataStore store = HostStore.Create();
            TemplatePositionRow stored = store.AddTemplate(HostStore.Music, TimeSpan.FromHours(8), new DateTime(2026, 1, 1));
            BroadcastModelManager manager = new BroadcastModelManager(store);
            Broadcast broadcast = new Broadcast { Name = "Talk" };
            broadcast.SetModelState(ModelStateEnum.New);
            // broadcast.Id is read here before the broadcast is saved, yet the stored template is
            // expected to carry the id assigned on saving. WeekDayView 8 is expected to reach the
            // row's WeekDay as 8.
            BroadcastTemplatePosition added = new BroadcastTemplatePosition { Broadcast = broadcast, BroadcastId = broadcast.Id, WeekDayView = 8 };
            added.SetModelState(ModelStateEnum.New);
            manager.UpdateBroadcasts(new[] { broadcast });

            manager.UpdateTemplatePositions(new[] { added });

            Assert.Equal(broadcast.Id, store.TemplatePositions.Single(x => x.Id == added.Id).BroadcastId);
            Assert.Equal(8, store.TemplatePositions.Single(x => x.Id == added.Id).WeekDay);

            // GetTemplatePositions for the first network includes the Music template, whose
            // broadcast has no network.
            BroadcastTemplatePosition loaded = manager.GetTemplatePositions(HostStore.Network).Single(x => x.Id == stored.Id);
            loaded.TimeStart = TimeSpan.FromHours(9);
            added.SetModelState(ModelStateEnum.Delete);
            // Unlike a broadcast, a template marked Delete loses its row. Only the edited stored
            // template remains, now starting at 9:00.
            manager.UpdateTemplatePositions(new[] { loaded, added });

            Assert.Equal(TimeSpan.FromHours(9), Assert.Single(store.TemplatePositions).TimeStart);
        }

        [Fact]
        public void ReleasesAreInsertedWrittenRemovedOrSkippedByState()
        {
            BroadcastDataStore store = HostStore.Create();
            DateTime day = new DateTime(2026, 12, 10);
            store.AddRelease(HostStore.News, day, TimeSpan.FromHours(8), TimeSpan.FromMinutes(10));
            store.AddRelease(HostStore.News, day, TimeSpan.FromHours(9), TimeSpan.FromMinutes(10));
            store.AddRelease(HostStore.News, day, TimeSpan.FromHours(10), TimeSpan.FromMinutes(10));
            BroadcastModelManager manager = new BroadcastModelManager(store);
            BroadcastReleasePosition[] releases = manager.GetBroadcastDays(HostStore.Network, day, 1).Single()
                .Positions.OfType<BroadcastReleasePosition>().ToArray();
            // The first release is edited, the second marked Delete, and the third left alone
            // while its row is changed directly, so each state path runs in one call.
            releases[0].Theme = "Elections";
            releases[1].SetModelState(ModelStateEnum.Delete, false);
            store.ReleasePositions[2].Theme = "Changed by the host";
            BroadcastReleasePosition added = new BroadcastReleasePosition { BroadcastId = HostStore.Music, NetworkId = HostStore.Network, Date = day };
            added.SetModelState(ModelStateEnum.New, false);

            Assert.True(manager.UpdateReleasePositions(releases.Append(added)));

            // The 9:00 row is removed outright and the untouched third release keeps the host's
            // theme. The new release is appended last, with no theme and the id it received on
            // insert.
            Assert.Equal(new[] { "Elections", "Changed by the host", null }, store.ReleasePositions.Select(x => x.Theme));
            Assert.Equal(added.Id, store.ReleasePositions.Last().Id);
        }

        #endregion

        [Fact]
        public void FireDataChangedRaisesDataChanged()
        {
            BroadcastModelManager manager = new BroadcastModelManager(HostStore.Create());
            int raised = 0;
            manager.DataChanged += (sender, args) => raised++;

            // Each call raises DataChanged once for its subscribers.
            manager.FireDataChanged();

            Assert.Equal(1, raised);
        }
    }
}
