/*
 * Forwards show, hide, activate, focus-acceptance and lower requests to the application's single
 * NUI window, Window.Instance, logging before and after each call so the log brackets every window
 * operation.
 */
using Tizen.NUI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.Wizard.Core.Utils
{
    internal class WizardWindowUtil
    {
        public static void Show()
        {
            FSLogger.Error("");
            Window.Instance.Show();
            FSLogger.Error("");
        }

        public static void Hide()
        {
            FSLogger.Error("");
            Window.Instance.Hide();
            FSLogger.Error("");
        }

        public static void Activate()
        {
            FSLogger.Error("");
            Window.Instance.Activate();
            FSLogger.Error("");
        }

        /// <summary>
        /// The requested value is logged first, so the focus setting can be matched to this call in
        /// the log.
        /// </summary>
        public static void SetAcceptFocus(bool accept)
        {
            FSLogger.Error(accept.ToString());
            Window.Instance.SetAcceptFocus(accept);
            FSLogger.Error("");
        }

        public static void Lower()
        {
            FSLogger.Error("");
            Window.Instance.Lower();
            FSLogger.Error("");
        }
    }
}
