/*
 * Grabs and releases the panel-rotation and Home keys exclusively on the application's main NUI
 * window, so those keys go to this window while grabbed. Each ungrab uses the same key name and
 * mode as its grab, so the calls belong in matching pairs.
 */
using Tizen.NUI;
using Tizen.TV.FLUX;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.Wizard.Core.Utils
{
    internal class WizardKeyUtil
    {
        private static readonly string KEY_ROTATEPANEL = "XF86KeyRotatePanel";
        private static readonly string KEY_HOME = "XF86Home";

        public static void GrabRotationKey()
        {
            FSLogger.Info("");
            TVWindow.GrabKey(Window.Instance, KEY_ROTATEPANEL, TVKeyGrabModes.Exclusive);
        }

        public static void UngrabRotationKey()
        {
            FSLogger.Info("");
            TVWindow.UnGrabKey(Window.Instance, KEY_ROTATEPANEL, TVKeyGrabModes.Exclusive);
        }

        public static void GrabHomeKey()
        {
            FSLogger.Info("");
            TVWindow.GrabKey(Window.Instance, KEY_HOME, TVKeyGrabModes.Exclusive);
        }

        public static void UngrabHomeKey()
        {
            FSLogger.Info("");
            TVWindow.UnGrabKey(Window.Instance, KEY_HOME, TVKeyGrabModes.Exclusive);
        }

        public static void BlockAllKeys()
        {
            FSLogger.Info("");
        }

        public static void UnblockAllKeys()
        {
            FSLogger.Info("");
        }
    }
}
