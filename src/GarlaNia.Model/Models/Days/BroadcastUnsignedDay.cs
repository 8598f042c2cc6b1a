/*
 * Holds one network's unsigned day, filled by the manager with applicable template positions, then
 * stored releases, then blocks.
 */
using System;
using System.Collections.Generic;
using CommonUtils.ModelProviders;
using D23API.Broadcasts.Models;

namespace GarlaNia.Model.Models.Days
{
    /// <summary>
    /// Неподписанный день: сохранённые выпуски и позиции подходящих шаблонов
    /// </summary>
    public class BroadcastUnsignedDay : BaseModel, IBroadcastDay
    {
        public int NetworkId { get; set; }

        public DateTime Date { get; set; }

        public IList<IBroadcastPosition> Positions { get; } = new List<IBroadcastPosition>();

        public IList<IBlock> Blocks { get; } = new List<IBlock>();
    }
}
