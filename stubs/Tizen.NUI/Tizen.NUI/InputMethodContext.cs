// Stand-in for NUI's input method context (Tizen.NUI.InputMethodContext): the on-screen keyboard
// of a text input. There is no keyboard here: ShowInputPanel and HideInputPanel set its state and
// raise StatusChanged (and Resized); the settings are kept and read back.
using System;

namespace Tizen.NUI
{
    public class InputMethodContext : BaseHandle
    {
        public enum State
        {
            Default,
            Show,
            Hide,
            WillShow,
            Hidden = Hide,
            Shown = Show,
            Edit = 4,
        }

        public enum EventType
        {
            Void,
            Preedit,
            Commit,
            DeleteSurrounding,
            GetSurrounding,
            PrivateCommand,
            SelectionClear,
        }

        public class EventData
        {
            public EventType EventName { get; set; }
            public string PredictiveString { get; set; } = "";
            public int CursorOffset { get; set; }
            public int NumberOfChars { get; set; }
        }

        public class CallbackData
        {
            public bool Update { get; set; }
            public int CursorPosition { get; set; }
            public string CurrentText { get; set; }
            public bool PreeditResetRequired { get; set; }
        }

        public class StatusChangedEventArgs : EventArgs
        {
            public bool StatusChanged { get; set; }
        }

        public class ResizedEventArgs : EventArgs
        {
            public int Resized { get; set; }
        }

        public class EventReceivedEventArgs : EventArgs
        {
            public InputMethodContext InputMethodContext { get; set; }
            public EventData EventData { get; set; }
        }

        private State _state = State.Default;
        private bool _active;

        public event EventHandler<StatusChangedEventArgs> StatusChanged;

        public event EventHandler<ResizedEventArgs> Resized;

        public event EventHandlerWithReturnType<object, EventReceivedEventArgs, CallbackData> EventReceived;

        /// <summary>
        /// Whether the keyboard opens by itself when the text input takes the focus.
        /// </summary>
        public bool IsAutoEnabled { get; private set; } = true;

        public void AutoEnableInputPanel(bool enabled) => IsAutoEnabled = enabled;

        /// <summary>
        /// Whether the keyboard offers word predictions.
        /// </summary>
        public bool TextPrediction { get; set; } = true;

        /// <summary>
        /// Whether the text edited is multi-line (NotifyTextInputMultiLine).
        /// </summary>
        public bool TextInputMultiLine { get; private set; }

        public void NotifyTextInputMultiLine(bool multiLine) => TextInputMultiLine = multiLine;

        /// <summary>
        /// Where the keyboard panel was asked to stand (SetInputPanelPosition).
        /// </summary>
        public Vector2 InputPanelPosition { get; private set; } = new Vector2(0, 0);

        public void SetInputPanelPosition(uint x, uint y) => InputPanelPosition = new Vector2(x, y);

        public bool ReturnKeyEnabled { get; private set; } = true;

        public string InputPanelUserData { get; private set; } = "";

        public bool IsActivated => _active;

        public void Activate() => _active = true;

        public void Deactivate() => _active = false;

        public void ShowInputPanel() => SetState(State.Show, true);

        public void HideInputPanel() => SetState(State.Hide, false);

        public State GetInputPanelState() => _state;

        public Rectangle GetInputMethodArea() => _state == State.Show ? new Rectangle(0, 540, 1920, 540) : new Rectangle(0, 0, 0, 0);

        public void SetReturnKeyState(bool visible) => ReturnKeyEnabled = visible;

        public void SetInputPanelUserData(string text) => InputPanelUserData = text ?? "";

        /// <summary>
        /// Hands an event of the keyboard (a private command, a commit) to the EventReceived handlers.
        /// </summary>
        public CallbackData SendEvent(EventData data)
        {
            return EventReceived?.Invoke(this, new EventReceivedEventArgs { InputMethodContext = this, EventData = data });
        }

        private void SetState(State state, bool shown)
        {
            _state = state;
            StatusChanged?.Invoke(this, new StatusChangedEventArgs { StatusChanged = shown });
            Resized?.Invoke(this, new ResizedEventArgs { Resized = shown ? 540 : 0 });
        }
    }
}
