using System.ComponentModel;

namespace Tizen.TV.SPhysics
{
    /// <summary>
    /// This struct defines attributes of SPhysicsMotion.
    /// It can classify the properties for SPhysicsMotion.
    /// </summary>
    [Description("@So : /lib/libSPMotion.so@Function : get_size_of_SPhysicsAttribute")]
    public struct SPhysicsAttribute
    {
        /// <summary>
        /// X of starting position. It is applied on all animation types.
        /// </summary>
        public float FromX;
        /// <summary>
        /// Y of starting position. It is applied on all animation types.
        /// </summary>
        public float FromY;
        /// <summary>
        /// X of ending position. It is applied on all animation types.
        /// </summary>
        public float ToX;
        /// <summary>
        /// Y of ending position. It is applied on all animation types.
        /// </summary>
        public float ToY;

        /// <summary>
        /// Type of animation.
        /// </summary>
        public SPhysicsAnimationType AnimationType;

        /// <summary>
        /// Duration in seconds. It is applied on all curve animation types.<br/>
        /// </summary>
        public float Duration;

        /// <summary>
        /// The oscillation frequency. It is applied on all spring animation types.<br/>
        ///                      Greater is increased.
        /// </summary>
        public float Frequency;
        /// <summary>
        /// The damping coefficient. It is less than 1.<br/>
        ///                      Greater than 1 is increases reluctance. 
        /// </summary>
        public float Damping;
        /// <summary>
        /// The end point applies the force. It will be applied in Bounce.<br/>
        ///                      Greater is added a strong repulsive force.<br/>
        /// </summary>
        public float Force;
        
        /// <summary>
        /// If the animation is slower than this threshold, it stops.<br/>
        /// The value must be greater than 0.0.
        /// </summary>
        public float SleepThreshold;
        /// <summary>
        /// Delay time(milliseconds) of opacity animation. It can be set differently for each item.
        /// </summary>
        public float DelayTime;
        /// <summary>
        /// It is for a scale feature of initial velocity.
        /// </summary>
        public float AdjustingRatio;

        /// <summary>
        /// X of first control point. It is applied on only ControlPointBezier.
        /// </summary>
        public float ControlPointX1;
        /// <summary>
        /// Y of first control point. It is applied on only ControlPointBezier.
        /// </summary>
        public float ControlPointY1;
        /// <summary>
        /// X of second control point. It is applied on only ControlPointBezier.
        /// </summary>
        public float ControlPointX2;
        /// <summary>
        /// Y of second control point. It is applied on only ControlPointBezier.
        /// </summary>
        public float ControlPointY2;
    }
}
