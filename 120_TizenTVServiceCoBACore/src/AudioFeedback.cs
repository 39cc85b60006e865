/*
 * Singleton that defines audio feedback patterns for navigation, selection and home open or close.
 * The constructor is private, so instances come only through the Singleton base.
 */
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    sealed class AudioFeedback : Singleton<AudioFeedback>
    {
        public static AudioFeedback audioFeedback;

        /// <summary>
        /// Explicit numeric codes handed to Play; keep existing values unchanged when adding
        /// members.
        /// </summary>
        public enum Pattern
        {
            MoveNavigation = 0x41,
            Select = 0x45,
            Home_Open = 0x5A,
            Home_Close = 0x59,
        };

        private AudioFeedback()
        {

        }

        ~AudioFeedback()
        {

        }

        public void Start()
        {
        }

        public void Stop()
        {
        }

        public void Play(Pattern pattern)
        {
        }

        public void Finish()
        {
        }
    }
}
