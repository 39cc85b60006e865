namespace Tizen.TV.NUI
{
    /// <summary>
    /// Enumeration for animation curves.
    /// </summary>
    public enum AnimationCurve
    {
        /// <summary>
        /// The values are implicit and follow declaration order, so inserting or reordering members
        /// shifts every value after them.
        /// </summary>
        Basic,      ///< 0 - Ease-Out: for generic translation, rotation, resize.
        Elastic,    ///< 1 - bouncy
        Out,        ///< 2 - Submit slowly
        Linear,     ///< 3 - No acceleration
        Airy,       ///< 4 - The new move
        SinInOut,   ///< 5 - Moderate acceleration smoothly
        BreathIn,   ///< BreathIn
        BreathOut,  ///< BreathOut
        AppearP,    ///< AppearP
        AppearS,    ///< AppearS
        BounceS,    ///< BounceS
        BounceL,    ///< BounceL
        EaseInOUt,  ///< Same as TV Motion
        MaterialFriction,     ///< Physics: slows down by friction
        MaterialDeceleration  ///< Physics: slows down evenly
    }
}
