/*
 * Supplies the child component IDs for an apps list. It returns four layer IDs when the disclaimer
 * is agreed by default or store mode is on, and otherwise only a setup layer for terms agreement.
 * Each call also starts a background check of store mode. When that mode differs from the cached
 * flag, the flag is updated and the component reloads its children on the event manager's
 * callback.
 */
using System;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Util;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Apps
{
    public class CompAppsList : Tizen.TV.Service.CoBA.Core.ComponentCache
    {
        ///<summary>CompApps Ads Layer class ID</summary>
        public static readonly string APPS_ADS_LAYER_CLASS_ID = "s/ads.layer@apps0";
        ///<summary>CompApps Setup Layer class ID</summary>
        public static readonly string SETUP_LAYER_CLASS_ID = "s/setup.layer";
        private const int TIMEOUT = 5000;
        /// <summary>
        /// Cached store-mode flag; it is written only inside the event manager callback below.
        /// </summary>
        private bool storeMode = false;

        /// <summary>
        ///  CompApps Constructor
        /// </summary>
        /// <param name="comp"> CompAppsList Component</param>
        public CompAppsList(Component comp) : base(comp)
        {
        }

        ///<summary>
        /// This method gathers all children IDs of the component.\n
        /// In this code, any arguments should not be modified.\n
        /// Children IDs are as follows:
        /// - CompAppsAllAppsLayer: 
        /// - CompAppsRecentLayer: 
        /// - CompAppsRecommendLayer:
        /// - CompAppsAdsLayer:
        ///</summary>
        public override bool GetItems(out string[] items)
        {
            items = GetAppsChildrenID();
            return true;
        }

        private string[] GetAppsChildrenID()
        {
            string[] x = null;
            try
            {
                if (Singleton<Disclaimer>.GetInstance().IsDisclaimerAgreeDefault() || storeMode)
                {
                    x = new string[]{CompAppsAllAppsLayer.CLASS_ID, CompAppsRecentLayer.CLASS_ID, 
                                APPS_ADS_LAYER_CLASS_ID, CompAppsRecommendLayer.CLASS_ID};
                }
                else
                {
                    // The setup layer with instance "TnCAgree" replaces all four layers until
                    // agreement or store mode.
                    x = new string[]{Component.ComponentID(SETUP_LAYER_CLASS_ID, "TnCAgree") };
                }
                FSParallelThread.Task(new WorkerTask(delegate(object o)
                {
                    bool mode = Singleton<AppsCommon>.GetInstance().IsStoreMode();
                    // Reloading only on a change keeps each reload's own GetItems call from
                    // scheduling endless reloads.
                    if (mode != storeMode)
                    {
                        FSEventManager.Send(new FSEventManager.FunctionCallback<FSEventManager.Object>(delegate(FSEventManager.Object obj)
                        {
                            // The flag is set before ReloadChild so that the reload picks the
                            // layer set for the new mode.
                            storeMode = mode;
                            m_component.ReloadChild();
                        }), new FSEventManager.Object());
                    }
                    return null;
                }), null, false, TIMEOUT);
            }
            catch (Exception e)
            {
                // If the exception comes after x is assigned, the list is still returned, and
                // GetItems reports true even when x is null.
                FSLogger.Exception(e);
            }
            return x;
        }
    }
}
