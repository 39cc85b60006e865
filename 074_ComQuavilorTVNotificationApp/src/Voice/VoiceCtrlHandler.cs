/*
 * Reports the app's state to the TV voice interaction service: a list state while the notification
 * view is showing, and an unknown state otherwise.
 */
using Tizen.Applications;
using Tizen.TV.Service.VoiceInteraction;

namespace Com.Quavilor.TV.NotificationApp.Voice
{
    internal class VoiceCtrlHandler : VoiceInteractionHandler
    {
        public VoiceCtrlHandler()
        {
        }

        ~VoiceCtrlHandler()
        {
        }
        protected override VoiceApplicationState AppState()
        {
            if (AppStatus.IsViewShowing)
            {
                return VoiceApplicationState.STATE_LIST;
            }
            return VoiceApplicationState.STATE_UNKNOWN;
        }
    }
}
