/*
 * Tests the release editor opened for the News broadcast. The store holds a template starting
 * today at 08:00 and a release tomorrow at 12:00, and the editor merges them into one position
 * list. The tests turn a template position into a release and back. They also check that OkClick
 * writes only the new release to the store.
 */
using System;
using System.Linq;
using GarlaNia.Model;
using GarlaNia.Model.Managers;
using GarlaNia.Model.Models;
using GarlaNia.Model.Models.Positions;
using GarlaNia.UI.ViewModels.Dialogs.BroadcastReleases;
using D23API.Base;
using D23API.Broadcasts;
using Xunit;

namespace GarlaNia.Tests.ViewModels
{
    public class BroadcastReleaseEditorViewModelTests
    {
        private readonly BroadcastDataStore _store = HostStore.Create();
        private readonly BroadcastReleaseEditorViewModel _editor;

        public BroadcastReleaseEditorViewModelTests()
        {
            _store.AddTemplate(HostStore.News, TimeSpan.FromHours(8), DateTime.Today);
            _store.AddRelease(HostStore.News, DateTime.Today.AddDays(1), TimeSpan.FromHours(12), TimeSpan.FromMinutes(5));
            AppModel.BroadcastModelManagerBuilder = () => new BroadcastModelManager(_store);
            // The broadcast is loaded through the same manager the editor will use. The test takes
            // the network's first broadcast to be News.
            Broadcast news = (Broadcast)AppModel.BroadcastModelManagerBuilder().GetBroadcasts(HostStore.Network, false).First();
            _editor = new BroadcastReleaseEditorViewModel(news);
        }

        [Fact]
        public void PositionsAreListedByDayAndStartTimeAndAReleaseIsMadeFromATemplatePositionAndDeletedBackToOne()
        {
            Assert.False(_editor.ShowNetworkSelector);
            Assert.Equal(8, _editor.Positions.Count);
            // Tomorrow has both the template slot at 08:00 and the stored release at 12:00,
            // ordered by start time.
            Assert.Equal(new[] { 8, 12 }, _editor.Positions.Where(x => x.Date == DateTime.Today.AddDays(1)).Select(x => x.TimeStart.Hours));
            _editor.SelectedPosition = _editor.Positions[0];

            // The new release takes the template position's place at index 0 and becomes the
            // selected release.
            _editor.CreateReleaseCommand.Execute(null);

            BroadcastReleasePosition release = Assert.IsType<BroadcastReleasePosition>(_editor.Positions[0]);
            Assert.Equal((DateTime.Today, TimeSpan.FromHours(8), ModelStateEnum.New), (release.Date, release.TimeStart, release.ModelState));
            Assert.Same(release, _editor.SelectedReleasePosition);

            // Deleting the unsaved release puts back the template position it came from.
            _editor.DeleteClickCommand.Execute(null);

            Assert.IsType<BroadcastTemplatePosition>(_editor.Positions[0]);
        }

        [Fact]
        public void OkStoresNewReleasesAndRemovesDeletedStoredOnes()
        {
            _editor.SelectedPosition = _editor.Positions[0];
            _editor.CreateReleaseCommand.Execute(null);
            // The stored release is expected to appear with state Clone. Deleting it marks it for
            // removal when the editor saves.
            _editor.SelectedPosition = _editor.Positions.OfType<BroadcastReleasePosition>().Single(x => x.ModelState == ModelStateEnum.Clone);
            _editor.DeleteClickCommand.Execute(null);

            _editor.OkClick();

            // Only the new 08:00 release is left, because the stored 12:00 one was deleted.
            ReleasePositionRow row = Assert.Single(_store.ReleasePositions);
            Assert.Equal((HostStore.News, DateTime.Today, TimeSpan.FromHours(8)), (row.BroadcastId, row.Date, row.TimeStart));
        }
    }
}
