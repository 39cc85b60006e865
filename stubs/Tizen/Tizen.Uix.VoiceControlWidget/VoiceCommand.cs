// Stand-in for the Tizen voice control widget's command (Tizen.Uix.VoiceControlWidget.VoiceCommand):
// the text a user can say; kept and read back.
namespace Tizen.Uix.VoiceControlWidget
{
    public class VoiceCommand
    {
        public VoiceCommand()
        {
        }

        public string Command { get; set; }

        public CommandType Type { get; set; }

        public CommandFormat Format { get; set; }
    }
}
