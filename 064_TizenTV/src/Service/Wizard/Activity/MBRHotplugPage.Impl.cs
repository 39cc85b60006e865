/*
 * Builds the hotplug page's result buttons into the shared button row and tears down its four
 * static timers. Creating a button stores it in a static field, wires its key handler and
 * refreshes the layout. Each DestroyX wrapper pairs one timer field with the callback it was
 * subscribed with.
 */
using Tizen.NUI;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;
using TextResource = Com.Quavilor.TV.Wizard.Hotplug.Text.TextResource;

namespace Tizen.TV.Service.Wizard.Activity
{
    /// <summary>
    /// The result buttons and the end of the page's timers.
    /// </summary>
    public partial class MBRHotplugPage
    {
        /// <summary>
        /// Puts the named button (SetupButton, CompleteButton or CancelButton) into the screen's
        /// button row and shows the row; the first button of a result takes the focus.
        /// </summary>
        private static void CreateButton(string name)
        {
            FSLogger.Info("CreateButton " + name);
            var button = new ButtonBasicText("C_ButtonBasicText_01", name) { Name = name, Focusable = true };
            button.KeyEvent += OnkeyDownCallback;
            // Any name other than SetupButton or CompleteButton, not just CancelButton, yields a
            // Cancel button stored in CancelButton.
            switch (name)
            {
                case "SetupButton":
                    button.Text = TextResource.Resources.TV_SID_SET_UP;
                    SetupButton = button;
                    break;
                case "CompleteButton":
                    button.Text = TextResource.Resources.COM_SID_DONE;
                    CompleteButton = button;
                    break;
                default:
                    button.Text = TextResource.Resources.COM_SID_CANCEL;
                    CancelButton = button;
                    break;
            }
            // If mainPage or its layout is null, the button stays in its static field but is never
            // added to the screen.
            mainPage?.buttonLayout?.layout?.Add(button);
            mainPage?.ShowButtons();
            // Setup and Complete buttons take the focus, and a Cancel button never does.
            if (name != "CancelButton")
            {
                FocusManager.Instance.SetCurrentFocusView(button);
            }
            mainPage?.UpdateLayout();
        }

        private static void DestroyTimer(ref Timer timer, EventHandlerWithReturnType<object, Timer.TickEventArgs, bool> callback)
        {
            if (timer != null)
            {
                timer.Stop();
                // -= removes the handler only when given the same delegate instance that was
                // added, and the wrappers pass the stored callback fields for this.
                timer.Tick -= callback;
                timer.Dispose();
                // timer is passed by ref, so this clears the caller's field; a second call then
                // finds null and does nothing.
                timer = null;
            }
        }

        private static void DestroyTimeoutTimer() => DestroyTimer(ref m_TimeoutTimer, m_TimeoutTimerCB);

        private static void DestroyExitTimer() => DestroyTimer(ref m_ExitTimer, m_ExitTimerCB);

        private static void DestroyExitHotplugTimer() => DestroyTimer(ref m_ExitHotplugTimer, m_ExitHotplugTimerCB);

        private static void DestroyStopDetectionTimer() => DestroyTimer(ref m_StopDetectionTimer, m_StopDetectionTimerCB);
    }
}
