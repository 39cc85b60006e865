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
        Default = Off,
        HORIZONTAL = On,
        Keep = Off,
        NO_REARRANGE = Off,
    }
}
