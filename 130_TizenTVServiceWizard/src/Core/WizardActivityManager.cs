/*
 * Serves registered wizard activities by ID. The shared version manager maps each activity ID to a
 * create delegate and is filled by the loading code in the other part of this class. Instance
 * looks up the ID under a lock on wvm.hashs and calls the delegate outside that lock. Create,
 * Destroy, Pause, Resume, AppControlReceived and MessageReceived each go through Instance and then
 * forward one lifecycle call to the result. Because each call runs the delegate again, each
 * forwarded call reaches whatever object the delegate returns at that moment.
 */
using System;
using Tizen.NUI;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.Wizard.Core
{
    sealed partial class WizardActivityManager : Singleton<WizardActivityManager>
    {
        /// <summary>
        /// Shared registry from activity ID to create delegate; the lookups in this file lock its
        /// hashs collection while reading it.
        /// </summary>
        WizardActivityVersionManager wvm = new WizardActivityVersionManager();
        /// <summary>
        /// Holds persisted version information. It is compared with wvm after the startup scan and
        /// overwritten after runtime installs.
        /// </summary>
        WizardActivityManagerCache waCache = new WizardActivityManagerCache();

        /// <summary>
        /// Kept so the finalizer can detach the handler that Init attached; it stays null until
        /// Init runs.
        /// </summary>
        EventHandler<PackageManagerEventArgs> packageEventHandler = null;

        /// <summary>
        /// Activity ID로 Wizard activity를 생성한다.
        /// </summary>
        /// <param name="activityId">activity id.</param>
        /// <returns>Wizard activity.</returns>
        public WizardActivity Instance(string activityId)
        {
            using (new CheckTime("ActivityID:" + activityId, "Instance"))
            {
                WizardActivity wizardActivity = null;

                try
                {
                    // A null or empty ID, an unknown ID and a null delegate all return null. So
                    // does any exception from the lookup or from the delegate, after it is logged.
                    if (string.IsNullOrEmpty(activityId))
                    {
                        FSLogger.Error("ActivityID is Null");
                        return null;
                    }

                    DelegateFork createFunc = null;
                    lock (wvm.hashs)
                    {
                        if (!wvm.hashs.ContainsKey(activityId))
                        {
                            FSLogger.Error("Can't find the key Extension activity:" + activityId + ", CNT:" + wvm.hashs.Count);
                            return null;
                        }

                        createFunc = wvm.Data(activityId);
                        if (createFunc == null)
                        {
                            FSLogger.Error("Can't find the key Activity ID ");
                            return null;
                        }
                    }

                    // The delegate runs after the lock is released, so a slow activity constructor
                    // does not block other lookups or Verification.
                    wizardActivity = createFunc();
                }
                catch (Exception ex)
                {
                    FSLogger.Exception(ex);
                }

                return wizardActivity;
            }
        }

        /// <summary>
        /// Activity ID가 등록되어 있는지 확인한다.
        /// </summary>
        /// <param name="activityId">activity id.</param>
        /// <returns>Is registered activity.</returns>
        public bool Verification(string activityId)
        {
            if (string.IsNullOrEmpty(activityId))
            {
                FSLogger.Error("Can't find the key, classId is null");
                return false;
            }

            using (new CheckTime("Verify ViewPlugin", "Verification"))
            {
                try
                {
                    // This only answers whether the ID is registered; unlike Instance, it creates
                    // no activity.
                    lock (wvm.hashs)
                    {
                        if (!wvm.hashs.ContainsKey(activityId))
                        {
                            FSLogger.Error("Can't find the key Extension class:" + activityId + ", CNT:" + wvm.hashs.Count);
                            return false;
                        }

                        return true;
                    }
                }
                catch (Exception ex)
                {
                    FSLogger.Exception(ex);
                }
                return false;
            }
        }

        /// <summary>
        /// Wizard activity를 생성하고 OnCreate를 호출한다.
        /// </summary>
        /// <param name="activityID">activity id.</param>
        /// <param name="parentlayer">parent layer.</param>
        /// <returns>Wizard activity.</returns>
        public WizardActivity Create(string activityID, Layer parentlayer)
        {
            using (new CheckTime("Create", "Create"))
            {
                WizardActivity wizardActivity;
                // A null from Instance means OnCreate is not called and the method returns null.
                wizardActivity = WizardActivityManager.GetInstance().Instance(activityID);

                if (null != wizardActivity)
                {
                    FSLogger.Info("wizardActivity != null");
                    // OnCreate receives the parent layer before the activity is handed back to the
                    // caller.
                    wizardActivity.OnCreate(parentlayer);

                    return wizardActivity;
                }
                else
                {
                    FSLogger.Error("wizardActivity is null");
                    return null;
                }
            }
        }

        /// <summary>
        /// Extension 종료
        /// </summary>
        public void Destroy(string activityID)
        {
            using (new CheckTime("Destroy " + activityID, "Destroy"))
            {
                WizardActivity wizardActivity;
                // Like the other forwarding methods, Destroy asks Instance for an object anew;
                // nothing records what Create returned.
                wizardActivity = WizardActivityManager.GetInstance().Instance(activityID);

                if (null != wizardActivity)
                {
                    FSLogger.Info("wizardActivity != null");
                    wizardActivity?.OnDestroy();
                }
                else
                {
                    FSLogger.Error("wizardActivity is null");
                }
            }
        }

        public void AppControlReceived(string activityID, AppControlReceivedEventArgs e)
        {
            using (new CheckTime("OnAppControlReceived " + activityID, "AppControlReceived"))
            {
                WizardActivity wizardActivity;
                wizardActivity = WizardActivityManager.GetInstance().Instance(activityID);

                // For an unknown ID or a failed creation, these forwarding calls do nothing beyond
                // what Instance logs.
                wizardActivity?.OnAppControlReceived(e);
            }
        }

        public void Pause(string activityID)
        {
            using (new CheckTime("OnPause " + activityID, "Pause"))
            {
                WizardActivity wizardActivity;
                wizardActivity = WizardActivityManager.GetInstance().Instance(activityID);

                wizardActivity?.OnPause();
            }
        }

        public void Resume(string activityID)
        {
            using (new CheckTime("OnResume " + activityID, "Resume"))
            {
                WizardActivity wizardActivity;
                wizardActivity = WizardActivityManager.GetInstance().Instance(activityID);

                wizardActivity?.OnResume();
            }
        }

        public bool MessageReceived(string activityID, string from, string message, ref string reply)
        {
            bool ret = false;

            using (new CheckTime("OnMessageReceived " + activityID, "MessageReceived"))
            {
                WizardActivity wizardActivity;
                wizardActivity = WizardActivityManager.GetInstance().Instance(activityID);

                if (null != wizardActivity)
                {
                    // Only the activity writes the reply. When no activity is found, the method
                    // returns false and leaves reply as the caller passed it.
                    ret = wizardActivity.OnMessageReceived(from, message, ref reply);
                }
            }

            return ret;
        }
    }
    
}
