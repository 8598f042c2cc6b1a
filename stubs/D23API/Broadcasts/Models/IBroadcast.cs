// Stand-in for the D2 host's API (D23API): a broadcast.
using System.ComponentModel;
using D23API.Base;

namespace D23API.Broadcasts.Models
{
    public interface IBroadcast : INotifyPropertyChanged
    {
        int Id { get; }

        string Name { get; set; }

        ModelStateEnum ModelState { get; }

        IBroadcast Clone();
    }
}
