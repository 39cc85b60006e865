namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Whether a layout hides children that do not fit in it (On) or keeps them (Off).
    /// </summary>
    public enum OmissionRules
    {
        Off,
        On,
        Auto = On,
        None = Off,
        NONE = Off,
    }
}
