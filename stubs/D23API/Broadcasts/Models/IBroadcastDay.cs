// Stand-in for the D2 host's API (D23API): a broadcast day of a network with its positions and blocks.
using System;
using System.Collections.Generic;
using D23API.Base;

namespace D23API.Broadcasts.Models
{
    public interface IBroadcastDay
    {
        int NetworkId { get; }

        DateTime Date { get; }

        IList<IBroadcastPosition> Positions { get; }

        IList<IBlock> Blocks { get; }

        ModelStateEnum ModelState { get; }
    }
}
