using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Tizen.NUI;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// The TV functions of a NUI window: the keys it grabs (and how), whether it takes key events,
    /// and its native handle and resource id (one of each per window, given on first use).
    /// </summary>
    public static class TVWindow
    {
        private class WindowState
        {
            public readonly Dictionary<string, TVKeyGrabModes> Grabs = new Dictionary<string, TVKeyGrabModes>();
            public bool IgnoresKeys;
            public IntPtr Handle;
            public int ResourceId;
        }

        private static readonly Dictionary<Window, WindowState> windows = new Dictionary<Window, WindowState>();
        private static int lastResourceId;

        private static WindowState State(Window window)
        {
            if (window == null)
            {
                throw new ArgumentNullException(nameof(window));
            }
            lock (windows)
            {
                if (!windows.TryGetValue(window, out WindowState state))
                {
                    state = new WindowState
                    {
                        Handle = GCHandle.ToIntPtr(GCHandle.Alloc(window, GCHandleType.Weak)),
                        ResourceId = ++lastResourceId,
                    };
                    windows.Add(window, state);
                }
                return state;
            }
        }

        public static bool GrabKey(Window window, string keyName, TVKeyGrabModes mode)
        {
            if (string.IsNullOrEmpty(keyName))
            {
                return false;
            }
            State(window).Grabs[keyName] = mode;
            return true;
        }

        public static bool UnGrabKey(Window window, string keyName, TVKeyGrabModes mode)
        {
            return keyName != null && State(window).Grabs.Remove(keyName);
        }

        public static void IgnoreKeyEvent(Window window) => State(window).IgnoresKeys = true;

        public static IntPtr GetWindowHandle(Window window) => State(window).Handle;

        public static int GetResourceID(Window window) => State(window).ResourceId;
    }
}
