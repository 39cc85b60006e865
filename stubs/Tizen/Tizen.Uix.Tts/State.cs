// Stand-in for the Tizen text-to-speech client's states (Tizen.Uix.Tts.State).
namespace Tizen.Uix.Tts
{
    public enum State
    {
        Created = 0,
        Ready = 1,
        Playing = 2,
        Paused = 3,
        Unavailable = 4,
    }
}
