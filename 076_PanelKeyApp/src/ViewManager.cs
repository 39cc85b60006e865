/*
 * Keeps one lazily created manager that owns a transparent root layout, a name-keyed cache of
 * views and a single hide timer. Add hides the shown view, builds the named view on first use,
 * shows it and restarts the timer from that view's HideTime. Remove destroys a view and tears the
 * timer down if that view was current. Window key events go to the current view; for views other
 * than the guide view, key-down pauses the timer and key-up restarts it. When the timer fires, a
 * guide view gives way to the default view and any other view exits the app.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX.Component;
using PanelKeyApp.Views;
using static PanelKeyApp.AppMain;
using Com.Quavilor.TV.PanelKeyApp;


namespace PanelKeyApp
{
    /// <summary>
    /// Manage views
    /// </summary>
    class ViewManager
    {
        /// <summary>
        /// Built on the first Instance read, which also hooks the window key event and initializes
        /// KeyProcess; the getter takes no lock.
        /// </summary>
        private static ViewManager instance = null;

        /// <summary>
        /// Views stay cached while hidden, so switching back to a name reuses the same view object
        /// instead of creating it again.
        /// </summary>
        private readonly Dictionary<string, BaseView> viewList = new Dictionary<string, BaseView>();

        /// <summary>
        /// Name of the shown view, or null when none is shown; Current, key routing and the hide
        /// timer all resolve it through GetView.
        /// </summary>
        private string currentName = null;

        private readonly ViewHideTimer hideTimer = new ViewHideTimer();

        private ViewManager()
        {
            RootView = new RootLayout(Window.Instance.GetDefaultLayer())
            {
                Name = "rootLayout",
                BackgroundColor = Color.Transparent
            };
            ((FluxLayoutParam)RootView.LayoutParam).Align = Aligns.BOTTOM_LEFT;
            Window.Instance.BackgroundColor = Color.Transparent;
            Window.Instance.KeyEvent += OnGlobalKeyEvent;
            KeyProcess.Instance.Initialize();
        }

        /// <summary>
        /// The finalizer unhooks the key handler and destroys every cached view.
        /// </summary>
        ~ViewManager()
        {
            Window.Instance.KeyEvent -= OnGlobalKeyEvent;
            RemoveAll();
        }

        public RootLayout RootView { get; private set; }

        public static ViewManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ViewManager();
                }
                return instance;
            }
        }

        public BaseView Current => GetView(currentName);

        internal ViewHideTimer HideTimer => hideTimer;


        /// <summary>
        /// Unknown names are only logged and nothing is cached.
        /// </summary>
        private void AddNewViewToList(string vwName)
        {
            BaseView vw = null;
            switch (vwName)
            {
                case "default":
                    vw = new DefaultView();
                    break;
                case "start":
                    vw = new StartView();
                    break;
                case "oneway":
                    vw = new OneWayView();
                    break;
                case "control":
                    vw = new ControlView();
                    break;
                case "guide":
                    vw = new GuideView();
                    break;
                default:
                    Logger.Info("Invalid view Name");
                    break;
            }

            if (vw != null)
            {
                // Create runs before the view is cached, so if Create throws, nothing is stored
                // under that name.
                vw.Create();
                viewList.Add(vwName, vw);
            }
        }

        public void Add(string viewName)
        {
            Logger.Info("add view. name : " + viewName);

            // When the system is not displayable, the current view and the timer are left
            // untouched.
            if (!SystemConfig.IsDisplayable())
            {
                Logger.Warn("Failed to add a view. Undisplayble state");
                return;
            }

            // Adding the name that is already shown does nothing, so it does not restart the hide
            // timer.
            if (viewName != currentName)
            {
                Logger.Warn("change to new view");
                if (currentName != null)
                {
                    // The previous view is only hidden and stays in the cache.
                    GetView(currentName)?.Hide();
                }

                if (!viewList.ContainsKey(viewName))
                {
                    AddNewViewToList(viewName);
                }

                currentName = viewName;
                GetView(currentName)?.Show();
                // Restarts the hide timer with the new view's HideTime.
                OnCurrentChanged();
            }
        }

        /// <summary>
        /// Names that are not cached return at once. For the current view, currentName is cleared
        /// and the timer destroyed before Destroy runs on the view.
        /// </summary>
        public void Remove(string name)
        {
            Logger.Info("########## REMOVE VIEW " + name);
            BaseView vw = GetView(name);
            if (vw == null)
            {
                return;
            }

            viewList.Remove(name);
            if (name == currentName)
            {
                currentName = null;
                OnCurrentChanged();
            }
            vw.Destroy();
        }

        public void RemoveAll()
        {
            if (viewList.Count == 0)
            {
                return;
            }

            // The keys are copied first because Remove changes the dictionary, and changing it
            // while enumerating it would throw.
            List<string> keysList = new List<string>();
            foreach (KeyValuePair<string, BaseView> item in viewList)
            {
                keysList.Add(item.Key);
            }

            foreach (string viewName in keysList)
            {
                Remove(viewName);
            }

            viewList.Clear();
        }

        /// <summary>
        /// Returns the dictionary's live value collection, so later Add or Remove calls show
        /// through it.
        /// </summary>
        internal Dictionary<string, BaseView>.ValueCollection GetViews()
        {
            return viewList.Values;
        }

        public void ResetHideTimer()
        {
            hideTimer?.Reset();
        }


        internal BaseView GetView(string name)
        {
            if (name == null)
            {
                return null;
            }

            viewList.TryGetValue(name, out BaseView result);
            return result;
        }

        /// <summary>
        /// Rebuilds the timer with the new period and starts it. The view's HideTime is not
        /// changed, so the next Start goes back to that value.
        /// </summary>
        internal void ChangeHideTime(int ms)
        {
            hideTimer.ChangeTime((uint)ms);
        }

       private void OnCurrentChanged()
        {
            if (currentName != null)
            {
                Logger.Info("CurrentView has been changed to " + currentName);
                hideTimer.Start(GetView(currentName));
            }
            else
            {
                Logger.Info("CurrentView is null. DestroyTimer");
                hideTimer.DestroyTimer();
            }
        }

        /// <summary>
        /// Wraps at most one NUI Timer aimed at one target view. State is UnPrepared when no timer
        /// exists, Stop after a timeout or key-down, and Run while counting.
        /// </summary>
        internal class ViewHideTimer
        {
            public enum TimerState
            {
                UnPrepared = -1,
                Stop = 0,
                Run = 1,
            }

            private Timer timer = null;
            private BaseView target = null;

            public TimerState State { get; set; } = TimerState.UnPrepared;

            public void Start(BaseView view)
            {
                target = view ?? throw new ArgumentNullException("hide target is null");

                // CreateTimer only builds a timer when none exists, so the old one must be
                // disposed first or the new period would be ignored.
                DestroyTimer();
                CreateTimer((uint)target.HideTime);
                StartTimer();
            }

            public void Stop()
            {
                timer?.Stop();
                State = TimerState.Stop;
            }

            /// <summary>
            /// Stopping and then starting again restarts the countdown from the full interval. If
            /// no timer exists, nothing happens.
            /// </summary>
            public void Reset()
            {
                if (timer != null)
                {
                    Logger.Info("Reset timer");
                    timer.Stop();
                    timer.Start();
                    State = TimerState.Run;
                }
            }

            public void ChangeTime(uint ms)
            {
                Logger.Info($"HideTimer Changed. HideTime : {ms}ms");
                DestroyTimer();
                CreateTimer(ms);
                StartTimer();
            }

            public void StartTimer()
            {
                if (timer == null)
                {
                    Logger.Info("Could not start the timer. Timer is null");
                    return;
                }

                Logger.Info($"HideTimer Start. HideTime :  {target.HideTime}ms");
                timer.Start();
                State = TimerState.Run;
            }

            public void DestroyTimer()
            {
                if (timer != null)
                {
                    Logger.Info("Disabled the previous timer");
                    timer.Stop();
                    timer.Dispose();
                    timer = null;
                }

                State = TimerState.UnPrepared;
            }


            private void CreateTimer(uint ms)
            {
                // Leaves an existing timer and its period as they are.
                if (timer == null)
                {
                    timer = new Timer(ms);
                    timer.Tick += OnTimeOut;
                    State = TimerState.Run;
                }
            }

            /// <summary>
            /// Stops the timer and notifies the target. For a guide view, Add("default") hides the
            /// guide and shows the default view, which starts a new timer; otherwise the app exits.
            /// Returning false tells the NUI Timer not to tick again.
            /// </summary>
            private bool OnTimeOut(object source, Timer.TickEventArgs e)
            {
                Logger.Info("time's up. target : " + target.Name);
                Stop();
                target.OnTimeOut();
                if (target is GuideView)
                {
                    ViewManager.Instance.Add("default");
                }
                else
                {
                    App.Exit();
                }
                return false;
            }
        }

        /// <summary>
        /// Builds a matching down/up pair for keyName and switches to the default view first, so
        /// both events reach that view through the same path as real window keys, with a null
        /// sender.
        /// </summary>
        public void DefaultViewHandleKeys(string keyName)
        {
            Window.KeyEventArgs keyDownEvent = new Window.KeyEventArgs()
            {
                Key = new Key()
            };

            Window.KeyEventArgs keyUpEvent = new Window.KeyEventArgs()
            {
                Key = new Key()
            };

            keyDownEvent.Key.State = Key.StateType.Down;
            keyUpEvent.Key.State = Key.StateType.Up;
            keyDownEvent.Key.KeyPressedName = keyUpEvent.Key.KeyPressedName = keyName;

            Add("default");
            OnGlobalKeyEvent(null, keyDownEvent);
            OnGlobalKeyEvent(null, keyUpEvent);
        }

        /// <summary>
        /// Key-down stops the timer so the view stays up while a key is held, and key-up restarts
        /// the full countdown. Guide views keep counting through key presses. With no current view,
        /// the event is dropped but the timer is still stopped or reset.
        /// </summary>
        private void OnGlobalKeyEvent(object sender, Window.KeyEventArgs e)
        {
            BaseView vw = GetView(currentName);

            if (e.Key.State == Key.StateType.Down)
            {
                if (!(vw is GuideView))
                {
                    hideTimer?.Stop();
                }

                vw?.OnKeyPressed(e.Key.KeyPressedName);
            }
            else if (e.Key.State == Key.StateType.Up)
            {
                if (!(vw is GuideView))
                {
                    hideTimer?.Reset();
                }

                vw?.OnKeyReleased(e.Key.KeyPressedName);
            }
        }
    }
}
