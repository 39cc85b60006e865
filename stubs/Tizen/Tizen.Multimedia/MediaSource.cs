// Stand-in for the Tizen platform's Tizen.Multimedia.MediaSource (base of the player's sources).
namespace Tizen.Multimedia
{
    public abstract class MediaSource
    {
        internal MediaSource()
        {
        }
    }
}
