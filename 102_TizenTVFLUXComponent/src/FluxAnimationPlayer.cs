using System.Collections.Generic;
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

        public MotionTypes MotionType { get; set; }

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
        /// Adds the change to the state's animatable property values (StateProperty.animatable) on
        /// the target over this player's duration and curve; the named property, when given, goes
        /// to value instead of the state's value.
        /// </summary>
        public void AnimateTo(Tizen.NUI.BaseComponents.View target, StateProperty stateProperty, string propertyName = null, object value = null)
        {
            if (target == null || stateProperty == null)
            {
                return;
            }
            Dictionary<string, object> values = new Dictionary<string, object>(stateProperty.animatable);
            if (propertyName != null)
            {
                values[propertyName] = value;
            }
            foreach (var property in values)
            {
                object destination = property.Value is float scale && property.Key == "Scale" ? new Vector3(scale, scale, 1.0f) : property.Value;
                AnimateTo(target, property.Key, destination, 0, Duration, DefaultAlphaFunction);
            }
        }

        /// <summary>
        /// Adds this player's own motion on the target.
        /// </summary>
        public void AnimateTo(Tizen.NUI.BaseComponents.View target) => AnimateTo(target, MotionType);

        /// <summary>
        /// Plays this player's own motion on the target, dropping what was set up before.
        /// </summary>
        public void Play(Tizen.NUI.BaseComponents.View target)
        {
            Reset();
            AnimateTo(target, MotionType);
            Play();
        }

        /// <summary>
        /// Plays this player's own motion on the target; finished, when given, is told once when
        /// it ends.
        /// </summary>
        public void Play(Tizen.NUI.BaseComponents.View target, System.EventHandler finished)
        {
            if (finished != null)
            {
                System.EventHandler once = null;
                once = (sender, e) =>
                {
                    Finished -= once;
                    finished(sender, e);
                };
                Finished += once;
            }
            Play(target);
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
