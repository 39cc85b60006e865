namespace Tizen.TV.FLUX
{
    /// <summary>
    /// How a window grabs a TV key: topmost (only while it is the top window), exclusive (no other
    /// window gets the key), override-exclusive (exclusive, taking it from an exclusive grabber) or
    /// shared (every grabbing window gets it). The other names are the callers' names for these.
    /// </summary>
    public enum TVKeyGrabModes
    {
        Topmost = 1,
        Exclusive = 2,
        OverrideExclusive = 3,
        Shared = 4,

        GrabTopMost = Topmost,
        TVKEY_GRAB_TOP_POSITION = Topmost,
        EXCLUSIVE = Exclusive,
        Excl = Exclusive,
        GrabExclusive = Exclusive,
        ExclusiveTopPosition = OverrideExclusive,
        TOP_EXCLUSIVE = OverrideExclusive,
        SharedTopPosition = Shared,
        SharedOnTop = Shared,
        TVKeyGrabModeSharedWithOthers = Shared,
        GrabTopmost = Topmost,
        OnTop = Topmost,
        Default = Topmost,
    }
}
