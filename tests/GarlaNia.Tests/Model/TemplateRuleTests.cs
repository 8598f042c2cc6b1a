/*
 * Checks on which dates a stored template shows on a day: by its weekday, week, month and
 * day-of-month codes, by its start and end dates, and by the network of its broadcast. Each case
 * writes the rule fields straight onto a template row that starts well before the tested dates,
 * then asks a fresh manager for a single day.
 */
using System;
using System.Linq;
using GarlaNia.Model.Managers;
using GarlaNia.Model.Models.Positions;
using D23API.Broadcasts;
using Xunit;

namespace GarlaNia.Tests.Model
{
    public class TemplateRuleTests
    {
        /// <summary>
        /// Builds a new manager for each date so nothing cached carries over between the two checks
        /// of a case. True means at least one template position appears on the first network that
        /// day.
        /// </summary>
        private static bool AppliesOn(BroadcastDataStore store, DateTime date)
        {
            return new BroadcastModelManager(store).GetBroadcastDays(HostStore.Network, date, 1).Single()
                .Positions.OfType<BroadcastTemplatePosition>().Any();
        }

        // 2026-12-07 is a Monday of ISO week 50
        [Theory]
        [InlineData(4, 0, 0, 0, "2026-12-10", "2026-12-11")]   // Thursday
        [InlineData(8, 0, 0, 0, "2026-12-11", "2026-12-12")]   // Monday-Friday
        [InlineData(9, 0, 0, 0, "2026-12-13", "2026-12-11")]   // Saturday-Sunday
        [InlineData(10, 0, 0, 0, "2026-12-12", "2026-12-13")]  // Monday-Saturday
        [InlineData(0, 2, 0, 0, "2026-12-14", "2026-12-07")]   // second seven days of the month
        [InlineData(0, 6, 0, 0, "2026-12-10", "2026-12-17")]   // even ISO week
        [InlineData(0, 7, 0, 0, "2026-12-17", "2026-12-10")]   // odd ISO week
        [InlineData(0, 0, 12, 0, "2026-12-10", "2027-01-10")]  // month
        [InlineData(0, 0, 0, 10, "2026-12-10", "2026-12-11")]  // day of month
        public void TemplateAppliesOnlyOnDatesMatchingItsRule(int week_day, int week, int month_num, int month_day, string applies, string does_not_apply)
        {
            // Each row sets one rule and leaves the others at zero, which the expected results
            // treat as no restriction. For example, Week 2 covers days 8 to 14 of a month, so the
            // 14th applies and the 7th does not; Week 6 accepts the 10th, in ISO week 50, but
            // rejects the 17th, in week 51.
            BroadcastDataStore store = HostStore.Create();
            TemplatePositionRow template = store.AddTemplate(HostStore.News, TimeSpan.FromHours(8), new DateTime(2026, 1, 1));
            template.WeekDay = week_day;
            template.Week = week;
            template.MonthNum = month_num;
            template.MonthDay = month_day;

            Assert.True(AppliesOn(store, DateTime.Parse(applies)));
            Assert.False(AppliesOn(store, DateTime.Parse(does_not_apply)));
        }

        [Fact]
        public void TemplateAppliesFromItsStartDateToItsEndDateInclusive()
        {
            BroadcastDataStore store = HostStore.Create();
            // The start date is the tested day and EndDate two days on. Both ends count, so only
            // the day before the start and the day after the end fail.
            store.AddTemplate(HostStore.News, TimeSpan.FromHours(8), new DateTime(2026, 12, 10)).EndDate = new DateTime(2026, 12, 12);

            Assert.False(AppliesOn(store, new DateTime(2026, 12, 9)));
            Assert.True(AppliesOn(store, new DateTime(2026, 12, 10)));
            Assert.True(AppliesOn(store, new DateTime(2026, 12, 12)));
            Assert.False(AppliesOn(store, new DateTime(2026, 12, 13)));
        }

        [Fact]
        public void TemplateBelongsToItsBroadcastsNetworkOrToEveryNetworkWithoutOne()
        {
            BroadcastDataStore store = HostStore.Create();
            // OtherNews belongs to the second network and Music to none. The first network sees
            // only Music, while the second sees both, OtherNews first.
            store.AddTemplate(HostStore.OtherNews, TimeSpan.FromHours(8), new DateTime(2026, 1, 1));
            store.AddTemplate(HostStore.Music, TimeSpan.FromHours(9), new DateTime(2026, 1, 1));
            BroadcastModelManager manager = new BroadcastModelManager(store);

            Assert.Equal(new[] { HostStore.Music }, manager.GetTemplatePositions(HostStore.Network).Select(x => x.BroadcastId));
            Assert.Equal(new[] { HostStore.OtherNews, HostStore.Music },
                manager.GetBroadcastDays(HostStore.OtherNetwork, new DateTime(2026, 12, 10), 1).Single().Positions.Select(x => x.BroadcastId));
        }
    }
}
