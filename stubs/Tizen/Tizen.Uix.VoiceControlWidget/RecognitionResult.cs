// Stand-in for the Tizen voice control widget's recognition result (Tizen.Uix.VoiceControlWidget.RecognitionResult):
// the commands a spoken phrase was recognised as.
using System;

namespace Tizen.Uix.VoiceControlWidget
{
    public class RecognitionResult : EventArgs
    {
        public RecognitionResult(VoiceCommandList commandList)
        {
            CommandList = commandList;
        }

        public VoiceCommandList CommandList { get; }
    }
}
