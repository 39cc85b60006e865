// Stand-in for NUI's touch point states (Tizen.NUI.PointStateType).
namespace Tizen.NUI
{
    public enum PointStateType
    {
        Started,
        Down = Started,
        Finished,
        Up = Finished,
        Motion,
        Leave,
        Stationary,
        Interrupted,
    }
}
