using Tizen.NUI;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Window geometry for the TV's screen modes.
    /// </summary>
    internal static class WindowGeometryManager
    {
        /// <summary>
        /// A window shown in a virtual screen: fitted to the virtual screen's size.
        /// </summary>
        public class VirtualScreen
        {
            private static VirtualScreen instance;

            public static VirtualScreen Instance => instance ?? (instance = new VirtualScreen());

            /// <summary>
            /// Resizes the window to width x height; with followRatio the window keeps its aspect
            /// ratio and takes the largest size that fits. False (nothing changed) for no window or
            /// an empty size.
            /// </summary>
            public bool CalculateWindowGeometry(Tizen.NUI.Window window, int width, int height, bool followRatio)
            {
                if (window == null || width <= 0 || height <= 0)
                {
                    return false;
                }
                Size2D current = window.WindowSize;
                if (followRatio && current.Width > 0 && current.Height > 0)
                {
                    float scale = System.Math.Min((float)width / current.Width, (float)height / current.Height);
                    width = (int)(current.Width * scale);
                    height = (int)(current.Height * scale);
                }
                window.WindowSize = new Size2D(width, height);
                return true;
            }
        }
    }
}
