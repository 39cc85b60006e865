/*
 * Defines the shared lifecycle for every notification screen: Create, Destroy, Pause, Update,
 * focus and dimming each check State and then call abstract or virtual hooks that subclasses
 * supply. A view built with event subscription listens to the view manager's added, updated and
 * deleted notification events from Create until Destroy. All views share one static ViewManager
 * reference, which each constructor assigns. A HideTime change reaches that manager's hide timer
 * only while the view is created and current.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI.BaseComponents;
using Tizen.NUI;
using Com.Quavilor.TV.NotificationApp.Views;

namespace Com.Quavilor.TV.NotificationApp
{
    public abstract class NotificationView
    {
        public string Name { get; }

        /// <summary>
        /// This value is only valid when a view is on the top.
        /// </summary>
        public int HideTime
        {
            get => hideTime;
            set
            {
                hideTime = value;
                // In the constructor State is still Destroyed, so this check fails before viewMgr
                // is read, even for the first view, when the static field has not been assigned
                // yet.
                if (State == InstanceState.Created && viewMgr.Current == this)
                {
                    viewMgr.ChangeHideTime(value);
                }
            }
        }

        int hideTime = 0;
        protected bool isDimmed = false;

        public InstanceState State { get; private set; } = InstanceState.Destroyed;
        private readonly bool subscribeNotiEvent;

        public View LastFocused;
        internal readonly bool isPopup = false;

        private static ViewManager viewMgr;
        public long creationTime; // for sorting
        public NotificationView(string name, int hideTime, bool subscribeNotiEvent = true)
        {
            Name = name;
            HideTime = hideTime;
            this.subscribeNotiEvent = subscribeNotiEvent;
            // Views built without event subscription are treated as popups; ViewManager passes
            // this flag to the app window sizing when the view becomes current.
            isPopup = !subscribeNotiEvent;
            viewMgr = ViewManager.Instance;
        }
        public void Create()
        {
            // A second Create on a live view is ignored, so handlers are never subscribed twice
            // and creationTime keeps its first value, in DateTime ticks.
            if (State == InstanceState.Created) return;
            creationTime = DateTime.Now.Ticks;
            State = InstanceState.Created;
            NotiLogger.Info("Create " + Name);
            OnCreate();
            if (subscribeNotiEvent)
            {
                viewMgr.NotificationAdded += OnNotificationAdded;
                viewMgr.NotificationUpdated += OnNotificationUpdated;
                viewMgr.NotificationDeleted += OnNotificationDeleted;
            }
        }
        public void Destroy(object hint = null)
        {
            if (State == InstanceState.Destroyed) return;
            NotiLogger.Info("Destroy " + Name);
            if (subscribeNotiEvent)
            {
                viewMgr.NotificationAdded -= OnNotificationAdded;
                viewMgr.NotificationUpdated -= OnNotificationUpdated;
                viewMgr.NotificationDeleted -= OnNotificationDeleted;
            }
            // RemoveDim only acts on a created view, so it has to run before State turns
            // Destroyed, or the OnDimRemoved hook would be skipped.
            RemoveDim();
            State = InstanceState.Destroyed;
            OnDestroy(hint);
            // When ViewManager.Remove started the teardown it has already dropped the name, so
            // this branch is skipped. A direct Destroy call goes through Remove, whose own Destroy
            // call then returns at the State check.
            if (viewMgr.GetView(Name) != null)
            {
                viewMgr.Remove(this);
            }
        }
        public void Pause()
        {
            if (State == InstanceState.Created) OnPause();
        }
        public void Update()
        {
            if (State != InstanceState.Created) return;
            NotiLogger.Info("Update " + Name);
            OnUpdate();
        }
        public void SetFocus()
        {
            if (State != InstanceState.Created) return;

            NotiLogger.Info("SetFocus to " + Name);
            OnFocusGained();
            // Focus returns to the remembered control only if it is still visible and focusable;
            // ViewManager.Add stores that control when another view covers this one.
            if (LastFocused != null && LastFocused.Visibility && LastFocused.Focusable)
            {
                NotiLogger.Info("Focus to Last Focused object " + LastFocused.Name);
                FocusManager.Instance.SetCurrentFocusView(LastFocused);
            }
        }
        public void ApplyDim()
        {
            if (State != InstanceState.Created) return;
            // These guards make dimming idempotent: repeated ApplyDim or RemoveDim calls fire the
            // hook once per actual change.
            if (isDimmed) return;
            isDimmed = true;
            OnDimmed();
        }
        public void RemoveDim()
        {
            if (State != InstanceState.Created) return;
            if (!isDimmed) return;
            isDimmed = false;
            OnDimRemoved();
        }

        public abstract View GetUIView();
        public abstract void OnNotificationAdded(Models.NotificationInfo info);
        public abstract void OnNotificationUpdated(Models.NotificationInfo info);
        public abstract void OnNotificationDeleted(int uniqueID);
        public abstract void OnTimeOut();

        protected abstract void OnCreate();
        protected abstract void OnDestroy(object hint = null);
        protected abstract void OnUpdate();
        protected abstract void OnFocusGained();

        public virtual void OnExitKeyReceived(string key) { }
        protected virtual void OnPause() { }
        protected virtual void OnDimmed() { }
        protected virtual void OnDimRemoved() { }
    }
}
