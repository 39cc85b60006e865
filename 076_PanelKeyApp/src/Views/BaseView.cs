/*
 * Runs a view's lifecycle: Create, Show, Hide and Destroy each call the matching abstract hook and
 * then record the new State, which starts as Destroyed. Subclasses supply the hooks plus the key
 * and timeout handlers. HideTime is stored locally and is also passed to ViewManager when the view
 * is the current one.
 */
using Tizen.Applications;
using Tizen.TV.Service.SourceList;

namespace PanelKeyApp.Views
{
    public abstract class BaseView
    {
        // Properties
        public string Name { get; }

        public enum InstanceState
        {
            Created,
            Shown,
            Hide,
            Destroyed
        } // state(enum) of main view

        private int hideTime = 0;
        public int HideTime
        {
            set
            {
                hideTime = value;
                // ViewManager is only told of the change while State is exactly Created. During
                // the constructor, State is still Destroyed, so the call short-circuits and
                // ViewManager is not touched.
                if(State == InstanceState.Created && ViewManager.Instance.Current == this)
                {
                    ViewManager.Instance.ChangeHideTime(value);
                }
            }
            get => hideTime;
        }

        public InstanceState State { get; private set; } = InstanceState.Destroyed;


        // Abstract Functions
        protected abstract void OnCreate();
        protected abstract void OnDestroy();
        protected abstract void OnShow();
        protected abstract void OnHide();
        public abstract void OnKeyPressed(string KeyName);
        public abstract void OnKeyReleased(string KeyName);
        public abstract void OnTimeOut();


        // Constructor
        public BaseView(string name, int hideTime)
        {
            Name = name;
            HideTime = hideTime;
        }



        // Functions
        public void Create()
        {
            // The guard compares only against Created. A view that is in the Shown or Hide state
            // runs OnCreate again.
            if (State != InstanceState.Created)
            {
                OnCreate();
                State = InstanceState.Created;
            }
        }

        public void Destroy()
        {
            if (State != InstanceState.Destroyed)
            {
                OnDestroy();
                State = InstanceState.Destroyed;
            }
        }

        /// <summary>
        /// Show and Hide have no guard, so repeated calls rerun the hook each time.
        /// </summary>
        public void Show()
        {
            OnShow();
            State = InstanceState.Shown;
        }

        public void Hide()
        {
            OnHide();
            State = InstanceState.Hide;
        }
    }
}
