namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Whether a layout rearranges children that do not fit (On) or leaves them as placed (Off).
    /// </summary>
    public enum RearrangeRules
    {
        On,
        Off,
        None = Off,
        Rearrange = On,
        RearrangeLeftToRight = On,
        WidthToBottom = On,
        Default = Off,
        HORIZONTAL = On,
        Keep = Off,
        NO_REARRANGE = Off,
        // Names the home presentation (072 with 011's src/CoBA) uses.
        Enable = On,
        GIVE_UP_SCALE = Off,
        TOP_TO_BOTTOM = On,
        // Names the ViewPlugin Home tiles (139) use.
        Fixed = Off, Top = On,
        // Names the ViewPlugin page (140) uses.
        FillYAxis = On, RelocateX = On, VERTICAL_REVERSE = On, WrapContent = Off,
    }
}
