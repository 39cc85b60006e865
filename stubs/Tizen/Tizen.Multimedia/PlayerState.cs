// Stand-in for the Tizen platform's Tizen.Multimedia.PlayerState (media player states).
namespace Tizen.Multimedia
{
    public enum PlayerState
    {
        Idle = 1,
        Ready,
        Playing,
        Paused,
    }
}
