/*
 * Keeps the set of live notification views, keyed by name, and decides which one is current.
 * Setting the current view starts its hide timer, clears its dim, focuses it and resizes the app
 * window. New or updated notifications arrive through OnNotificationAdded and
 * OnNotificationUpdate: if any view has subscribed they are forwarded, otherwise a banner is built
 * and added. Global key releases route Exit and Back to the current view and restart the hide
 * countdown. The nested ViewHideTimer owns one timer and calls the target view's OnTimeOut when it
 * fires.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.System;
using Notitizen = Tizen.Applications.Notifications;
using ActiveNotification = Tizen.Applications.Notifications.Notification;
using static Com.Quavilor.TV.NotificationApp.NotificationDataProvider;
using Com.Quavilor.TV.NotificationApp.Voice;
using Tizen.NUI;
using Com.Quavilor.TV.NotificationApp.Models;
using Com.Quavilor.TV.NotificationApp.Views;
using Tizen.NUI.BaseComponents;
using Tizen.Applications.Notifications;
using Tizen.TV.FLUX;

namespace Com.Quavilor.TV.NotificationApp
{
    internal class ViewManager
    {
        private static ViewManager instance;
        private NotificationView current;
        private readonly Dictionary<string, NotificationView> viewList = new Dictionary<string, NotificationView>();
        private readonly ViewHideTimer hideTimer = new ViewHideTimer();

        private ViewManager()
        {
            // The handler is attached once, when the singleton is first built through Instance;
            // the finalizer detaches it together with the grabbed keys.
            Window.Instance.KeyEvent += OnGlobalKeyEvent; //Global Key Press 
        }
        ~ViewManager()
        {
            UnregisterUsedKeys();
            Window.Instance.KeyEvent -= OnGlobalKeyEvent;
        }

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
        public NotificationView Current
        {
            get
            {
                if (current == null)
                {
                    NotiLogger.Info("Current View is NULL !!!!!!!");
                }
                return current;
            }
            // Every assignment, null included, runs OnCurrentChanged, so the hide timer and focus
            // follow the current view.
            private set
            {
                current = value;
                OnCurrentChanged();
            }
        }

        public NotificationBanner Banner { get => GetView("Banner") as NotificationBanner; }
        public NotificationCenter NotiCenter { get => GetView("NotiCenterHome") as NotificationCenter; }
        public NotificationSettingPopup SettingPopup { get => GetView("NotiCenterSetting") as NotificationSettingPopup; }
        public InfomationPopup DialogPopup { get => GetView("Information") as InfomationPopup; }
        public int ViewCount { get => viewList.Count; }
        internal ViewHideTimer HideTimer { get => hideTimer; }

        public event Action<NotificationInfo> NotificationAdded;
        public event Action<NotificationInfo> NotificationUpdated;
        public event Action<int> NotificationDeleted;

        public void Add(NotificationView view)
        {
            NotiLogger.Info("add view. name : " + view.Name);

            bool removeCurrentViews = false;
            // When the system reports the app as not displayable, the view is dropped without
            // being created.
            if(!SystemConfig.IsApplicationDisplayable())
            {
                NotiLogger.Warn("Failed to add a view. Undisplayble state");
                if(view is NotificationBanner)
                {
                    // refresh notification data list to show the accumulated noti list again.
                    LoadNotificationList();
                }
                return;
            }
            switch(view)
            {
                case NotificationBanner banner:
                    // A banner that CanShow rejects is not added either, and the list is reloaded
                    // as in the undisplayable case.
                    if(!banner.CanShow())
                    {
                        NotiLogger.Error("Could not add NotificationBanner");
                        NotificationDataProvider.LoadNotificationList();
                        return;
                    }
                    // Banners and the notification center replace everything on screen; other
                    // views stack over the current one.
                    removeCurrentViews = true;
                    break;
                case NotificationCenter center:
                    removeCurrentViews = true;
                    break;
            }

            if (removeCurrentViews)
                RemoveAll();
            // Dictionary.Add throws ArgumentException if a view with the same name is still
            // registered, so a same-named view must be removed first.
            viewList.Add(view.Name, view);
            // Before switching, the focused control of the outgoing view is stored so its SetFocus
            // can restore it later; banners are excluded. After RemoveAll, current is already
            // null, so nothing is saved.
            if(current != null && !(current is NotificationBanner))
            {
                View toFocused = FocusManager.Instance.GetCurrentFocusView();
                if(toFocused != null)
                {
                    Current.LastFocused = toFocused;
                    NotiLogger.Info("########################### " +  Current.Name + "'s lastFocused =  " + toFocused.Name);
                }                   
            }
            // Current is set before Create, so the RemoveDim and SetFocus run by OnCurrentChanged
            // meet a view whose State is still Destroyed and return early; the hide timer does
            // start here, using the view's HideTime.
            Current = view;
            view.Create();
            
            // Focus is therefore given explicitly after Create, except for the banner, which is
            // left without focus.
            if (view.Name != "Banner")
                view.SetFocus();
        }
        internal void CloseAllPopup()
        {
            // if something popup, close it.
            Instance.DialogPopup?.Destroy();
            Instance.SettingPopup?.Destroy();
        }
        public void Remove(string name)
        {
            NotiLogger.Info("########## REMOVE VIEW " + name);
            NotificationView view = GetView(name);
            if (view == null){ return; }
            // The entry is removed before Destroy runs, so the view's own Destroy finds it gone
            // and does not call back into Remove.
            viewList.Remove(name);
            view.Destroy();
            if (viewList.Count != 0)
            {
                // The view returned by GetLast becomes current, which restarts the hide timer and
                // refocuses it; with no views left the timer is destroyed.
                Current = viewList.GetLast().Value;
            }
            else
            {
                Current = null;
            }
            // Removing a handler that is not attached has no effect in C#, so this also works for
            // views that never subscribed or already unsubscribed in Destroy.
            NotificationAdded -= view.OnNotificationAdded;
            NotificationUpdated -= view.OnNotificationUpdated;
            NotificationDeleted -= view.OnNotificationDeleted;

            NotiLogger.Info("force stop tts");
            TtsHelper.Instance.PlayVoiceGuide("");
        }
        public void Remove(NotificationView view)
        {
            Remove(view.Name);
        }
        public void RemoveAll()
        {
            if (viewList.Count == 0) return;


            // Keys are copied first because Remove changes viewList, and changing a Dictionary
            // while enumerating it throws InvalidOperationException.
            var removeList = new List<string>();
            foreach (var item in viewList)
                removeList.Add(item.Key);

            foreach (var name in removeList)
                Remove(name);

            viewList.Clear();
        }
        public void UpdateAll()
        {
            foreach (var view in viewList)
            {
                view.Value.Update();
            }
        }
        internal Dictionary<string, NotificationView>.ValueCollection GetViews()
        {
            return viewList.Values;
        }
        public void ResetHideTimer()
        {
            hideTimer?.Reset();
        }
        public void OnNotificationAdded(NotificationInfo info)
        {
            NotiLogger.Info("OnNotificationAdded");
            RaiseCallbackIfDisplayble(info, NotificationAdded);
        }
        public void OnNotificationDeleted(int uniqueId)
        {
            NotiLogger.Info("OnNotificationDeleted " + uniqueId);

            // Deletions are dropped when there is no current view; the Current getter logs that
            // case.
            if (Current == null) { return;  }
            NotificationDeleted?.Invoke(uniqueId);
        }
        public void OnNotificationUpdate(NotificationInfo info)
        {
            NotiLogger.Info("OnNotificationUpdate");
            RaiseCallbackIfDisplayble(info, NotificationUpdated);
        }
        private void RaiseCallbackIfDisplayble(NotificationInfo info, Action<NotificationInfo> callback)
        {
            // A null delegate means no created view has subscribed to this event. A new banner is
            // then built, FlipNotificationBanner when SystemConfig.IsFlip and TvNotificationBanner
            // otherwise, and added, and Add clears every existing view. With a subscriber, the
            // info goes straight to the views' handlers instead.
            if (callback == null)
            {
                NotificationBanner banner;
                if (SystemConfig.IsFlip)
                {
                    banner = new FlipNotificationBanner(info);
                }
                else
                {
                    banner = new TvNotificationBanner(info);
                }
                ViewManager.Instance.Add(banner);

            }
            else
            {
                callback.Invoke(info);
            }
        }
        public void RegisterUsedKeys()
        {
            NotiLogger.Info("Register Keys");
            // Each key is grabbed with ExclusiveTopPosition so this window receives it;
            // UnregisterUsedKeys releases the same seven keys in the same mode.
            TVWindow.GrabKey(Window.Instance, Resource.ExitKey, TVKeyGrabModes.ExclusiveTopPosition);
            TVWindow.GrabKey(Window.Instance, Resource.BackKey, TVKeyGrabModes.ExclusiveTopPosition);
            TVWindow.GrabKey(Window.Instance, Resource.UpKey, TVKeyGrabModes.ExclusiveTopPosition);
            TVWindow.GrabKey(Window.Instance, Resource.DownKey, TVKeyGrabModes.ExclusiveTopPosition);
            TVWindow.GrabKey(Window.Instance, Resource.LeftKey, TVKeyGrabModes.ExclusiveTopPosition);
            TVWindow.GrabKey(Window.Instance, Resource.RightKey, TVKeyGrabModes.ExclusiveTopPosition);
            TVWindow.GrabKey(Window.Instance, Resource.OKKey, TVKeyGrabModes.ExclusiveTopPosition);
        }

        private void UnregisterUsedKeys()
        {
            NotiLogger.Info("Unregister Keys");
            TVWindow.UnGrabKey(Window.Instance, Resource.ExitKey, TVKeyGrabModes.ExclusiveTopPosition);
            TVWindow.UnGrabKey(Window.Instance, Resource.BackKey, TVKeyGrabModes.ExclusiveTopPosition);
            TVWindow.UnGrabKey(Window.Instance, Resource.UpKey, TVKeyGrabModes.ExclusiveTopPosition);
            TVWindow.UnGrabKey(Window.Instance, Resource.DownKey, TVKeyGrabModes.ExclusiveTopPosition);
            TVWindow.UnGrabKey(Window.Instance, Resource.LeftKey, TVKeyGrabModes.ExclusiveTopPosition);
            TVWindow.UnGrabKey(Window.Instance, Resource.RightKey, TVKeyGrabModes.ExclusiveTopPosition);
            TVWindow.UnGrabKey(Window.Instance, Resource.OKKey, TVKeyGrabModes.ExclusiveTopPosition);
        }

        internal NotificationView GetView(string name)
        {
            // Returns null for an unknown name, which the typed properties such as Banner and
            // NotiCenter pass on as null after their as-cast.
            viewList.TryGetValue(name, out NotificationView outval);
            return outval;
        }
        internal void ChangeHideTime(int ms)
        {
            hideTimer.ChangeTime((uint)ms);
        }

        private void OnGlobalKeyEvent(object sender, Window.KeyEventArgs e)
        {
            // Only key releases count, so a press-and-release pair acts once.
            if(e.Key.State == Key.StateType.Up)
            {
                NotiLogger.Info(e.Key.KeyPressedName);
                if ("XF86Exit".Equals(e.Key.KeyPressedName) || "XF86Back".Equals(e.Key.KeyPressedName))
                {
                    Instance.Current?.OnExitKeyReceived(e.Key.KeyPressedName);
                }
                // Any released key restarts the countdown from its full interval, so the view
                // stays up while the user keeps pressing keys.
                hideTimer?.Reset();
            }
        }

        private void OnCurrentChanged()
        {
            // hideTimer.Start runs first, so the countdown uses the new view's HideTime; RemoveDim
            // and SetFocus take effect only if the view is already created.
            if(current != null)
            {
                NotiLogger.Info("CurrentView has been changed to " + current.Name);
                hideTimer.Start(current);
                current.RemoveDim();
                current.SetFocus();
                NotificationApp.Instance.SetWindowSize(current.isPopup);
            }
            else
            {
                NotiLogger.Info("CurrentView is null. DestroyTimer");
                hideTimer.DestroyTimer();
            }
        }
        internal class ViewHideTimer
        {
            public enum TimerState //silent mode과 interactive mode의 동작 타이밍이 다릅니다. 따라서 동작 타이밍 체크를 위해 state 추가함.
            {
                UnPrepared = -1,
                Stop = 0,
                Run = 1
            }

            /// <summary>
            /// Becomes Run as soon as a timer is created, Stop after a tick or a Stop call, and
            /// UnPrepared after DestroyTimer.
            /// </summary>
            public TimerState State { get; set; } = TimerState.UnPrepared;
            public ViewHideTimer()
            {
            }

            private Timer timer = null;
            private NotificationView target = null;

            public void Start(NotificationView view)
            {
                // Throws ArgumentNullException for a null view. The old timer is disposed before a
                // new one is made, because CreateTimer does nothing while a timer exists.
                target = view ?? throw new ArgumentNullException("hide target is null");

                DestroyTimer();
                CreateTimer((uint)target.HideTime);
                StartTimer(); // start again
            }
            public void Stop()
            {
                timer?.Stop();
                State = TimerState.Stop;
            }
            public void Reset()
            {
                // Has no effect when no timer exists, for example after DestroyTimer.
                if (timer != null)
                {
                    NotiLogger.Info("Reset timer");
                    timer.Stop();
                    timer.Start();
                    State = TimerState.Run;
                }
            }
            public void ChangeTime(uint ms)
            {
                NotiLogger.Info(string.Format("HideTimer Changed. HideTime : {0}ms", ms));
                DestroyTimer();
                CreateTimer(ms);
                StartTimer();
            }
            public void StartTimer()
            {
                // While the app is hidden the timer is created but not started; a later Reset does
                // start it, since Reset only checks that a timer exists.
                if (AppMain.isHidden)
                {
                    NotiLogger.Info("Could not start the timer. App is in background"); // when silent mode
                    return;
                }
                if (timer == null)
                {
                    NotiLogger.Info("Could not start the timer. Timer is null");// when interactive mode
                    return;
                }
                NotiLogger.Info(string.Format("HideTimer Start. HideTime :  {0}ms", target.HideTime));
                timer.Start();
                State = TimerState.Run;
            }
            public void DestroyTimer()
            {
                if (timer != null)
                {
                    NotiLogger.Info("Disabled the previous timer");
                    timer.Stop();
                    timer.Dispose();
                    timer = null;
                }
                
                State = TimerState.UnPrepared;
            }
            private void CreateTimer(uint ms)
            {
                // Creates a timer only when none exists; Start and ChangeTime run DestroyTimer
                // first. Example: HideTime 5000 gives a Timer with a 5000 ms interval.
                if (timer == null)
                {
                    timer = new Timer(ms);
                    timer.Tick += OnTimeOut;
                    State = TimerState.Run;
                }
            }
            private bool OnTimeOut(object source, Timer.TickEventArgs e)
            {
                NotiLogger.Info("time's up. target : " + target.Name);
                // Stop runs before OnTimeOut, so State reads Stop while the view reacts, for
                // example by removing itself.
                Stop();
                target.OnTimeOut();
                // Returning false from the Tick handler stops the NUI timer, so each start yields
                // a single timeout.
                return false; // To destroy timer
            }

        }
    }
}
