/*
 * Blocks until an Android-on-TV runtime signals boot completion through a marker file, and asks
 * the service manager to show an authorization widget. The wait polls the file once per second. It
 * enables the app watchdog first, notifies it periodically and disables it at the end. The feature
 * flag is read from system config once and cached in a static field.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.System;
using System.IO;

namespace Tizen.TV.Service.CNMedia
{
    public sealed class CNMediaAPI
    {
        internal static readonly CNMediaAPI instance = new CNMediaAPI();
        /// <summary>
        /// Null means the config has not been read yet; after the first read it holds the result.
        /// </summary>
        private static bool? android_TV = null;
        
        public static CNMediaAPI Instance()
        {
            return instance;
        }

        private static bool ANDROID_TV_FLAG
        {
             get {
                  if (android_TV == null) {
                     android_TV = global::Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/android_on_tizen.support");
                  }

                   return android_TV.Value;
                }

        }

       private static readonly String WAYDROID_COMPLETE_PATH = "/opt/waydroid_tmp/";
       private static readonly String WAYDROID_COMPLETE_FILE = "aot_boot_completed";



        /// <summary>
        /// Count is the maximum number of one-second polls. When the feature flag is false, the
        /// method returns at once without touching the watchdog.
        /// </summary>
        public void WaitingWaydroidReady(int count)
        {
            Logger.Log("CheckWaydroidReady Enter");
            if(ANDROID_TV_FLAG) {
               WatchDog.app_watchdog_enable();
               Logger.Log(String.Format("count = {0}", count));
               // The watchdog is notified only when a poll fails and count is a multiple of 10.
               // For example, with count 30 that happens at 30, 20 and 10. On success the loop
               // breaks before sleeping, so the final log shows the remaining count, or 0 if the
               // file never appeared.
               for (; count > 0; count--) {
                     if (VDcheck()) {
                        Logger.Log("wait aot_boot_completed done!!");
                        break;
                     } else if (count % 10 == 0) {
                            Logger.Log("app_watchdog_notify at every 10 seconds.");
                            WatchDog.app_watchdog_notify();
                     }
                     Thread.Sleep(1000);
               }
               // Reached whether the wait succeeded or ran out.
               WatchDog.app_watchdog_disable();
               Logger.Log(String.Format("wait aot_boot_completed count is {0}!!", count));
            }
        }

        public void InvokeTVAuthWidget()
        {
             Logger.Log("[CNMedia]");
             Dictionary<string, string> parameters = new Dictionary<string, string>();
             parameters["data"] = "data";
             parameters["callbackId"] = "mangowidget";
             Singleton<ServiceManager>.GetInstance().InvokeService("CNShowMangoWidget", parameters);
        }

        private static bool VDcheck()
        {
 	    // The full path is the directory constant joined to the file name.
 	    if (!File.Exists(WAYDROID_COMPLETE_PATH + WAYDROID_COMPLETE_FILE)) { 
    	    	Logger.Log("000 Don't start CoBA because of waiting waydroid");
            	return false;
            }
      	    Logger.Log("000 waydroid is ready");
            return true;
        }
    }
}
