/*
 * Screen rotations: None is 0, and 270, 180 and 90 take 1, 2 and 3.
 */
namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// Screen Rotation
    /// </summary>
    public enum Rotation
    {
        ScreenRotationNone,
        ScreenRotation270,
        ScreenRotation180,
        ScreenRotation90
    }
}
