// Stand-in for the Tizen voice control widget's command-list request (Tizen.Uix.VoiceControlWidget.CurrentCommandListEventArgs):
// the handler sets CommandList to the commands the screen offers now.
using System;

namespace Tizen.Uix.VoiceControlWidget
{
    public class CurrentCommandListEventArgs : EventArgs
    {
        public VoiceCommandList CommandList { get; set; }
    }
}
