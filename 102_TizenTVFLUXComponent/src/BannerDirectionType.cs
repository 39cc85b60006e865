namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The way a banner's focus moved: to the right, to the left, or back to the item it left.
    /// </summary>
    internal enum BannerDirectionType
    {
        LEFT_TO_RIGHT,
        RIGHT_TO_LEFT,
        Return,
    }
}
