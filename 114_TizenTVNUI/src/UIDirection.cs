namespace Tizen.TV.NUI
{
    /// <summary>
    /// The UI direction. Ltr and Rtl are the same values as LTR and RTL.
    /// </summary>
    public enum UIDirection
    {
        LTR = 0,
        RTL = 1,
        Ltr = LTR,
        Rtl = RTL,
        Left2Right = LTR,
        Right2Left = RTL,
        LeftToRight = LTR,
        RightToLeft = RTL,
        Lrtd = LTR,
        Rtld = RTL,
        UIDirectionReal = LTR,
        UIDirectionVirtual = RTL,
    }
}
