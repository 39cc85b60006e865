namespace Tizen.TV.NUI
{
    /// <summary>
    /// How a window grabs a TV key: topmost (only while it is the top window), exclusive (no other
    /// window gets the key), override-exclusive (exclusive, taking it from an exclusive grabber) or
    /// shared (every grabbing window gets it).
    /// </summary>
    public enum TVKeyGrabModes
    {
        Topmost = 1,
        Exclusive = 2,
        OverrideExclusive = 3,
        Shared = 4,
    }
}
