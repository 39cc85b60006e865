// Stand-in for Tizen.Multimedia.PlaybackInterruptionReason: why a player's playback was interrupted.
namespace Tizen.Multimedia
{
    public enum PlaybackInterruptionReason
    {
        ResourceConflict = 4,
    }
}
