/*
 * Keeps a recommended PIG layer component's child list current by reacting to service-list
 * changes, system time signals, preview content updates and parental-lock settings. The
 * constructor subscribes to service-list changes, Run adds the preview, config and lock listeners
 * and creates the lock timer, and Dispose removes what was added. GetItems returns the component
 * IDs from the recommended data once the system state is not idle, and the first such call
 * subscribes to system time updates. Lock-related config changes restart a timer, and the lock
 * keys watched depend on the current country code, so they are re-registered whenever that code
 * changes.
 */
using System;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Component = Tizen.TV.Service.CoBA.Core.Component;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Broadcast.TVService.Types;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    /// <summary>
    /// Listens to several sources at once; every registration passes this instance, so each
    /// matching unregister call must pass it too.
    /// </summary>
    public class CompCacheRecommendedPIGLayer : ComponentCache, IServiceListChangedListener, ITvsSignalListener, IContentStatusListener, IConfigBoolListener, IConfigIntListener, IConfigStrListener
    {
        private CompPIGLayer pigComponent = null;
        private string sectionID = "";
        private RecommendedData recData = null;
        /// <summary>
        /// True while the time-update subscription is the no-delayed kind made by CheckIdle; it
        /// decides which unsubscribe call UnRegisterEvent makes.
        /// </summary>
        private bool noDelayed = false;
        /// <summary>
        /// Set on the first non-idle CheckIdle so the no-delayed subscription is made only once per
        /// instance.
        /// </summary>
        private bool timeupdateRegistered = false;
        /// <summary>
        /// Parent instance ID, set only when the parent's class is d/dhcategory; Dispose relies on
        /// it being empty otherwise to skip removing listeners that were never added.
        /// </summary>
        private string parentPreviewID = "";
        private string ipControlType = "";
        /// <summary>
        /// Set when the service list type switches between two values that are both not "0";
        /// OnUpdate reads it once and clears it.
        /// </summary>
        private bool ipControlChanged = false;
        /// <summary>
        /// Selects which parental-lock keys are registered; it must still hold the code used at
        /// registration when unregistering so the matching set is removed.
        /// </summary>
        private string countryCode = "";
        /// <summary>
        /// Null before Run and after UnregisterEventForLock, so UpdateChildLock does nothing in
        /// those periods.
        /// </summary>
        private LockUpdateTiemr lockUpdateTimer = null;

        public CompCacheRecommendedPIGLayer(Component component, string sectionID, RecommendedData recData) : base(component)
        {
            this.sectionID = sectionID;
            this.recData = recData;
            // The as cast yields null for any other component type, and later members use
            // pigComponent without a check, so a CompPIGLayer is expected here.
            pigComponent = component as CompPIGLayer;
            // Only the service-list subscription is made at construction; the other listeners wait
            // for Run.
            RegisterEvent();
        }

        ~CompCacheRecommendedPIGLayer()
        {
        }

        public void Run()
        {
            // Preview and service-list-type listening apply only under a parent of class
            // d/dhcategory.
            if (pigComponent.Parent.ClassID == "d/dhcategory")
            {
                FSLogger.DebugC("Register preview db changed evnet. Parent %s1", pigComponent.Parent.ID);
                parentPreviewID = pigComponent.Parent.InstanceID;
                PreviewManager.GetInstance().RegisterContentStatusListener(this, parentPreviewID);
                FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.ServiceListType, this);
                // Reads the current type so OnChange can compare later values against it.
                FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.ServiceListType, out string iptype);
                ipControlType = iptype;
            }
            RegisterEventForLock();
            // Until the timer exists, lock-related changes reaching UpdateChildLock have no
            // effect.
            lockUpdateTimer = new LockUpdateTiemr(OnUpdateChildLock);
        }

        public void Dispose()
        {
            FSLogger.DebugC("sectionID: %s1, parentPreviewID: %s2", sectionID, parentPreviewID);
            // Mirrors Run, which registers these two listeners only when it also sets
            // parentPreviewID.
            if (!string.IsNullOrEmpty(parentPreviewID))
            {
                FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.ServiceListType, this);
                PreviewManager.GetInstance().UnregisterContentStatusListener(this, parentPreviewID);
            }
            UnregisterEventForLock();
            lockUpdateTimer?.Destroy();
            lockUpdateTimer = null;
            UnRegisterEvent();
            recData = null;
        }

        public override bool GetItems(out string[] items)
        {
            // While idle, CheckIdle has already asked the component to reload its child list, so
            // no items are returned now.
            if (!CheckIdle())
            {
                FSLogger.DebugC("[Skip] Idle 0");
                items = null;
                return true;
            }

            if (null == recData)
            {
                FSLogger.DebugC("recData is null");
                items = null;
                return true;
            }

            // Reached only when not idle and recommended data is present.
            items = recData.GetComponentIDList();
            return true;
        }

        public void OnUpdateChildLock()
        {
            // Posts the component's lock-tile update to the GUI thread with an event object
            // wrapping null.
            FSEventManager.Send(pigComponent.OnUpdateTileForLock, new FSEventManager.Object(null), FSLayerID.GUIThread);
        }

        public void OnUpdate(string id)
        {
            // Notifications for other preview IDs are ignored.
            if (id == parentPreviewID)
            {
                FSLogger.DebugC("%s1 is updated", id);
                // Passes the new service list type only when flagged: after a change from "1" to
                // "2" it passes "2" once; after "0" to "1" it passes null.
                pigComponent.UpdateChildListAndReloadChild(FSLayerID.GUIThread, ipControlChanged ? ipControlType : null);
                ipControlChanged = false;
            }
        }

        public void OnServiceListChanged(ServiceListChangedEventArgs eventArgs)
        {
            FSLogger.InfoC("[%s1] ServiceCount: %d1", eventArgs.TotalServiceData, this.m_component.ID);
            // Any service-list change reloads the child list with the default priority.
            pigComponent.UpdateChildListAndReloadChild(default(FSEventManager.Priority));
        }

        public void OnTvsSignalReceived(SignalType signal)
        {
            switch (signal)
            {
                case SignalType.SignalSystemTimeUpdated:
                    {
                        FSLogger.InfoC("[%s1] SignalSystemTimeUpdated:: noDelayed %s2", pigComponent.ID, noDelayed?"T":"F");
                        pigComponent.UpdateChildListAndReloadChild(FSLayerID.GUIThread);
                        // The first time signal arrives through the no-delayed subscription; it is
                        // then swapped for a regular subscription and noDelayed cleared, so
                        // UnRegisterEvent later uses the matching unsubscribe.
                        if (noDelayed)
                        {
                            noDelayed = false;
                            Singleton<TVSSignalSubscriber>.GetInstance().UnsubscribeForNoDelayedNotification(SignalType.SignalSystemTimeUpdated, this);
                            Singleton<TVSSignalSubscriber>.GetInstance().Subscribe(SignalType.SignalSystemTimeUpdated, this);
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        public void OnChange(FSConfigAdapter.BoolKey key, bool changedValue)
        {
            FSLogger.DebugC("%s1: %s2", FSLogger.GetEnumName(key), changedValue ? "T" : "F");
            // Any watched bool key, whatever its value, restarts the lock timer.
            UpdateChildLock();
        }

        public void OnChange(FSConfigAdapter.IntKey key, int changedValue)
        {
            FSLogger.DebugC("%s1: %d1", FSLogger.GetEnumName(key), changedValue);
            // Any watched int key restarts the lock timer the same way.
            UpdateChildLock();
        }
        public void OnChange(FSConfigAdapter.StrKey key, string changedValue)
        {
            switch (key)
            {
                case FSConfigAdapter.StrKey.CurrentCountryCode:
                    {
                        // Only a real change re-registers; the old key set is removed while
                        // countryCode still holds the old code, then the new set is added.
                        if (changedValue != countryCode)
                        {
                            FSLogger.DebugC("%s1 -> %s2", countryCode, changedValue);
                            UnregisterLockEvent();
                            countryCode = changedValue;
                            RegisterLockEvent();
                            UpdateChildLock();
                        }
                    }
                    break;
                case FSConfigAdapter.StrKey.ServiceListType:
                    {
                        if (changedValue != ipControlType)
                        {
                            FSLogger.DebugC("%s1 -> %s2", ipControlType, changedValue);
                            // Example: old "1", new "2" gives true; old "0", new "2" or old "2",
                            // new "0" gives false. The new value is stored in every case.
                            ipControlChanged = changedValue != "0" && ipControlType != "0" && changedValue != ipControlType;
                            ipControlType = changedValue;
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        private void RegisterEvent()
        {
            Singleton<TVServiceManager>.GetInstance().RegisterServiceListChangedHandler(this);
        }

        private void UnRegisterEvent()
        {
            Singleton<TVServiceManager>.GetInstance().UnregisterServiceListChangedHandler(this);

            // Chooses the unsubscribe that matches the kind of time-update subscription currently
            // held.
            if (noDelayed)
            {
                Singleton<TVSSignalSubscriber>.GetInstance().UnsubscribeForNoDelayedNotification(SignalType.SignalSystemTimeUpdated, this);
            }
            else
            {
                Singleton<TVSSignalSubscriber>.GetInstance().Unsubscribe(SignalType.SignalSystemTimeUpdated, this);
            }
        }

        private bool CheckIdle()
        {
            // System state 0 counts as idle: a reload is requested and false tells GetItems to
            // return no items.
            if (Singleton<Vdb>.GetInstance().Data(Vdb.IntegerKey.SystemState) == 0)
            {
                FSLogger.DebugC("[%s1] Idle 0. Delayed ReloadChild", pigComponent.ID);
                pigComponent.UpdateChildListAndReloadChild(default(FSEventManager.Priority));
                return false;
            }
            // The no-delayed subscription is made on the first non-idle check; OnTvsSignalReceived
            // later replaces it with a regular one.
            if (!timeupdateRegistered)
            {
                timeupdateRegistered = true;
                noDelayed = true;
                Singleton<TVSSignalSubscriber>.GetInstance().SubscribeForNoDelayedNotification(SignalType.SignalSystemTimeUpdated, this);
            }
            return true;
        }

        private void UpdateChildLock()
        {
            try
            {
                // Stop then start restarts the timer on each lock-related change; any exception is
                // logged and not rethrown.
                lockUpdateTimer?.StopTimer();
                lockUpdateTimer?.StartTimer();
            }
            catch (Exception e)
            {
                FSLogger.InfoC("Fail to start lockUpdateTimer %s1", e.Message);
            }
        }

        private void RegisterEventForLock()
        {
            FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.CurrentCountryCode, this);
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.CurrentCountryCode, out string cc);
            // The code is stored before RegisterLockEvent, which picks the key set from it.
            countryCode = cc;
            // This Korean cable key is watched whatever the country code is.
            FSConfigAdapter.GetInstance().RegisterConfigBoolChanged(FSConfigAdapter.BoolKey.ParentalControlEnabledKoreaCable, this);
            RegisterLockEvent();
        }

        private void UnregisterEventForLock()
        {
            lockUpdateTimer?.StopTimer();
            lockUpdateTimer = null;
            FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.CurrentCountryCode, this);
            FSConfigAdapter.GetInstance().UnregisterConfigBoolChanged(FSConfigAdapter.BoolKey.ParentalControlEnabledKoreaCable, this);
            UnregisterLockEvent();
        }

        private void RegisterLockEvent()
        {
            // Any code other than KR and US, including the listed European and IN codes, takes the
            // DVB branch.
            switch (countryCode)
            {
                case "KR":
                    RegisterLockEventForKR();
                    break;
                case "US":
                    RegisterLockEventForUS();
                    break;
                case "GB":
                case "DE":
                case "FR":
                case "IT":
                case "ES":
                case "IN":
                default:
                    RegisterLockEventForDVB();
                    break;
            }
        }

        private void UnregisterLockEvent()
        {
            // Must mirror RegisterLockEvent so the key set registered for a code is removed for
            // that same code.
            switch (countryCode)
            {
                case "KR":
                    UnregisterLockEventForKR();
                    break;
                case "US":
                    UnregisterLockEventForUS();
                    break;
                case "GB":
                case "DE":
                case "FR":
                case "IT":
                case "ES":
                case "IN":
                default:
                    UnregisterLockEventForDVB();
                    break;
            }
        }

        private void RegisterLockEventForKR()
        {
            // Both KR keys are bool keys, so their changes arrive through the bool OnChange
            // overload.
            FSConfigAdapter.GetInstance().RegisterConfigBoolChanged(FSConfigAdapter.BoolKey.ParentalControlEnabledChannelKR, this);
            FSConfigAdapter.GetInstance().RegisterConfigBoolChanged(FSConfigAdapter.BoolKey.ParentalControlEnabledProgramKR, this);
        }

        private void UnregisterLockEventForKR()
        {
            FSConfigAdapter.GetInstance().UnregisterConfigBoolChanged(FSConfigAdapter.BoolKey.ParentalControlEnabledChannelKR, this);
            FSConfigAdapter.GetInstance().UnregisterConfigBoolChanged(FSConfigAdapter.BoolKey.ParentalControlEnabledProgramKR, this);
        }

        private void RegisterLockEventForUS()
        {
            // US registers one bool key and eight int keys; a change to any of them reaches
            // UpdateChildLock through the OnChange overloads.
            FSConfigAdapter.GetInstance().RegisterConfigBoolChanged(FSConfigAdapter.BoolKey.ParentalControlEnabledUS, this);
            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.MAAgeEnabledUS, this);
            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.MAChildrenEnabledUS, this);
            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.MADlgEnabledUS, this);
            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.MAFantasyViolenceEnabledUS, this);
            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.MALanguageEnabledUS, this);
            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.MASexEnabledUS, this);
            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.MATemp001EnabledUS, this);
            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.MAViolenceEnabledUS, this);
        }

        private void UnregisterLockEventForUS()
        {
            // Removes the same nine keys RegisterLockEventForUS added.
            FSConfigAdapter.GetInstance().UnregisterConfigBoolChanged(FSConfigAdapter.BoolKey.ParentalControlEnabledUS, this);
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.MAAgeEnabledUS, this);
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.MAChildrenEnabledUS, this);
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.MADlgEnabledUS, this);
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.MAFantasyViolenceEnabledUS, this);
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.MALanguageEnabledUS, this);
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.MASexEnabledUS, this);
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.MATemp001EnabledUS, this);
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.MAViolenceEnabledUS, this);
        }

        private void RegisterLockEventForDVB()
        {
            // A single int key, handled by the int OnChange overload.
            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.MetricPC_Age, this);
        }

        private void UnregisterLockEventForDVB()
        {
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.MetricPC_Age, this);
        }
    }
}
