// Stand-in for the Tizen voice control widget client (Tizen.Uix.VoiceControlWidget.VoiceControlWidget):
// Initialize/Prepare/Unprepare/Deinitialize move its state as the platform's do (a wrong state
// throws InvalidOperationException). This machine has no voice engine: no speech arrives, so the
// events are raised only through RequestCommandList and Recognize, which a test or host calls.
using System;

namespace Tizen.Uix.VoiceControlWidget
{
    public class VoiceControlWidget
    {
        public State State { get; private set; } = State.None;

        public event EventHandler<RecognitionResult> RecognitionResult;

        public event EventHandler<CurrentCommandListEventArgs> CurrentCommandList;

        public void Initialize()
        {
            if (State != State.None)
            {
                throw new InvalidOperationException("Invalid state: " + State);
            }
            State = State.Initialized;
        }

        public void Deinitialize()
        {
            State = State.None;
        }

        public void Prepare()
        {
            if (State != State.Initialized)
            {
                throw new InvalidOperationException("Invalid state: " + State);
            }
            State = State.Ready;
        }

        public void Unprepare()
        {
            if (State != State.Ready && State != State.Initialized)
            {
                throw new InvalidOperationException("Invalid state: " + State);
            }
            State = State.Initialized;
        }

        /// <summary>
        /// Asks the client for the commands it offers now (as the widget does before listening).
        /// </summary>
        public VoiceCommandList RequestCommandList()
        {
            CurrentCommandListEventArgs e = new CurrentCommandListEventArgs();
            CurrentCommandList?.Invoke(this, e);
            return e.CommandList;
        }

        /// <summary>
        /// Hands a recognised command to the client.
        /// </summary>
        public void Recognize(VoiceCommandList commandList)
        {
            RecognitionResult?.Invoke(this, new RecognitionResult(commandList));
        }
    }
}
