// Stand-in for the Tizen voice control widget's state (Tizen.Uix.VoiceControlWidget.State).
namespace Tizen.Uix.VoiceControlWidget
{
    public enum State
    {
        None = 0,
        Initialized = 1,
        Ready = 2
    }
}
