/*
 * Keeps each window's TV state in a static dictionary that State fills on first use, so the grab,
 * key-event, handle and resource-id functions all share one record per window. GrabKey records a
 * mode per key name, and re-grabbing a key replaces its mode. The list functions call GrabKey or
 * UnGrabKey once per key and AND the results. GetWindowUnitSize works from the window's pixel size
 * instead of this state.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Tizen.NUI;

namespace Tizen.TV.FLUX
{
    /// <summary>
    /// FLUX's TV window functions: the keys each window grabs (and how), whether it takes key
    /// events, its handle and resource id, and its size in FLUX units.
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
        /// <summary>
        /// Pre-incremented in State, so the first window seen gets id 1 and the second gets 2.
        /// </summary>
        private static int lastResourceId;

        private static WindowState State(Window window)
        {
            // A null window throws here, except in GrabKey and UnGrabKey when the key check
            // returns first.
            if (window == null)
            {
                throw new ArgumentNullException(nameof(window));
            }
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

        public static bool GrabKey(Window window, string keyName, TVKeyGrabModes mode)
        {
            // A null or empty key returns false before State runs, so nothing is recorded and a
            // null window does not throw.
            if (string.IsNullOrEmpty(keyName))
            {
                return false;
            }
            State(window).Grabs[keyName] = mode;
            return true;
        }

        public static bool UnGrabKey(Window window, string keyName, TVKeyGrabModes mode = TVKeyGrabModes.Shared)
        {
            // The mode is ignored. The result is false for a null key or for a key this window
            // never grabbed.
            return keyName != null && State(window).Grabs.Remove(keyName);
        }

        public static bool GrabKeyList(Window window, List<string> keyNames, TVKeyGrabModes mode = TVKeyGrabModes.Shared)
        {
            bool all = true;
            foreach (string key in keyNames)
            {
                // &= does not short-circuit, so every key is still tried after a failure. For
                // ["A", "", "B"], A and B are grabbed and the result is false.
                all &= GrabKey(window, key, mode);
            }
            return all;
        }

        public static bool UnGrabKeyList(Window window, List<string> keyNames)
        {
            bool all = true;
            foreach (string key in keyNames)
            {
                all &= UnGrabKey(window, key);
            }
            return all;
        }

        // The key lists with a grab mode per key (the home presentation's, 072).
        public static bool GrabKeyList(Window window, List<KeyValuePair<string, TVKeyGrabModes>> keys)
        {
            bool all = true;
            foreach (var key in keys)
            {
                all &= GrabKey(window, key.Key, key.Value);
            }
            return all;
        }

        public static bool UnGrabKeyList(Window window, List<KeyValuePair<string, TVKeyGrabModes>> keys)
        {
            bool all = true;
            foreach (var key in keys)
            {
                all &= UnGrabKey(window, key.Key, key.Value);
            }
            return all;
        }


        public static void IgnoreKeyEvent(Window window) => State(window).IgnoresKeys = true;

        public static void ReceiveKeyEvent(Window window) => State(window).IgnoresKeys = false;

        public static IntPtr GetWindowHandle(Window window) => State(window).Handle;

        public static int GetResourceID(Window window) => State(window).ResourceId;

        public static UnitSize GetWindowUnitSize(Window window)
        {
            Size2D size = window.WindowSize;
            // Width and height are converted separately, each through PixelToUnit.
            return new UnitSize(DisplayMetrics.Instance.PixelToUnit(size.Width), DisplayMetrics.Instance.PixelToUnit(size.Height));
        }

        /// <summary>
        /// Whether a newer key event is waiting behind the current one; the stand-in loop delivers
        /// each key as it reads it, so none is ever waiting and the stamps stay as given.
        /// </summary>
        public static bool CheckNotArrivedKeyEvent(Window window, ref uint currentKeyTimeStamp, ref int currentKeyCode, ref uint newKeyTimeStamp, ref int newKeyCode)
        {
            return false;
        }
    }
}
