namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The UI direction: left-to-right or right-to-left.
    /// </summary>
    public enum UIDirection
    {
        LTR = 0,
        RTL = 1,
        Ltr = LTR,
        Rtl = RTL,
        LeftToRight = LTR,
        RightToLeft = RTL,
        ltr = LTR,
        rtl = RTL,
        LRTB = LTR,
        RLTB = RTL,
    }
}
