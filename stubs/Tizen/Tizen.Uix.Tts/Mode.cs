// Stand-in for the Tizen text-to-speech client mode (Tizen.Uix.Tts.Mode).
namespace Tizen.Uix.Tts
{
    public enum Mode
    {
        Default,
        Notification,
        ScreenReader
    }
}
