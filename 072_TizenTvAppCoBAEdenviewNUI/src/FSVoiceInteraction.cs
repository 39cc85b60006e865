/*
 * Supplies one shared voice interaction handler, created lazily on first request, that always
 * reports the app's voice state as foreground.
 */
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.VoiceInteraction;


namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    internal class FSVoiceInteraction : VoiceInteractionHandler
    {
        private static FSVoiceInteraction instance = null;

        public FSVoiceInteraction()
        {
        }

        ~FSVoiceInteraction()
        {
        }

        protected override VoiceApplicationState AppState()
        {
            return VoiceApplicationState.VOICE_FORE;
        }

        public static FSVoiceInteraction Instance()
        {
            // If construction throws, the error is logged and null is returned; because instance
            // stays null, the next call tries again.
            if (instance == null) {
                try {
                    instance = new FSVoiceInteraction();
                }
                catch (System.Exception e) {
                    FSLogger.Error(e);
                }
            }

            return instance;
        }

    }
}
