// Stand-in for NUI's window (Tizen.NUI.Window): the one window of the program (Instance), with its
// layers and views, its settings (kept and read back) and its key handlers. FeedKey gives a key to
// the focused view and its parents, then, if none consumed it, to the window's KeyEvent handlers
// (an arrow key then moves the focus to the focused view's FocusableView of that side, or else to
// the one the custom focus algorithm finds);
// PrintTree prints the shown views for the main loop's "screen" command.
using System;
using System.Collections.Generic;
using System.IO;
using Tizen.NUI.BaseComponents;

namespace Tizen.NUI
{
    public class Window : BaseHandle
    {
        public class KeyEventArgs : EventArgs
        {
            public Key Key { get; set; }
        }

        public class TouchEventArgs : EventArgs
        {
            public Touch Touch { get; set; }
        }

        public class FocusChangedEventArgs : EventArgs
        {
            public bool FocusGained { get; set; }
        }

        public class ResizedEventArgs : EventArgs
        {
            public Size2D WindowSize { get; set; }
        }

        public class VisibilityChangedEventArgs : EventArgs
        {
            public bool Visibility { get; set; }
        }

        public enum WindowOrientation
        {
            Portrait = 0,
            Landscape = 90,
            PortraitInverse = 180,
            LandscapeInverse = 270,
            NoOrientationPreference = -1,
            PortraitInverted = PortraitInverse,
            LandscapeInverted = LandscapeInverse,
            Invalid = NoOrientationPreference,
        }

        private static Window s_instance;
        private readonly List<Layer> _layers = new List<Layer>();
        private readonly List<KeyValuePair<string, string>> _auxiliaryHints = new List<KeyValuePair<string, string>>();
        private readonly List<WindowOrientation> _orientations = new List<WindowOrientation>();
        private Size2D _size = new Size2D(1920, 1080);

        internal static readonly List<Window> AllWindows = new List<Window>();

        public Window()
        {
            if (AllWindows.Count == 0)
            {
                // The platform's changes to the program's window, as main loop lines: "focus" (or
                // "focus out") gives (takes) the window's focus, "resize W H" sets its size.
                Tizen.Applications.MainLoop.AddCommand("focus", words => FocusChanged?.Invoke(this, new FocusChangedEventArgs { FocusGained = words.Length == 0 || words[0] != "out" }));
                Tizen.Applications.MainLoop.AddCommand("resize", words => WindowSize = new Size2D(int.Parse(words[0]), int.Parse(words[1])));
                // "hold KEY MS": the key is pressed, held MS milliseconds (the loop's timers run) and released.
                Tizen.Applications.MainLoop.AddCommand("hold", words =>
                {
                    FeedKey(new Key(words[0], Key.StateType.Down));
                    var held = System.Diagnostics.Stopwatch.StartNew();
                    while (held.ElapsedMilliseconds < int.Parse(words[1]))
                    {
                        Tizen.Applications.MainLoop.RunPending();
                        System.Threading.Thread.Sleep(5);
                    }
                    FeedKey(new Key(words[0], Key.StateType.Up));
                });
            }
            AllWindows.Add(this);
            AddLayer(new Layer());
        }

        public static Window Instance => s_instance ?? (s_instance = new Window());

        /// <summary>Whether the default window has been made.</summary>
        internal static bool IsInstalled() => s_instance != null;

        /// <summary>How long (seconds) frames are asked for though nothing changes; nothing is drawn here.</summary>
        internal float KeepRenderingDuration { get; private set; }

        public void KeepRendering(float durationSeconds) => KeepRenderingDuration = durationSeconds;

        public event EventHandler<KeyEventArgs> KeyEvent;

        /// <summary>
        /// Touches given to the window (FeedInterceptTouch) reach these handlers before any view.
        /// </summary>
        public event EventHandlerWithReturnType<object, TouchEventArgs, bool> InterceptTouchEvent;

        /// <summary>
        /// Gives a touch to the InterceptTouchEvent handlers; true when one consumed it.
        /// </summary>
        public bool FeedInterceptTouch(Touch touch)
        {
            return ReturnEvents.EmitAll(InterceptTouchEvent, this, () => new TouchEventArgs { Touch = touch });
        }

        public event EventHandler<FocusChangedEventArgs> FocusChanged;

        public event EventHandler<ResizedEventArgs> Resized;

        public event EventHandler<VisibilityChangedEventArgs> VisibilityChanged;

        public Color BackgroundColor { get; set; } = Color.Black;

        public string Title { get; set; } = "";

        public WindowType Type { get; set; } = WindowType.Normal;

        public bool Visible { get; private set; } = true;

        /// <summary>
        /// Where the window stands among the others: +1 raised, -1 lowered, 0 untouched.
        /// </summary>
        public int StackOrder { get; private set; }

        public bool IsTransparent { get; private set; }

        public NotificationLevel NotificationLevel { get; private set; } = NotificationLevel.None;

        public bool AcceptsFocus { get; private set; } = true;

        public Size2D WindowSize
        {
            get => new Size2D(_size.Width, _size.Height);
            set
            {
                _size = new Size2D(value.Width, value.Height);
                Resized?.Invoke(this, new ResizedEventArgs { WindowSize = WindowSize });
            }
        }

        public Size2D Size => new Size2D(_size.Width, _size.Height);

        public Position2D WindowPosition { get; set; } = new Position2D(0, 0);

        public uint LayerCount => (uint)_layers.Count;

        private float _keyRepeatRate = 0.05f;
        private float _keyRepeatDelay = 0.5f;

        /// <summary>
        /// Sets how fast a held key repeats (seconds between repeats) and after how long it starts.
        /// </summary>
        public bool SetKeyboardRepeatInfo(float rate, float delay)
        {
            _keyRepeatRate = rate;
            _keyRepeatDelay = delay;
            return true;
        }

        public bool GetKeyboardRepeatInfo(out float rate, out float delay)
        {
            rate = _keyRepeatRate;
            delay = _keyRepeatDelay;
            return true;
        }

        public Layer GetDefaultLayer() => _layers[0];

        public Layer GetLayer(uint depth) => depth < _layers.Count ? _layers[(int)depth] : null;

        public void AddLayer(Layer layer)
        {
            if (layer != null && !_layers.Contains(layer))
            {
                _layers.Add(layer);
                layer.ParentWindow = this;
            }
        }

        public void RemoveLayer(Layer layer)
        {
            if (layer != null && _layers.Remove(layer))
            {
                layer.ParentWindow = null;
            }
        }

        internal void MoveLayer(Layer layer, int index)
        {
            if (_layers.Remove(layer))
            {
                _layers.Insert(Math.Min(index, _layers.Count), layer);
            }
        }

        public delegate void FrameCallbackType(int frameId);

        /// <summary>
        /// The next frame counts as presented on the main loop's next turn: the callback runs then, once.
        /// </summary>
        public void AddFramePresentedCallback(FrameCallbackType callback, int frameId) => Tizen.Applications.MainLoop.AddTimer(0, () => { callback(frameId); return false; });

        /// <summary>
        /// The next frame counts as rendered on the main loop's next turn: the callback runs then, once.
        /// </summary>
        public void AddFrameRenderedCallback(FrameCallbackType callback, int frameId) => Tizen.Applications.MainLoop.AddTimer(0, () => { callback(frameId); return false; });

        private readonly List<FrameUpdateCallbackInterface> _frameUpdateCallbacks = new List<FrameUpdateCallbackInterface>();
        private int _frameTimerId;

        /// <summary>
        /// Kept and read back; frames run while frame callbacks are added, whatever it says.
        /// </summary>
        public RenderingBehaviorType RenderingBehavior { get; set; } = RenderingBehaviorType.IfRequired;

        /// <summary>
        /// The window the view stands in (through its parents and layer), or null.
        /// </summary>
        public static Window Get(View view)
        {
            Container c = view?.GetParent();
            while (c is View v)
            {
                c = v.GetParent();
            }
            return (c as Layer)?.Window;
        }

        /// <summary>
        /// The callback's OnUpdate runs each frame (a main-loop tick every 16 ms) until it is removed.
        /// </summary>
        public void AddFrameUpdateCallback(FrameUpdateCallbackInterface frameUpdateCallback)
        {
            if (frameUpdateCallback == null || _frameUpdateCallbacks.Contains(frameUpdateCallback))
            {
                return;
            }
            frameUpdateCallback.Window = this;
            _frameUpdateCallbacks.Add(frameUpdateCallback);
            if (_frameTimerId == 0)
            {
                long last = System.Diagnostics.Stopwatch.GetTimestamp();
                _frameTimerId = Tizen.Applications.MainLoop.AddTimer(16, () =>
                {
                    long now = System.Diagnostics.Stopwatch.GetTimestamp();
                    float elapsed = (float)(now - last) / System.Diagnostics.Stopwatch.Frequency;
                    last = now;
                    foreach (FrameUpdateCallbackInterface callback in _frameUpdateCallbacks.ToArray())
                    {
                        callback.OnUpdate(elapsed);
                    }
                    if (_frameUpdateCallbacks.Count == 0)
                    {
                        _frameTimerId = 0;
                        return false;
                    }
                    return true;
                });
            }
        }

        public void RemoveFrameUpdateCallback(FrameUpdateCallbackInterface frameUpdateCallback)
        {
            if (frameUpdateCallback != null && _frameUpdateCallbacks.Remove(frameUpdateCallback))
            {
                frameUpdateCallback.Window = null;
            }
        }

        public void Add(View view) => GetDefaultLayer().Add(view);

        public void Remove(View view) => GetDefaultLayer().Remove(view);

        public uint AddAuxiliaryHint(string hint, string value)
        {
            _auxiliaryHints.Add(new KeyValuePair<string, string>(hint, value));
            return (uint)_auxiliaryHints.Count;
        }

        public bool SetAuxiliaryHintValue(uint id, string value)
        {
            if (id == 0 || id > _auxiliaryHints.Count)
            {
                return false;
            }
            _auxiliaryHints[(int)id - 1] = new KeyValuePair<string, string>(_auxiliaryHints[(int)id - 1].Key, value);
            return true;
        }

        public uint GetAuxiliaryHintId(string hint)
        {
            int index = _auxiliaryHints.FindIndex(h => h.Key == hint);
            return (uint)(index + 1);
        }

        public string GetAuxiliaryHintValue(uint id) => id == 0 || id > _auxiliaryHints.Count ? "" : _auxiliaryHints[(int)id - 1].Value;

        public void SetTransparency(bool transparent) => IsTransparent = transparent;

        public bool IsOpaqueState { get; private set; }

        public void SetOpaqueState(bool opaque) => IsOpaqueState = opaque;

        private bool _maximized;
        private bool _minimized;

        public bool IsMaximized() => _maximized;

        public void Maximize(bool max) => _maximized = max;

        public bool IsMinimized() => _minimized;

        public void Minimize(bool min) => _minimized = min;

        /// <summary>The window's position and size together.</summary>
        public Rectangle WindowPositionSize
        {
            get => new Rectangle(WindowPosition.X, WindowPosition.Y, _size.Width, _size.Height);
            set
            {
                WindowPosition = new Position2D(value.X, value.Y);
                WindowSize = new Size2D(value.Width, value.Height);
            }
        }

        public bool SetNotificationLevel(NotificationLevel level)
        {
            NotificationLevel = level;
            return true;
        }

        public void SetAcceptFocus(bool accept) => AcceptsFocus = accept;

        public bool IsFocusAcceptable() => AcceptsFocus;

        public void SetInputRegion(Rectangle inputRegion)
        {
        }

        public void AddAvailableOrientation(WindowOrientation orientation)
        {
            if (!_orientations.Contains(orientation))
            {
                _orientations.Add(orientation);
            }
        }

        public WindowOrientation GetCurrentOrientation() => WindowOrientation.Landscape;

        public void Show()
        {
            Visible = true;
            VisibilityChanged?.Invoke(this, new VisibilityChangedEventArgs { Visibility = true });
        }

        public void Hide()
        {
            Visible = false;
            VisibilityChanged?.Invoke(this, new VisibilityChangedEventArgs { Visibility = false });
        }

        private Key _lastKeyEvent;

        /// <summary>
        /// The key last given to the window (FeedKey), or null.
        /// </summary>
        public Key GetLastKeyEvent() => _lastKeyEvent;

        /// <summary>
        /// The window raised after a lower comes back in front: the platform resumes its application (the running
        /// NUIApplication sets this).
        /// </summary>
        internal Action RaisedAfterLower;

        public void Raise()
        {
            bool lowered = StackOrder < 0;
            StackOrder = 1;
            if (lowered)
            {
                RaisedAfterLower?.Invoke();
            }
        }

        public void Lower() => StackOrder = -1;

        public void Activate()
        {
            StackOrder = 1;
            FocusChanged?.Invoke(this, new FocusChangedEventArgs { FocusGained = true });
        }

        /// <summary>
        /// Gives a key to the focused view and up its parents; if none consumes it, to the window's
        /// KeyEvent handlers, and then an arrow key pressed moves the focus to the focused view's
        /// Up/Down/Left/RightFocusableView when that is set.
        /// </summary>
        public void FeedKey(Key keyEvent)
        {
            _lastKeyEvent = keyEvent;
            View focused = FocusManager.Instance.GetCurrentFocusView();
            for (View view = focused; view != null; view = view.Parent)
            {
                if (view.EmitKeyEvent(keyEvent))
                {
                    return;
                }
            }
            KeyEvent?.Invoke(this, new KeyEventArgs { Key = keyEvent });
            if (keyEvent.State == Key.StateType.Down && focused != null && FocusManager.Instance.GetCurrentFocusView() == focused)
            {
                View next = keyEvent.KeyPressedName == "Up" ? focused.UpFocusableView : keyEvent.KeyPressedName == "Down" ? focused.DownFocusableView
                    : keyEvent.KeyPressedName == "Left" ? focused.LeftFocusableView : keyEvent.KeyPressedName == "Right" ? focused.RightFocusableView : null;
                // With no neighbour set, the app's focus search (FocusManager.SetCustomAlgorithm) picks one.
                if (next == null && FocusManager.Instance.CustomAlgorithm != null && keyEvent.KeyPressedName is "Up" or "Down" or "Left" or "Right")
                {
                    next = FocusManager.Instance.CustomAlgorithm.GetNextFocusableView(focused, null, Enum.Parse<View.FocusDirection>(keyEvent.KeyPressedName));
                }
                if (next != null)
                {
                    FocusManager.Instance.SetCurrentFocusView(next);
                }
            }
        }

        /// <summary>
        /// Prints the shown views, one line each, indented by depth.
        /// </summary>
        public void PrintTree(TextWriter output)
        {
            output.WriteLine("Window title=\"" + Title + "\" size=" + WindowSize + (WindowPosition.X != 0 || WindowPosition.Y != 0 ? " pos=" + WindowPosition : "") + (Visible ? "" : " hidden"));
            foreach (Layer layer in _layers.ToArray())
            {
                if (!layer.Visibility)
                {
                    continue;
                }
                output.WriteLine("  Layer name=\"" + layer.Name + "\"");
                foreach (View view in layer.Children.ToArray())
                {
                    view.PrintTree(output, 2);
                }
            }
        }
    }
}
