// Stand-in for the Tizen platform's voice control client state (Tizen.Uix.VoiceControl.State).
namespace Tizen.Uix.VoiceControl
{
    public enum State
    {
        Unavailable = 0,
        Initialized = 1,
        Ready = 2
    }
}
