namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The curves an animation's attributes can name.
    /// </summary>
    internal enum AnimationCurves
    {
        Basic,
        Elastic,
        Out,
        Linear,
        Airy,
        SinInOut,
        BreathIn,
        BreathOut,
        AppearP,
        AppearS,
        BounceS,
        BounceL,
        EaseInOut,
    }
}
