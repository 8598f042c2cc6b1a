/*
 * Maps the host's BroadcastDataStore rows to broadcast schedule models and writes edited models
 * back according to each model's ModelState. Broadcasts are cached as one instance per id until
 * ClearCache, so template and release positions built afterwards share the same Broadcast objects.
 * A day is assembled from stored releases, signed-day marks and blocks. On an unsigned day,
 * applicable templates are added unless a release replaces them, and SignDay turns those templates
 * into stored releases and then marks the day signed. Update methods set each saved model back to
 * Clone, and DataChanged is raised only through FireDataChanged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GarlaNia.Model.Models;
using GarlaNia.Model.Models.Days;
using GarlaNia.Model.Models.Positions;
using CommonUtils.ModelProviders;
using D23API.Base;
using D23API.Broadcasts;
using D23API.Broadcasts.Models;

namespace GarlaNia.Model.Managers
{
    /// <summary>
    /// Модель сетки вещания поверх хранилища хоста
    /// </summary>
    public class BroadcastModelManager : IBroadcastModelManager
    {
        #region Константы и поля

        /// <summary>
        /// Rows belong to the host's store, and every read and write here goes straight to its
        /// lists.
        /// </summary>
        private readonly BroadcastDataStore _store;
        /// <summary>
        /// Filled by GetBroadcast and by new broadcasts in UpdateBroadcasts, and emptied only by
        /// ClearCache.
        /// </summary>
        private readonly Dictionary<int, Broadcast> _broadcasts = new Dictionary<int, Broadcast>();

        #endregion

        public BroadcastModelManager(BroadcastDataStore store)
        {
            _store = store ?? throw new ArgumentNullException(nameof(store));
        }

        public event EventHandler DataChanged;

        /// <summary>
        /// The update methods do not raise DataChanged themselves; a caller has to call this to
        /// notify subscribers.
        /// </summary>
        public void FireDataChanged()
        {
            DataChanged?.Invoke(this, EventArgs.Empty);
        }

        public void ClearCache()
        {
            // After clearing, GetBroadcast rebuilds instances from rows, so objects returned
            // earlier are no longer the ones handed out afterwards.
            _broadcasts.Clear();
        }

        public IEnumerable<KeyValuePair<int, string>> GetNetworks()
        {
            return _store.Networks.Select(x => new KeyValuePair<int, string>(x.Id, x.Name)).ToList();
        }

        #region Передачи

        public IEnumerable<IBroadcast> GetBroadcasts(int? network_id, bool show_deleted)
        {
            // A null network_id returns every network's broadcasts, and a broadcast with a null
            // NetworkId passes any network filter. Rows with Deleted other than 0 are dropped
            // unless show_deleted is true.
            return _store.Broadcasts
                .Where(x => network_id == null || x.NetworkId == null || x.NetworkId == network_id)
                .Where(x => show_deleted || x.Deleted == 0)
                .Select(x => GetBroadcast(x.Id))
                .ToList();
        }

        public bool UpdateBroadcasts(IEnumerable<IBroadcast> broadcasts)
        {
            // Items that are not Broadcast are skipped, and the input is copied to a list before
            // the loop changes ids and states.
            foreach (Broadcast broadcast in broadcasts.OfType<Broadcast>().ToList())
            {
                BroadcastRow row = _store.Broadcasts.FirstOrDefault(x => x.Id == broadcast.Id);
                switch (broadcast.ModelState)
                {
                    // A new broadcast gets a fresh store id, which is written back to the model,
                    // and the model is cached so later reads return this same object.
                    case ModelStateEnum.New:
                        row = new BroadcastRow { Id = _store.NewId() };
                        _store.Broadcasts.Add(row);
                        broadcast.Id = row.Id;
                        _broadcasts[row.Id] = broadcast;
                        break;
                    // Deletion is soft: only the flag is set, and the row stays and is rewritten
                    // below. Delete with no row falls through to the null check.
                    case ModelStateEnum.Delete when row != null:
                        broadcast.Deleted = 1;
                        break;
                    // Clone means unchanged, so nothing is written.
                    case ModelStateEnum.Clone:
                        continue;
                }

                // A state other than New or Clone with no stored row ends the batch with false,
                // and items already written stay written.
                if (row == null)
                {
                    return false;
                }

                row.NetworkId = broadcast.NetworkId;
                row.Name = broadcast.Name;
                row.Description = broadcast.Description;
                row.DurationDefault = broadcast.DurationDefault;
                row.Color = broadcast.Color;
                row.Deleted = broadcast.Deleted;
                // Back to Clone so that passing the same model again skips it.
                broadcast.ModelState = ModelStateEnum.Clone;
            }

            return true;
        }

        /// <summary>
        /// Один экземпляр передачи на идентификатор до ClearCache
        /// </summary>
        private Broadcast GetBroadcast(int id)
        {
            // A cached instance is returned as it is, even if its row has changed since then.
            if (_broadcasts.TryGetValue(id, out Broadcast broadcast))
            {
                return broadcast;
            }

            BroadcastRow row = _store.Broadcasts.FirstOrDefault(x => x.Id == id);
            if (row == null)
            {
                // An unknown id yields null, and positions built with it then hold a null
                // Broadcast, which IsInNetwork rejects.
                return null;
            }

            broadcast = Loaded(new Broadcast(row.Id)
            {
                NetworkId = row.NetworkId,
                Name = row.Name,
                Description = row.Description,
                DurationDefault = row.DurationDefault,
                Color = row.Color,
                Deleted = row.Deleted
            });
            _broadcasts[id] = broadcast;
            return broadcast;
        }

        #endregion

        #region Шаблоны

        public IEnumerable<BroadcastTemplatePosition> GetTemplatePositions(int network_id)
        {
            // Each template row is built with its StartDate as the date and kept only if its
            // broadcast is in network_id or has no network.
            return _store.TemplatePositions
                .Select(x => CreateTemplatePosition(x, network_id, x.StartDate))
                .Where(x => IsInNetwork(x, network_id))
                .ToList();
        }

        public bool UpdateTemplatePositions(IEnumerable<BroadcastTemplatePosition> templates)
        {
            foreach (BroadcastTemplatePosition template in templates.ToList())
            {
                TemplatePositionRow row = _store.TemplatePositions.FirstOrDefault(x => x.Id == template.Id);
                // Unlike broadcasts, Delete removes the template row outright and skips the copy
                // step.
                switch (template.ModelState)
                {
                    case ModelStateEnum.New:
                        row = new TemplatePositionRow { Id = _store.NewId() };
                        _store.TemplatePositions.Add(row);
                        template.Id = row.Id;
                        // Takes the id of the attached Broadcast when there is one, so a broadcast
                        // that received a new id in UpdateBroadcasts is linked correctly;
                        // otherwise the existing BroadcastId is kept.
                        template.BroadcastId = template.Broadcast?.Id ?? template.BroadcastId;
                        break;
                    case ModelStateEnum.Delete:
                        _store.TemplatePositions.Remove(row);
                        continue;
                    case ModelStateEnum.Clone:
                        continue;
                }

                // As with broadcasts, any other state without a row stops the batch with false.
                if (row == null)
                {
                    return false;
                }

                row.BroadcastId = template.BroadcastId;
                row.StartDate = template.StartDate;
                row.EndDate = template.EndDate;
                row.TimeStart = template.TimeStart;
                row.Duration = template.Duration;
                row.WeekDay = template.WeekDayView;
                row.Week = template.WeekView;
                row.MonthNum = template.MonthNumView;
                row.MonthDay = template.MonthDayView;
                template.ModelState = ModelStateEnum.Clone;
            }

            return true;
        }

        private BroadcastTemplatePosition CreateTemplatePosition(TemplatePositionRow row, int network_id, DateTime date)
        {
            // The network id comes from the caller, not the row, and Date is the shown day cut to
            // its date part.
            return Loaded(new BroadcastTemplatePosition
            {
                Id = row.Id,
                BroadcastId = row.BroadcastId,
                Broadcast = GetBroadcast(row.BroadcastId),
                NetworkId = network_id,
                Date = date.Date,
                TimeStart = row.TimeStart,
                Duration = row.Duration,
                StartDate = row.StartDate,
                EndDate = row.EndDate,
                WeekDayView = row.WeekDay,
                WeekView = row.Week,
                MonthNumView = row.MonthNum,
                MonthDayView = row.MonthDay
            });
        }

        /// <summary>
        /// Шаблон принадлежит сети своей передачи; передача без сети - во всех сетях
        /// </summary>
        private static bool IsInNetwork(BroadcastTemplatePosition template, int network_id)
        {
            // Example: a broadcast with NetworkId 2 requested for network 1 gives 2 == 1, false;
            // with NetworkId null it gives 1 == 1, true. A null Broadcast is never in any network.
            return template.Broadcast is Broadcast broadcast && (broadcast.NetworkId ?? network_id) == network_id;
        }

        /// <summary>
        /// Выходит ли шаблон в день <paramref name="date"/>: период и все четыре правила (0 - любой)
        /// </summary>
        private static bool IsTemplateApplicable(TemplatePositionRow template, DateTime date)
        {
            // The period is inclusive at both ends, compared by date part, and a missing EndDate
            // leaves it open. The date is expected to have no time part.
            if (date < template.StartDate.Date || (template.EndDate.HasValue && date > template.EndDate.Value.Date))
            {
                return false;
            }

            // DayOfWeek numbers Sunday as 0, so it is moved to 7 to make Monday..Sunday 1..7.
            int weekDay = date.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)date.DayOfWeek;
            // Example: a Saturday (6) matches 9 and 10 but not 8; any value other than 0, 8, 9 and
            // 10 must equal the day number exactly.
            bool weekDayMatches = template.WeekDay switch
            {
                0 => true,
                8 => weekDay <= 5,
                9 => weekDay >= 6,
                10 => weekDay <= 6,
                _ => weekDay == template.WeekDay
            };

            // Values 6 and 7 test ISO week parity, and other values count seven-day chunks from
            // the 1st. For example, day 15 gives 14 / 7 + 1 = 3, and days 29 to 31 give 5.
            bool weekMatches = template.Week switch
            {
                0 => true,
                6 => ISOWeek.GetWeekOfYear(date) % 2 == 0,
                7 => ISOWeek.GetWeekOfYear(date) % 2 == 1,
                _ => (date.Day - 1) / 7 + 1 == template.Week
            };

            // All four rules must hold, and 0 in the month number or month day means any.
            return weekDayMatches && weekMatches
                && (template.MonthNum == 0 || template.MonthNum == date.Month)
                && (template.MonthDay == 0 || template.MonthDay == date.Day);
        }

        #endregion

        #region Выпуски и дни

        /// <summary>
        /// Same New, Delete and Clone handling as for templates; Delete removes the row, and a
        /// state other than New or Clone without a row returns false.
        /// </summary>
        public bool UpdateReleasePositions(IEnumerable<BroadcastReleasePosition> releases)
        {
            foreach (BroadcastReleasePosition release in releases.ToList())
            {
                ReleasePositionRow row = _store.ReleasePositions.FirstOrDefault(x => x.Id == release.Id);
                switch (release.ModelState)
                {
                    case ModelStateEnum.New:
                        row = new ReleasePositionRow { Id = _store.NewId() };
                        _store.ReleasePositions.Add(row);
                        release.Id = row.Id;
                        break;
                    case ModelStateEnum.Delete:
                        _store.ReleasePositions.Remove(row);
                        continue;
                    case ModelStateEnum.Clone:
                        continue;
                }

                if (row == null)
                {
                    return false;
                }

                row.BroadcastId = release.BroadcastId;
                row.NetworkId = release.NetworkId;
                // Stored as the date part only, which the exact date match in GetBroadcastDay
                // depends on.
                row.Date = release.Date.Date;
                row.TimeStart = release.TimeStart;
                row.Duration = release.Duration;
                row.Theme = release.Theme;
                row.Description = release.Description;
                row.CreatedFromTemplate = release.CreatedFromTemplate;
                release.ModelState = ModelStateEnum.Clone;
            }

            return true;
        }

        public IEnumerable<IBroadcastDay> GetBroadcastDays(int network_id, DateTime start, int days)
        {
            List<IBroadcastDay> result = new List<IBroadcastDay>();
            // Each day is built fresh from the store, starting at start's date part; days of 0 or
            // less gives an empty list.
            for (int i = 0; i < days; i++)
            {
                result.Add(GetBroadcastDay(network_id, start.Date.AddDays(i)));
            }

            return result;
        }

        public IEnumerable<IBroadcastPosition> GetBroadcastPositions(int network_id, Broadcast broadcast, DateTime start, int days)
        {
            // On unsigned days this includes template positions as well as releases of the
            // broadcast.
            return GetBroadcastDays(network_id, start, days)
                .SelectMany(x => x.Positions)
                .Where(x => x.BroadcastId == broadcast.Id)
                .ToList();
        }

        public IBroadcastDay SignDay(BroadcastUnsignedDay day)
        {
            // The day's existing releases go into the same batch, so their pending changes are
            // saved together with the new ones.
            List<BroadcastReleasePosition> releases = day.Positions.OfType<BroadcastReleasePosition>().ToList();
            foreach (BroadcastTemplatePosition template in day.Positions.OfType<BroadcastTemplatePosition>())
            {
                // a template that a release of the same broadcast overlaps is hidden on the day and is not released again
                if (day.Positions.OfType<BroadcastReleasePosition>().Any(x => x.ModelState != ModelStateEnum.Delete
                    && x.BroadcastId == template.BroadcastId
                    && x.TimeStart < template.TimeStart + template.Duration && template.TimeStart < x.TimeStart + x.Duration))
                {
                    // Ranges are half-open: a release at 10:00 lasting 30 minutes does not overlap
                    // a template at 10:30, since 10:30 < 10:30 is false, but it does overlap one
                    // at 10:15.
                    continue;
                }

                BroadcastReleasePosition release = new BroadcastReleasePosition
                {
                    BroadcastId = template.BroadcastId,
                    Broadcast = template.Broadcast,
                    NetworkId = day.NetworkId,
                    Date = day.Date,
                    TimeStart = template.TimeStart,
                    Duration = template.Duration,
                    CreatedFromTemplate = true
                };
                // New makes UpdateReleasePositions insert it as a row with a fresh id.
                release.SetModelState(ModelStateEnum.New, false);
                releases.Add(release);
            }

            // On failure the day is not marked signed, but releases saved before the failing item
            // stay in the store.
            if (!UpdateReleasePositions(releases))
            {
                return null;
            }

            // No existing mark is checked for; lookups use Any and unsigning uses RemoveAll, so
            // repeated marks behave like one.
            _store.SignedDays.Add(new SignedDayRow { NetworkId = day.NetworkId, Date = day.Date.Date });
            // The day is reloaded and now comes back signed, so it holds only stored releases.
            return GetBroadcastDay(day.NetworkId, day.Date.Date);
        }

        public IBroadcastDay UnsignDay(int network_id, DateTime date)
        {
            // Removing the mark brings templates back on the next read, while releases created
            // from templates stay stored.
            _store.SignedDays.RemoveAll(x => x.NetworkId == network_id && x.Date == date.Date);
            return GetBroadcastDay(network_id, date.Date);
        }

        /// <summary>
        /// Подписанный день - его выпуски; неподписанный - выпуски и подходящие шаблоны,
        /// кроме тех, что заменены выпуском той же передачи в то же время
        /// </summary>
        private IBroadcastDay GetBroadcastDay(int network_id, DateTime date)
        {
            // Exact date equality requires date to have no time part, matching how rows are
            // stored.
            List<BroadcastReleasePosition> releases = _store.ReleasePositions
                .Where(x => x.NetworkId == network_id && x.Date == date)
                .Select(CreateReleasePosition)
                .ToList();

            IBroadcastDay day;
            if (_store.SignedDays.Any(x => x.NetworkId == network_id && x.Date == date))
            {
                day = Loaded(new BroadcastSignedDay { NetworkId = network_id, Date = date });
            }
            else
            {
                day = Loaded(new BroadcastUnsignedDay { NetworkId = network_id, Date = date });
                IEnumerable<BroadcastTemplatePosition> templates = _store.TemplatePositions
                    .Where(x => IsTemplateApplicable(x, date))
                    .Where(x => !releases.Any(r => r.BroadcastId == x.BroadcastId && r.TimeStart == x.TimeStart))
                    .Select(x => CreateTemplatePosition(x, network_id, date))
                    .Where(x => IsInNetwork(x, network_id));
                foreach (BroadcastTemplatePosition template in templates)
                {
                    day.Positions.Add(template);
                }
            }

            // Releases follow templates in Positions, each group in store order.
            foreach (BroadcastReleasePosition release in releases)
            {
                day.Positions.Add(release);
            }

            foreach (BlockRow block in _store.Blocks.Where(x => x.NetworkId == network_id && x.Date == date))
            {
                day.Blocks.Add(block);
            }

            return day;
        }

        private BroadcastReleasePosition CreateReleasePosition(ReleasePositionRow row)
        {
            return Loaded(new BroadcastReleasePosition
            {
                Id = row.Id,
                BroadcastId = row.BroadcastId,
                Broadcast = GetBroadcast(row.BroadcastId),
                NetworkId = row.NetworkId,
                Date = row.Date,
                TimeStart = row.TimeStart,
                Duration = row.Duration,
                Theme = row.Theme,
                Description = row.Description,
                CreatedFromTemplate = row.CreatedFromTemplate
            });
        }

        /// <summary>
        /// Загруженная запись возвращается в состоянии Clone
        /// </summary>
        private static T Loaded<T>(T model) where T : BaseModel
        {
            // ModelState is set directly rather than through SetModelState, and Clone makes the
            // update methods skip models nobody has changed.
            model.ModelState = ModelStateEnum.Clone;
            return model;
        }

        #endregion
    }
}
