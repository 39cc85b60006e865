/*
 * Running states with explicit values 1 to 5. Undefined is -1, and no member is 0.
 */
namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// Running Status
    /// </summary>
    public enum RunningStatus
    {
        Undefined = -1,
        NotRunning = 1,
        StartsSoon = 2,
        Pausing = 3,
        Running = 4,
        OffAir = 5
    }
}
