/*
 * Keeps the window's notification level in step with a boolean voice setting: when the setting
 * reads true, the window is raised to the top level, and otherwise it is set to the base level.
 * RegisterAvoNoti subscribes to changes of that key, and each change runs the same check, so the
 * level is set only on a change unless CheckAovMode is also called directly.
 */
using System;

using Tizen.TV.UIFW.UIConfig;
using Tizen.TV.Application;
using Tizen.TV.Application.Window;
using Tizen.TV.System;
using Tizen.TV.NUI.Component;
using Tizen.NUI.Binding;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.System;
using Tizen.Uix.Tts;

namespace  Com.Quavilor.TV.VirtualRemote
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

	private static void AovChangeCB (IntPtr node, IntPtr userData)
        {
            CheckAovMode();
        }

	public static void CheckAovMode()
        {
            bool value;
            int ret = Vconf.GetBool("db/multi-assistant/aov_normal_off", out value);
	    // A failed read (nonzero ret) is handled like false, so the window drops to the base
	    // level.
	    if ((ret == 0) && (value == true))
	    {
		CommLogger.Error("Aov mode...");

		Tizen.NUI.Window.Instance.SetNotificationLevel(NotificationLevel.Top);
	    }
	    else
	    {
		CommLogger.Error("Non Aov Mode...");
		Tizen.NUI.Window.Instance.SetNotificationLevel(NotificationLevel.Base);
	    }

        }
    }

}
