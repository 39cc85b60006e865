namespace Com.Quavilor.TV.VirtualRemote
{
    /// <summary>
    /// The switch values LaunchCountMemory stores: SAV, what AppEntry resets it to, lets the channel
    /// pad show its toggle's label; ViewSwitchMgr writes 1 after a key-injection switch.
    /// </summary>
    enum ModeType
    {
        SAV = 0,
    }
}
