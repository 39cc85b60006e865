// Stand-in for the Tizen voice control widget's command list (Tizen.Uix.VoiceControlWidget.VoiceCommandList):
// keeps the commands added; Current is the first one (the one a result names), or null when empty.
using System.Collections.Generic;

namespace Tizen.Uix.VoiceControlWidget
{
    public class VoiceCommandList
    {
        private readonly List<VoiceCommand> commands = new List<VoiceCommand>();

        public int Count => commands.Count;

        public VoiceCommand Current => commands.Count > 0 ? commands[0] : null;

        public void Add(VoiceCommand command)
        {
            commands.Add(command);
        }
    }
}
