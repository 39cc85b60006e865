namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// A FLUX animation that takes its duration and curve from a named motion (MotionSpec); an
    /// undefined motion leaves them to the caller.
    /// </summary>
    public class FluxAnimationPlayer : FluxAnimation
    {
        public FluxAnimationPlayer() : this(MotionTypes.Undefined)
        {
        }

        public FluxAnimationPlayer(MotionTypes motionType) : base()
        {
            MotionType = motionType;
            if (MotionSpec.specTable.TryGetValue(motionType, out MotionSpec spec))
            {
                Duration = spec.EndTime;
                DefaultAlphaFunction = spec.Curve;
            }
        }

        public MotionTypes MotionType { get; }

        /// <summary>
        /// Stops the animation where it is and drops its animators, ready to be set up again.
        /// </summary>
        public void Reset()
        {
            Stop(EndActions.Cancel);
            Clear();
        }
    }
}
