using System;
using Tizen.NUI;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// The TV functions of a NUI window (key grabs, key events, native handle and resource id):
    /// they hand on to FLUX's TVWindow, so that a window has one state whichever name its code uses.
    /// </summary>
    public static class TVWindow
    {
        private static FLUX.TVKeyGrabModes Mode(TVKeyGrabModes mode) => (FLUX.TVKeyGrabModes)(int)mode;

        public static bool GrabKey(Window window, string keyName, TVKeyGrabModes mode) => FLUX.TVWindow.GrabKey(window, keyName, Mode(mode));

        public static bool UnGrabKey(Window window, string keyName, TVKeyGrabModes mode) => FLUX.TVWindow.UnGrabKey(window, keyName, Mode(mode));

        public static void IgnoreKeyEvent(Window window) => FLUX.TVWindow.IgnoreKeyEvent(window);

        public static IntPtr GetWindowHandle(Window window) => FLUX.TVWindow.GetWindowHandle(window);

        public static int GetResourceID(Window window) => FLUX.TVWindow.GetResourceID(window);
    }
}
