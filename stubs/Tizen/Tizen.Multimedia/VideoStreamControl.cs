// Stand-in for the TV player's video stream control (Player.StreamControl.Video): which decoder/scaler it uses.
namespace Tizen.Multimedia
{
    public class VideoStreamControl
    {
        /// <summary>Whether the video goes to the alternative (sub) resource rather than the main one.</summary>
        public bool UsesAlternativeResource { get; private set; }

        public void UseAlternativeResource() => UsesAlternativeResource = true;
    }
}
