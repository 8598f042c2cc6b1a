/*
 * Recomputes overlap markers for view models placed on a timeline. UpdateCollisions sorts the list
 * by start time, clears every Collision flag and resets positive nesting levels. It then compares
 * every ordered pair through Interval: a fully contained interval has its nesting level raised,
 * capped at 3, and a partially overlapping one is flagged as colliding. Only view models whose
 * level was reset or that were found contained are redrawn, each once via the HashSet.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarlaNia.UI.Support.IntervalHelpers
{
    public static class IntervalCollisionHelper
    {
        public static void UpdateCollisions(this List<GarlaNia.UI.ViewModels.CustomControls.BasePositionViewModel> broadcasts)
        {
            HashSet<GarlaNia.UI.ViewModels.CustomControls.BasePositionViewModel> viewModels = new HashSet<GarlaNia.UI.ViewModels.CustomControls.BasePositionViewModel>();
           
            // Sorting changes the caller's list in place; start order decides which side of a
            // partial overlap gets flagged below.
            broadcasts.Sort((a, b) => a.Model.TimeStart.CompareTo(b.Model.TimeStart));
            foreach (var broadcast in broadcasts)
            {
                broadcast.Collision = false;
                if (broadcast.NestingLevel > 0)
                {
                    broadcast.NestingLevel = 0;

                    viewModels.Add(broadcast);
                }
            }

            for (int i = 0; i < broadcasts.Count; i++)
            {

                for (int j = 0; j < broadcasts.Count; j++)
                {
                    if (i != j)
                    {
                        var broadcast1 = broadcasts[i];
                        var broadcast2 = broadcasts[j];

                        var interval1 = new Interval(broadcast1.Model.TimeStart, broadcast1.Model.Duration);
                        var interval2 = new Interval(broadcast2.Model.TimeStart, broadcast2.Model.Duration);

                        if (interval1.IsDirectInclusion(interval2))
                        {
                            viewModels.Add(broadcast2);
                            // Each containing interval adds one level: with C inside B inside A, C
                            // is raised by both A and B and ends at 2.
                            var nestingLevel = Math.Min(broadcast2.NestingLevel + 1, 3);

                            // Equal intervals contain each other; for two identical ones, the
                            // first pass sets the second to 1 and the reverse pass computes 1,
                            // matches, and is skipped, so the first one stays at 0.
                            if (!interval1.IsEqualTo(interval2) || nestingLevel != broadcast1.NestingLevel)
                            {
                                broadcast2.NestingLevel = nestingLevel;
                            }
                        }

                        if (interval1.IsIntersect(interval2))
                        {
                            // For an overlapping pair, the earlier-starting one is checked first
                            // and flags the later one; on the reverse pass it is skipped because
                            // its partner is already flagged.
                            if (!broadcast1.Collision)
                            {
                                broadcast2.Collision = true;
                            }
                        }
                    }
                }
            }

            foreach (var broadcastViewModel in viewModels)
            {

                // Entries without a View are skipped.
                broadcastViewModel.View?.Redraw();
            }
        }

    }
  
    public class Interval
    {
        public TimeSpan TimeStart { get; set; }

        public TimeSpan Duration { get; set; }

        public TimeSpan EndTime => TimeStart + Duration;

        public Interval(TimeSpan time_start, TimeSpan duration)
        {
            TimeStart = time_start;
            Duration = duration;
        }

        /// <summary>
        /// Пересекается ли текущий интервал с интервалом <paramref name="interval"/>
        /// Только частично: началом или концом
        /// </summary>
        public bool IsIntersect(Interval interval)
        {
            // Strict comparisons mean touching endpoints, shared starts or shared ends never
            // count; containment is handled by IsDirectInclusion.
            if (TimeStart < interval.TimeStart && interval.TimeStart < EndTime && EndTime < interval.EndTime)
            {
                return true;
            }

            if (interval.TimeStart < TimeStart && TimeStart < interval.EndTime && interval.EndTime < EndTime)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Содержится ли один из интервалов (текущий или <paramref name="interval"/>) в другом
        /// Обязательно полностью!
        /// </summary>
        public bool IsInclusion(Interval interval)
        {
            if (IsDirectInclusion(interval))
            {
                return true;
            }

            if (interval.IsDirectInclusion(this))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Содержится ли интервал <paramref name="interval"/> в текущем интервале
        /// Обязательно полностью!
        /// </summary>
        public bool IsDirectInclusion(Interval interval)
        {
            // Bounds are inclusive, so an interval contains itself and any equal interval.
            return TimeStart <= interval.TimeStart && EndTime >= interval.EndTime;
        }

        public bool IsEqualTo(Interval interval)
        {
            return TimeStart == interval.TimeStart && Duration == interval.Duration;
        }
    }
}
