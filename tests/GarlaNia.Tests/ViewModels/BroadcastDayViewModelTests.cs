/*
 * Drives the unsigned-day view model for a fixed day: creating and deleting positions, nesting and
 * collision flags among overlapping positions, key handling that shortens a position, and the
 * search for a free start time. Releases are written into the store first and LoadDay then builds
 * the view model through a new manager, so rows must be added before LoadDay is called.
 */
using System;
using System.Linq;
using System.Reflection;
using GarlaNia.Model.Managers;
using GarlaNia.Model.Models.Positions;
using GarlaNia.UI.Support.IntervalHelpers;
using GarlaNia.UI.ViewModels.CustomControls;
using GarlaNia.UI.ViewModels.CustomControls.Days;
using D23API.Base;
using D23API.Broadcasts;
using Xunit;

namespace GarlaNia.Tests.ViewModels
{
    public class BroadcastDayViewModelTests
    {
        private static readonly DateTime Day = new DateTime(2026, 12, 10);

        /// <summary>
        /// xUnit builds a new instance of the class for each test, so every test gets its own store
        /// from HostStore.Create.
        /// </summary>
        private readonly BroadcastDataStore _store = HostStore.Create();

        private BroadcastUnsignedDayViewModel LoadDay()
        {
            // Every test passes null as the second constructor argument.
            return new BroadcastUnsignedDayViewModel(new BroadcastModelManager(_store).GetBroadcastDays(HostStore.Network, Day, 1).Single(), null);
        }

        private void AddRelease(int hours, int minutes, int duration_minutes)
        {
            _store.AddRelease(HostStore.News, Day, new TimeSpan(hours, minutes, 0), TimeSpan.FromMinutes(duration_minutes));
        }

        private static BasePositionViewModel At(BaseDayViewModel day, int hours, int minutes)
        {
            // Single throws when no position, or more than one, starts at that time, so the tests
            // keep start times distinct.
            return day.Broadcasts.Single(x => x.TimeStart == new TimeSpan(hours, minutes, 0));
        }

        /// <summary>
        /// The key enums belong to WPF's WindowsBase, which the tests have at run time only
        /// </summary>
        private static void PressKey(BasePositionViewModel position, string key, string modifiers)
        {
            // GetMethod without binding flags finds only a public OnKeyDown. The enum values are
            // parsed by name into the method's first two parameter types, and exactly two
            // arguments are passed.
            MethodInfo onKeyDown = typeof(BasePositionViewModel).GetMethod("OnKeyDown");
            ParameterInfo[] parameters = onKeyDown.GetParameters();
            onKeyDown.Invoke(position, new[] { Enum.Parse(parameters[0].ParameterType, key), Enum.Parse(parameters[1].ParameterType, modifiers) });
        }

        [Fact]
        public void CreatedReleaseJoinsTheDayAndADeletedNewOneIsDroppedWhileAStoredOneStaysAsDelete()
        {
            AddRelease(8, 0, 10);
            BroadcastUnsignedDayViewModel day = LoadDay();
            BasePositionViewModel stored = day.Broadcasts.Single();
            // The new release reuses the stored release's Broadcast object and starts at 9:00, so
            // At can find it.
            BroadcastReleasePosition created = new BroadcastReleasePosition { Broadcast = stored.Model.Broadcast, BroadcastId = HostStore.News, TimeStart = TimeSpan.FromHours(9) };
            created.SetModelState(ModelStateEnum.New, false);

            day.CreatePosition(created);

            Assert.Contains(created, day.Model.Positions);
            // The new position leaves the model entirely, while the stored one stays in Positions
            // with Delete state. Both vanish from Broadcasts.
            day.DeletePosition(At(day, 9, 0));
            day.DeletePosition(stored);

            Assert.True(day.HasChanges);
            Assert.Empty(day.Broadcasts);
            Assert.Equal(ModelStateEnum.Delete, Assert.Single(day.Model.Positions).ModelState);
        }

        [Fact]
        public void PositionInsideAnotherIsNestedAndAPartlyOverlappingLaterOneCollides()
        {
            // The ranges are 10:00-11:00, 10:15-10:30 inside it, and 10:45-11:30, which starts
            // inside the first but ends after it. Only that last one is flagged, and the first
            // keeps Collision false.
            AddRelease(10, 0, 60);
            AddRelease(10, 15, 15);
            AddRelease(10, 45, 45);

            BroadcastUnsignedDayViewModel day = LoadDay();

            Assert.Equal((false, 0), (At(day, 10, 0).Collision, At(day, 10, 0).NestingLevel));
            Assert.Equal((false, 1), (At(day, 10, 15).Collision, At(day, 10, 15).NestingLevel));
            Assert.Equal((true, 0), (At(day, 10, 45).Collision, At(day, 10, 45).NestingLevel));
        }

        [Fact]
        public void TemplateOverlappedByAReleaseOfItsBroadcastIsLeftOutOfCollisions()
        {
            // Both templates run 30 minutes. The News release at 10:10 overlaps the News template
            // and does not collide with it, but the one at 11:10 overlaps the Music template of
            // another broadcast and collides.
            _store.AddTemplate(HostStore.News, TimeSpan.FromHours(10), Day);
            _store.AddTemplate(HostStore.Music, TimeSpan.FromHours(11), Day);
            AddRelease(10, 10, 30);
            AddRelease(11, 10, 30);

            BroadcastUnsignedDayViewModel day = LoadDay();

            Assert.False(At(day, 10, 10).Collision);
            Assert.True(At(day, 11, 10).Collision);
        }

        [Fact]
        public void ControlLeftShortensAPositionByAMinuteButNotBelowOneMinute()
        {
            // From 2 minutes, the first press gives 1 minute and the second is held at the
            // 1-minute floor.
            AddRelease(8, 0, 2);
            BasePositionViewModel position = At(LoadDay(), 8, 0);

            PressKey(position, "Left", "Control");
            PressKey(position, "Left", "Control");

            Assert.Equal(TimeSpan.FromMinutes(1), position.Duration);
        }

        [Fact]
        public void FreeSlotIsTheFirstGapLongEnough()
        {
            // Busy 0:00-1:00 and 1:30-2:00. A 30-minute need fits the gap at 1:00; a 45-minute
            // need does not and goes after 2:00. With 90 minutes as the second argument, the gap
            // at 1:00 is passed over and 2:00 is expected.
            AddRelease(0, 0, 60);
            AddRelease(1, 30, 30);
            BroadcastUnsignedDayViewModel day = LoadDay();

            Assert.Equal(TimeSpan.FromHours(1), day.Broadcasts.ToList().FindStartTime(TimeSpan.FromMinutes(30)));
            Assert.Equal(TimeSpan.FromHours(2), day.Broadcasts.ToList().FindStartTime(TimeSpan.FromMinutes(45)));
            Assert.Equal(TimeSpan.FromHours(2), day.Broadcasts.ToList().FindStartTime(TimeSpan.FromMinutes(30), TimeSpan.FromMinutes(90)));
        }
    }
}
