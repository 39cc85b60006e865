// Stand-in for the Tizen voice control widget's command type (Tizen.Uix.VoiceControlWidget.CommandType).
namespace Tizen.Uix.VoiceControlWidget
{
    public enum CommandType
    {
        Foreground = 1,
        Background = 2,
        Widget = 3,
        System = 4,
        SystemBackground = 5
    }
}
