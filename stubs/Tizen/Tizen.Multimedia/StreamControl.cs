// Stand-in for the TV player's stream control (Player.StreamControl): its video stream's settings.
namespace Tizen.Multimedia
{
    public class StreamControl
    {
        public VideoStreamControl Video { get; } = new VideoStreamControl();
    }
}
