namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The named motions of the FLUX motion guide; MotionSpec.specTable gives each its timing.
    /// </summary>
    public enum MotionTypes
    {
        Undefined,
        Basic_01,
        BasicIn_02,
        BasicOut_01,
        Appear_01,
        Appear_03,
        Disappear_01,
        FadeIn_01,
        FadeIn_02,
        FadeIn_03,
        FadeOut_01,
        FadeOut_02,
        FadeOut_03,
        FocusIn_01,
        FocusOut_01,
        Scroll_01,
        Scroll_04,
        Scroll_05,
        Scroll_06,
        Select_In,
        Select_Out,
    }
}
