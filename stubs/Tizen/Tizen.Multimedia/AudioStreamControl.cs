// Stand-in for the TV player's audio stream control (Player.StreamControl.Audio): whether the audio is played.
namespace Tizen.Multimedia
{
    public class AudioStreamControl
    {
        public bool Deactivated { get; private set; }

        public void Deactivate() => Deactivated = true;
    }
}
