using System;
using System.ComponentModel;

namespace Tizen.TV.SPhysics
{
    /// <summary>
    /// This struct defines attributes of SPhysicsGroup.
    /// It can classify the properties for SPhysicsGroup.
    /// </summary>
    [Description("@So : /lib/libSPMotion.so@Function : get_size_of_SPhysicsGroupAttribute")]
    [Obsolete("SPhysicsGroup is deprecated because it is not used.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public struct SPhysicsGroupAttribute
    {
        /// <summary>
        /// Property type of position.
        /// </summary>
        public SPhysicsAnimationType PosType;
        /// <summary>
        /// X position of moving item.
        /// </summary>
        public float XTo;
        /// <summary>
        /// Y position of moving item.
        /// </summary>
        public float YTo;

        /// <summary>
        /// Property type of scale.
        /// </summary>
        public SPhysicsAnimationType ScaleType;
        /// <summary>
        /// Width of scaling item.
        /// </summary>
        public float WidthTo;
        /// <summary>
        /// Height of scaling item.
        /// </summary>
        public float HeightTo;

        /// <summary>
        /// Property type of opacity.
        /// </summary>
        public SPhysicsAnimationType OpacityType;
        /// <summary>
        /// Ending point of opacity.
        /// </summary>
        public float OpacityTo;

        /// <summary>
        /// Delay time(milliseconds) of opacity animation. It can be set differently for each item.
        /// </summary>
        public int DelayTime;   //ms
        /// <summary>
        /// Duration time(milliseconds) of opacity animation.
        /// </summary>
        public int Duration;
    }
}
