/*
 * Sets the window's notification level from a vconf boolean and the launching app's ID. The window
 * goes to top level only when the key reads true and a specific caller app started this one;
 * otherwise it stays at base level. RegisterAvoNoti hooks the key so every change re-runs
 * CheckAovMode, which reads EntryParameters.appID, so that value must be set before the check
 * runs.
 */
using System;
using System.Runtime;
using Tizen.TV.System;
using Tizen.NUI;
namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    class Aov
    {
        // Kept so the registered callback is not collected.
        private static Vconf.VconfCallBack aovChangeCallBack = AovChangeCB;

        /// <summary>
        /// Re-checks the level whenever the voice-mode setting changes.
        /// </summary>
        public static void RegisterAvoNoti()
        {
            Vconf.NotifyKeyChanged("db/multi-assistant/aov_normal_off", aovChangeCallBack, IntPtr.Zero);
        }

        private static void AovChangeCB(IntPtr node, IntPtr userData)
        {
            CheckAovMode();
        }
        public static void CheckAovMode()
        {
            int ret = 0;
            bool isAovMode = false;
            // A non-zero ret means the read failed, and the window then stays at base level even
            // if isAovMode came back true.
            ret = Vconf.GetBool("db/multi-assistant/aov_normal_off", out isAovMode);

            bool isCallerSearchAll = (EntryParameters.appID == "com.quavilor.tv.searchall");
            CommLogger.Error(string.Format("Is caller search All {0}", isCallerSearchAll));


            // All three checks must pass. For example, if the key is true but another app launched
            // this one, the window is set to Base.
            if (ret == 0 && isAovMode == true && isCallerSearchAll == true)
            {
                CommLogger.Error("Aov mode, search all launched number pad");
                Window.Instance.SetNotificationLevel(NotificationLevel.Top);
            }
            else
            {
                CommLogger.Error("Non Aov Mode or not searchAll launched ...");
                Window.Instance.SetNotificationLevel(NotificationLevel.Base);
            }
        }
    }
}
