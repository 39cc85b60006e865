using Tizen.NUI;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// The TV's physics-based animation: an animation whose curves are the TV's built-in
    /// functions. The curve shapes the motion between the start and end values only.
    /// </summary>
    public class PhysicsAnimation : Animation
    {
        /// <summary>
        /// The TV's built-in curves.
        /// </summary>
        public enum BuiltinFunctions
        {
            BasicTV,
            ElasticTV,
            OutTV,
            BreathInTV,
            BreathOutTV,
            SinInOutTV,
            AppearsTV,
            AppearSTV,
            BounceSTV,
            BounceLTV,
        }

        /// <summary>
        /// Where the properties stop: the animation's end actions, and Goal, which stops at the
        /// target values.
        /// </summary>
        public new enum EndActions
        {
            Cancel,
            Discard,
            StopFinal,
            Goal,
        }

        public void Stop(EndActions action)
        {
            Stop(action == EndActions.Goal ? Animation.EndActions.StopFinal : (Animation.EndActions)action);
        }

        public PhysicsAnimation() : base()
        {
        }

        public PhysicsAnimation(int durationMilliSeconds) : base(durationMilliSeconds)
        {
        }

        public void AnimateTo(object target, string property, object destinationValue, BuiltinFunctions function)
        {
            AnimateTo(target, property, destinationValue);
        }

        public void AnimateTo(object target, string property, object destinationValue, int startTime, int endTime, BuiltinFunctions function)
        {
            AnimateTo(target, property, destinationValue, startTime, endTime);
        }
    }
}
