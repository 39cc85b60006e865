/*
 * Resolution classes. Unknown is -1, so SD is 0, and MAX, at 12, equals the number of members from
 * SD on.
 */
namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// Resolution Mode
    /// </summary>
    public enum ResolutionMode
    {
        Unknown = -1,
        SD,
        HD,
        FullHD,
        UD3840,
        UD,
        PC,
        R8K,
        WQHD,
        UWQHD,
        DQHD,
        R3840_1600,
        R2560_1080,
        MAX
    }
}
