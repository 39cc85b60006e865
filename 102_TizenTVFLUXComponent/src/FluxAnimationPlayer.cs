using Tizen.NUI;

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
        /// Adds the change that a named motion makes to the target, on that motion's timing,
        /// delayed by delay milliseconds: the in, appear and fade-in motions show it (opacity 1,
        /// appear also scale 1), the out, disappear and fade-out ones hide it (opacity 0),
        /// focus-in and select-in scale it to their scale values, focus-out and select-out back
        /// to 1. Scroll motions change no property here.
        /// </summary>
        public void AnimateTo(Tizen.NUI.BaseComponents.View target, MotionTypes motion, int delay = 0)
        {
            if (target == null || !MotionSpec.specTable.TryGetValue(motion, out MotionSpec spec))
            {
                return;
            }

            int start = spec.StartTime + delay;
            int end = spec.EndTime + delay;
            if (end > Duration)
            {
                Duration = end;
            }

            string name = motion.ToString();
            if (name.StartsWith("FadeIn") || name.StartsWith("BasicIn") || name.StartsWith("Appear"))
            {
                AnimateTo(target, "Opacity", 1.0f, start, end, spec.Curve);
                if (name.StartsWith("Appear"))
                {
                    AnimateTo(target, "Scale", new Vector3(MotionSpec.NomalScaleValue, MotionSpec.NomalScaleValue, 1.0f), start, end, spec.Curve);
                }
            }
            else if (name.StartsWith("FadeOut") || name.StartsWith("BasicOut") || name.StartsWith("Disappear"))
            {
                AnimateTo(target, "Opacity", 0.0f, start, end, spec.Curve);
            }
            else if (motion == MotionTypes.FocusIn_01 || motion == MotionTypes.Select_In)
            {
                float scale = motion == MotionTypes.FocusIn_01 ? MotionSpec.FocusInScaleValue : MotionSpec.SelectInScaleValue;
                AnimateTo(target, "Scale", new Vector3(scale, scale, 1.0f), start, end, spec.Curve);
            }
            else if (motion == MotionTypes.FocusOut_01 || motion == MotionTypes.Select_Out)
            {
                AnimateTo(target, "Scale", new Vector3(MotionSpec.NomalScaleValue, MotionSpec.NomalScaleValue, 1.0f), start, end, spec.Curve);
            }
        }

        /// <summary>
        /// Plays this player's own motion on the target, dropping what was set up before.
        /// </summary>
        public void Play(Tizen.NUI.BaseComponents.View target)
        {
            Stop(EndActions.Cancel);
            Clear();
            AnimateTo(target, MotionType);
            Play();
        }

        /// <summary>
        /// Stops the animation where it is and drops its animators, ready to be set up again.
        /// </summary>
        public void Reset()
        {
            Stop(EndActions.Cancel);
            Clear();
        }

        public void Reset(EndActions endAction)
        {
            Stop(endAction);
            Clear();
        }
    }
}
