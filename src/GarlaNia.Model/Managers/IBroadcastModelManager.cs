/*
 * Declares the operations the plug-in uses on the broadcast schedule: reading networks, broadcasts
 * and days, and saving broadcasts, templates and releases. The update methods return false when a
 * model has no matching stored row, and signing turns a day's templates into releases.
 */
using System;
using System.Collections.Generic;
using GarlaNia.Model.Models;
using GarlaNia.Model.Models.Days;
using GarlaNia.Model.Models.Positions;
using D23API.Broadcasts.Models;

namespace GarlaNia.Model.Managers
{
    public interface IBroadcastModelManager
    {
        event EventHandler DataChanged;

        void FireDataChanged();

        void ClearCache();

        IEnumerable<KeyValuePair<int, string>> GetNetworks();

        IEnumerable<IBroadcast> GetBroadcasts(int? network_id, bool show_deleted);

        bool UpdateBroadcasts(IEnumerable<IBroadcast> broadcasts);

        IEnumerable<BroadcastTemplatePosition> GetTemplatePositions(int network_id);

        bool UpdateTemplatePositions(IEnumerable<BroadcastTemplatePosition> templates);

        bool UpdateReleasePositions(IEnumerable<BroadcastReleasePosition> releases);

        IEnumerable<IBroadcastDay> GetBroadcastDays(int network_id, DateTime start, int days);

        IEnumerable<IBroadcastPosition> GetBroadcastPositions(int network_id, Broadcast broadcast, DateTime start, int days);

        /// <summary>
        /// Takes an unsigned day and returns the reloaded signed day, or null if saving its
        /// releases fails.
        /// </summary>
        IBroadcastDay SignDay(BroadcastUnsignedDay day);

        IBroadcastDay UnsignDay(int network_id, DateTime date);
    }
}
