/*
 * Picks the clock source: BroadcastStream is 0, Internet is 1, and Max is 2, one past the last.
 */
namespace Tizen.TV.Broadcast.TVService.Types
{
    public enum TypeOfAutoClock
    {
        BroadcastStream = 0,
        Internet,
        Max
    }
}
