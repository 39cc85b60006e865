namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    /// <summary>
    /// The source codes the pads compare against (the same codes as the older overlay's SourceType in 141).
    /// </summary>
    public enum SourceType : int
    {
        Undefined = -1,
        TV = 0,
        HDMI1 = 13,
        HDMI2 = 14,
        HDMI3 = 15,
        HDMI4 = 16,
    }
}
