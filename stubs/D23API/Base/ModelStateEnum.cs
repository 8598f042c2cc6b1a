// Stand-in for the D2 host's API (D23API): the state of a model row.
namespace D23API.Base
{
    public enum ModelStateEnum
    {
        Clone,
        New,
        Update,
        Delete
    }
}
