namespace Com.Quavilor.TV.VirtualRemote
{
    /// <summary>
    /// The pad states the channel list writes to the pad-shown key when it closes.
    /// </summary>
    static class PadStatesManager
    {
        public enum PadState
        {
            TopMenu,
        }
    }
}
