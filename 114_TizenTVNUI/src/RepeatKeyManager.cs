/*
 * Turns repeated presses of a key into long-press start and end notifications for subscribers of
 * RepeatKeyEvent. Presses are reported through KeyPressed. Releases go through KeyReleased, which
 * the window key-up handler calls once Initialize has subscribed it and CleanUp has not yet
 * removed it. The press counter and the LongPressed flag are the state shared across these calls.
 */
using System;

using Tizen.NUI;

namespace Tizen.TV.NUI
{
    internal class RepeatKeyManager
    {
        /// <summary>
        /// The single shared instance; the private constructor prevents any other instance from
        /// being created.
        /// </summary>
        public static RepeatKeyManager Instance { get; } = new RepeatKeyManager();
        public class RepeatKeyEventArgs : EventArgs
        {
            public EventType EventType { get; set; }
        }
        public enum EventType
        {
            LongPressStart,
            LongPressEnd
        }
        public bool LongPressed { get; private set; } = false;
        private EventHandler<RepeatKeyEventArgs> repeatKeyEventHandler;
        private int keyPressCount = 0;
        private RepeatKeyManager()
        {
        }
        /// <summary>
        /// Each call adds a subscription, so calling Initialize twice without CleanUp in between
        /// would make OnWindowKeyEvent run twice per key event.
        /// </summary>
        internal void Initialize()
        {
            Window.Instance.KeyEvent += OnWindowKeyEvent;
        }
        internal void CleanUp()
        {
            Window.Instance.KeyEvent -= OnWindowKeyEvent;
        }
        public event EventHandler<RepeatKeyEventArgs> RepeatKeyEvent
        {
            add
            {
                repeatKeyEventHandler += value;
            }
            remove
            {
                repeatKeyEventHandler -= value;
            }
        }
        internal string KeyPressName { get; private set; }
        /// <summary>
        /// The first press is only counted. The second sets LongPressed and raises LongPressStart.
        /// Later presses keep incrementing the counter without raising the event again, because the
        /// check is for exactly 2. Each press overwrites KeyPressName.
        /// </summary>
        internal void KeyPressed(string keyPressedName)
        {
            keyPressCount++;
            KeyPressName = keyPressedName;
            if(keyPressCount == 2)
            {
                LongPressed = true;
                RepeatKeyEventArgs e = new RepeatKeyEventArgs() { EventType = EventType.LongPressStart };
                repeatKeyEventHandler?.Invoke(this, e);
            }
        }
        /// <summary>
        /// Clears the counter and the name on every call, but raises LongPressEnd only when
        /// LongPressStart was raised. A single short press therefore produces no event.
        /// </summary>
        internal void KeyReleased(string keyPressedName)
        {
            KeyPressName = null;
            keyPressCount = 0;
            if (LongPressed)
            {
                LongPressed = false;
                RepeatKeyEventArgs e = new RepeatKeyEventArgs() { EventType = EventType.LongPressEnd };
                repeatKeyEventHandler?.Invoke(this, e);
            }
        }

        private void OnWindowKeyEvent(object sender, Window.KeyEventArgs e)
        {
            // Only key-up is handled here, and only after a press was counted. Presses reach this class
            // only through KeyPressed.
            if (e.Key.State == Key.StateType.Up)
            {
                if (keyPressCount > 0)
                {
                    KeyReleased(e.Key.KeyPressedName);
                }
            }
        }
    }
}
