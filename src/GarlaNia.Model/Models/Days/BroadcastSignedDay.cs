/*
 * Holds one network's signed day, filled by the manager with stored releases and blocks only.
 */
using System;
using System.Collections.Generic;
using CommonUtils.ModelProviders;
using D23API.Broadcasts.Models;

namespace GarlaNia.Model.Models.Days
{
    /// <summary>
    /// Подписанный день: только сохранённые выпуски
    /// </summary>
    public class BroadcastSignedDay : BaseModel, IBroadcastDay
    {
        public int NetworkId { get; set; }

        public DateTime Date { get; set; }

        public IList<IBroadcastPosition> Positions { get; } = new List<IBroadcastPosition>();

        public IList<IBlock> Blocks { get; } = new List<IBlock>();
    }
}
