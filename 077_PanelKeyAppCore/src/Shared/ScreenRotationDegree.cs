/*
 * The four clockwise rotations. The aliases add no new values, so Up equals CW270 and Left equals
 * Degree0.
 */
namespace PanelKeyApp.Core.Shared
{
    public enum ScreenRotationDegree
    {
        CW0,
        CW90,
        CW180,
        CW270,

        // the names the TizenTV side uses
        Degree0 = CW0,
        Degree90 = CW90,
        Degree180 = CW180,
        Degree270 = CW270,
        Left = CW0,
        Down = CW90,
        Right = CW180,
        Up = CW270,
    }
}
