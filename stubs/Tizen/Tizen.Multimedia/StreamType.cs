// Stand-in for the Tizen platform's Tizen.Multimedia.StreamType (stream kinds of a media player).
namespace Tizen.Multimedia
{
    public enum StreamType
    {
        Audio,
        Video,
        Text,
    }
}
