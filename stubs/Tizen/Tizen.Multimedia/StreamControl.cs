// Stand-in for the TV player's stream control (Player.StreamControl): its video and audio streams' settings.
namespace Tizen.Multimedia
{
    public class StreamControl
    {
        public VideoStreamControl Video { get; } = new VideoStreamControl();

        public AudioStreamControl Audio { get; } = new AudioStreamControl();
    }
}
