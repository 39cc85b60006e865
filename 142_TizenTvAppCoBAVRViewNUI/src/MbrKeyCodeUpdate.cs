/*
 * Tracks whether an online codeset update of the current device is running, through one lazily
 * created shared instance that listens to MbrManager state changes. OnCreate must register it so
 * that an OnlineUpdated event clears the flag, and OnDestory removes it.
 */
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    class MbrKeyCodeUpdate : IMbrStateChangedListener
    {
        static MbrKeyCodeUpdate instance;
        public bool IsUpdatingDevice { get; set; } = false;

        public void OnMbrStateChanged(MbrStateChangedEventArgs eventArgs)
        {
            CommLogger.Error(string.Format("EventType: {0}", eventArgs.EventType));
            // Only OnlineUpdated clears the flag. Other events are logged and ignored, so a set
            // flag stays set until that event arrives.
            if (MbrStateEvent.OnlineUpdated == eventArgs.EventType)
            {
                IsUpdatingDevice = false;
            }
        }

        public void OnCreate()
        {
            Singleton<MbrManager>.GetInstance().RegisterEventHandler(this);
        }

        public void OnDestory()
        {
            Singleton<MbrManager>.GetInstance().UnregisterEventHandler(this);
        }

        public static MbrKeyCodeUpdate Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MbrKeyCodeUpdate();
                }
                return instance;
            }
        }
    }
}
