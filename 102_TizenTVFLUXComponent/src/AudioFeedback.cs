extern alias TVSystem;
using TVFeedback = TVSystem::Tizen.TV.System.Manager.Feedback;
using TVFeedbackPattern = TVSystem::Tizen.TV.System.Manager.FeedbackPattern;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The sound the components make on a move or a select: hands the pattern to the system
    /// feedback service while Enabled; off, Play plays nothing and answers 0.
    /// </summary>
    internal sealed class AudioFeedback
    {
        internal enum Pattern
        {
            Tap = 0,
            MoveNavigation = 65,
            Select = 69,
        }

        private static readonly AudioFeedback instance = new AudioFeedback();

        internal static AudioFeedback Instance => instance;

        internal bool Enabled { get; set; } = false;

        internal int Play(Pattern pattern)
        {
            return Enabled ? TVFeedback.FeedbackPlay((TVFeedbackPattern)pattern) : 0;
        }

        private AudioFeedback()
        {
        }
    }
}
