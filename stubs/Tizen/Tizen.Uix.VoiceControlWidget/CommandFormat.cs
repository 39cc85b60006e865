// Stand-in for the Tizen voice control widget's command format (Tizen.Uix.VoiceControlWidget.CommandFormat).
namespace Tizen.Uix.VoiceControlWidget
{
    public enum CommandFormat
    {
        Fixed = 0,
        FixedAndVFixed = 1,
        VFixedAndFixed = 2,
        FixedAndNonFixed = 3,
        NonFixedAndFixed = 4
    }
}
