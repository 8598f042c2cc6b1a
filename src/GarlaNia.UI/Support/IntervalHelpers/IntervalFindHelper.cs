/*
 * Finds free gaps between broadcast positions inside a time-of-day window and picks a start time
 * for a new item of a given length. FindEmptyIntervals sorts the caller's list in place by start
 * time. It then walks the positions and tracks the latest end time seen, emitting a gap whenever
 * the next position starts after it. The FindStartTime overloads take the first gap that is long
 * enough; when no window is given they default to the window from zero to one full day.
 */
using GarlaNia.UI.ViewModels.CustomControls;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarlaNia.UI.Support.IntervalHelpers
{
    public static class IntervalFindHelper
    {
        public static TimeSpan? FindStartTime(this List<BasePositionViewModel> broadcasts, TimeSpan duration_min, TimeSpan day_interval_start, TimeSpan day_interval_end)
        {
            // Gaps come in chronological order, so this is the earliest one at least duration_min
            // long; with none the result is null.
            var emptyInterval = broadcasts.FindEmptyIntervals(day_interval_start, day_interval_end).FirstOrDefault(x => x.Duration >= duration_min);

            return emptyInterval?.TimeStart;
        }

        public static TimeSpan? FindStartTime(this List<BasePositionViewModel> broadcasts, TimeSpan duration_min, TimeSpan day_interval_start)
        {
            return FindStartTime(broadcasts, duration_min, day_interval_start, TimeSpan.FromDays(1));
        }

        public static TimeSpan? FindStartTime(this List<BasePositionViewModel> broadcasts, TimeSpan duration_min)
        {
            return FindStartTime(broadcasts, duration_min, TimeSpan.Zero, TimeSpan.FromDays(1));
        }

        public static List<Interval> FindEmptyIntervals(this List<BasePositionViewModel> broadcasts, TimeSpan day_interval_start, TimeSpan day_interval_end)
        {
            // Sorts the caller's list in place, so the caller sees the new order; the loop below
            // relies on this ascending order.
            broadcasts.Sort((a, b) => a.Model.TimeStart.CompareTo(b.Model.TimeStart));

            List<Interval> intervals = new List<Interval>();

            TimeSpan lastEndTime = day_interval_start;

            foreach (var broadcast in broadcasts)
            {
                var interval = new Interval(broadcast.Model.TimeStart, broadcast.Model.Duration);

                // A position starting before the window adds no gap, but its end still moves
                // lastEndTime: with the window at 06:00 and a position 05:30 lasting 1h, the first
                // gap can start no earlier than 06:30.
                if (interval.TimeStart < day_interval_start)
                {

                    lastEndTime = TimeSpan.FromSeconds(Math.Max(lastEndTime.TotalSeconds, interval.EndTime.TotalSeconds));
                    continue;
                }

                // Thanks to the sort, every later position also starts past the window; a position
                // starting exactly at the end is still processed.
                if (interval.TimeStart > day_interval_end)
                {
                    break;

                }

                TimeSpan duration = interval.TimeStart - lastEndTime;

                // Overlapping or touching positions give a zero or negative gap, which is skipped.
                if (duration.TotalSeconds > 0)
                {
                    intervals.Add(new Interval(lastEndTime, duration));
                }

                // Max keeps a long position from being shortened by a later short one: 10:00–12:00
                // then 10:30–11:00 leaves lastEndTime at 12:00.
                lastEndTime = TimeSpan.FromSeconds(Math.Max(lastEndTime.TotalSeconds, interval.EndTime.TotalSeconds));
            }

            // Adds the trailing gap from the last occupied time to the window end.
            if (lastEndTime < day_interval_end)
            {
                TimeSpan duration = day_interval_end - lastEndTime;

                if (duration != TimeSpan.Zero)
                {
                    intervals.Add(new Interval(lastEndTime, duration));
                }
            }

            return intervals;
        }
    }
}
