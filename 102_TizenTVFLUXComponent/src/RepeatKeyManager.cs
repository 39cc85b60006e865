using System;
using System.Diagnostics;
using Tizen.NUI;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Tells a held arrow key from single presses: the components report each press and release
    /// (KeyPressed, KeyReleased); the second press without a release starts a long press
    /// (LongPressed, RepeatKeyEvent LongPressStart) and the release ends it (LongPressEnd).
    /// Interval is the time between the last two repeats.
    /// </summary>
    internal class RepeatKeyManager
    {
        private const int DefaultInterval = 100;

        private int keyPressCount = 0;
        private readonly Stopwatch repeatWatch = new Stopwatch();

        public static RepeatKeyManager Instance { get; } = new RepeatKeyManager();

        public class RepeatKeyEventArgs : EventArgs
        {
            public EventType EventType { get; set; }

            /// <summary>
            /// Whether the held key comes from the wheel (detent) device.
            /// </summary>
            public bool IsWheelEvent { get; set; }
        }

        public enum EventType
        {
            LongPressStart,
            LongPressEnd,
            // Names the ViewPlugin page (140) uses.
            DOWN, UP,
        }

        private RepeatKeyManager()
        {
        }

        public event EventHandler<RepeatKeyEventArgs> RepeatKeyEvent;

        /// <summary>
        /// Whether an arrow key is held down now.
        /// </summary>
        public bool LongPressed { get; set; } = false;

        /// <summary>
        /// Whether a held key scrolls a list fast (the same long press, read by the scrolling views).
        /// </summary>
        public bool LongPressedForScrollBase { get => LongPressed; set => LongPressed = value; }

        /// <summary>
        /// The name of the key pressed now, or null after its release.
        /// </summary>
        public string KeyPressedName { get; private set; }

        /// <summary>
        /// The time (ms) between the last two repeats of the held key.
        /// </summary>
        public int Interval { get; private set; } = DefaultInterval;

        /// <summary>
        /// Watches the window's keys, so a release the components do not see still ends the press.
        /// </summary>
        internal void Initialize()
        {
            Window.Instance.KeyEvent += OnWindowKeyEvent;
        }

        internal void CleanUp()
        {
            Window.Instance.KeyEvent -= OnWindowKeyEvent;
        }

        internal void KeyPressed(Key key)
        {
            keyPressCount++;
            KeyPressedName = key?.KeyPressedName;
            if (keyPressCount >= 2 && repeatWatch.IsRunning)
            {
                Interval = (int)repeatWatch.ElapsedMilliseconds;
            }
            repeatWatch.Restart();
            if (keyPressCount == 2)
            {
                LongPressed = true;
                RepeatKeyEvent?.Invoke(this, new RepeatKeyEventArgs() { EventType = EventType.LongPressStart, IsWheelEvent = key?.DeviceName == "detent_key_device" });
            }
        }

        internal void KeyReleased(Key key)
        {
            KeyPressedName = null;
            keyPressCount = 0;
            repeatWatch.Reset();
            Interval = DefaultInterval;
            if (LongPressed)
            {
                LongPressed = false;
                RepeatKeyEvent?.Invoke(this, new RepeatKeyEventArgs() { EventType = EventType.LongPressEnd });
            }
        }

        private void OnWindowKeyEvent(object sender, Window.KeyEventArgs e)
        {
            if (e.Key.State == Key.StateType.Up && LongPressed)
            {
                KeyReleased(e.Key);
            }
        }
    }
}
