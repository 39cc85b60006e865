// Stand-in for the Tizen platform's data control change kinds (Tizen.Applications.DataControl.ChangeType).
namespace Tizen.Applications.DataControl
{
    public enum ChangeType
    {
        Update,
        Insert,
        Delete,
        MapSet,
        MapAdd,
        MapRemove,
    }
}
