using Tizen.TV.System;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// Class to handle AudioFeedback from ISystemSetting
    /// </summary>
    public sealed class AudioFeedback
    {
        private bool isInitialized = false;
        public static AudioFeedback Instance { get { return instance; } }
        private static readonly AudioFeedback instance = new AudioFeedback();
        /// <summary>
        /// The Patten of AudoFeedback
        /// </summary>
        public enum Pattern
        {
            /// <summary>
            /// Tap feedback
            /// </summary>
            Tap = 0,
            /// <summary>
            /// Move Navigation
            /// </summary>
            MoveNavigation = 65,
            /// <summary>
            /// Select feedback
            /// </summary>
            Select = 69,
            // Names the older overlay program (141) uses: the key click and the pop-up sound.
            E_KEY = MoveNavigation, E_POP_MESSAGE = 71,
        }

        /// <summary>
        /// AudioFeedbacd is available
        /// </summary>
        public bool StateAudioFeedbackEnable { get; set; } = false;

        /// <summary>
        /// Pay AudioFeedback
        /// </summary>
        public int Play(AudioFeedback.Pattern pattern)
        {
            // Playback is skipped and 0 is returned while the flag is off. The flag starts off, so
            // callers must turn it on explicitly.
            return (StateAudioFeedbackEnable) ? Tizen.TV.System.Manager.Feedback.FeedbackPlay((Tizen.TV.System.Manager.FeedbackPattern)pattern) : 0;
        }

        public int Stop()
        {
            // Stop goes to the feedback service even when initialisation failed or the flag is
            // off.
            return Tizen.TV.System.Manager.Feedback.FeedbackStop();
        }

        //Constructor for Singleton
        private AudioFeedback()
        {
            // A non-zero result leaves isInitialized false, so the finaliser will not
            // deinitialise.
            int ret = Tizen.TV.System.Manager.Feedback.FeedbackInitialize();
            if (ret == 0)
            {
                isInitialized = true;
                StateAudioFeedbackEnable = false;
            }
        }

        /// <summary>
        /// Deinitialises in the finaliser only if initialisation succeeded. This runs only when the
        /// singleton is collected.
        /// </summary>
        ~AudioFeedback()
        {
            if(isInitialized)
            {
                Tizen.TV.System.Manager.Feedback.FeedbackDeinitialize();
            }
        }
    }
}
