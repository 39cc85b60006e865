using Tizen.NUI;

namespace Tizen.TV.FLUX
{
    /// <summary>
    /// FLUX's animation: a NUI animation made with FLUX's default duration (none unless given).
    /// </summary>
    public class FluxAnimation : Animation
    {
        public FluxAnimation() : base()
        {
        }

        public FluxAnimation(int durationMilliSeconds) : base(durationMilliSeconds)
        {
        }

        /// <summary>
        /// Sets the duration in seconds.
        /// </summary>
        public void SetDuration(float seconds)
        {
            Duration = (int)(seconds * 1000);
        }
    }
}
