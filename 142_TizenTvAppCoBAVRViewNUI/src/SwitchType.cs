namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    /// <summary>
    /// Switch values stored by LaunchCountMemory.SetSwitch; the default, 0, plays the entry animation.
    /// </summary>
    enum SwitchType
    {
        LAUNCH_SWITCH_DEFAULT = 0,
    }
}
