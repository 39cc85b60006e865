using Tizen.NUI;

namespace Tizen.TV.FLUX
{
    /// <summary>
    /// What the device supports that the components adapt to: the FLUX motions (on unless turned
    /// off), the screen reader (off unless turned on) and a portrait screen (the window is taller
    /// than wide). Initialize reads the motion switch from the environment (FLUX_ANIMATION=0 turns
    /// the motions off).
    /// </summary>
    internal static class FeatureManager
    {
        private static bool initialized = false;

        internal static bool IsSupportFluxAnimation { get; set; } = true;

        internal static bool IsSupportScreenReader { get; set; } = false;

        internal static void Initialize()
        {
            if (initialized)
            {
                return;
            }
            initialized = true;
            if (global::System.Environment.GetEnvironmentVariable("FLUX_ANIMATION") == "0")
            {
                IsSupportFluxAnimation = false;
            }
        }

        internal static bool IsPortrait()
        {
            Size2D size = Window.Instance.WindowSize;
            return size != null && size.Height > size.Width;
        }
    }
}
