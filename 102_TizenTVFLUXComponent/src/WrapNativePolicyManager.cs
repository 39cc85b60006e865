/*
 * Declares the native policy library's entry points for margin and padding objects. These objects
 * live in native memory and are reached only through the IntPtr handles that the New* calls
 * return. A caller creates an object, reads or writes its sides, and frees it with the matching
 * Destroy* call.
 */
using System;
using System.Runtime.InteropServices;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The native layout policy library's margin and padding objects (NativeMargin, NativePadding):
    /// each is created by New*, read and written side by side and freed by Destroy*.
    /// </summary>
    internal static class WrapNativePolicyManager
    {
        /// <summary>
        /// The library is found by name at the first call; if it cannot be loaded, that call throws
        /// DllNotFoundException.
        /// </summary>
        private const string Library = "libflux-policy-manager.so";

        /// <summary>
        /// Nothing on the managed side frees this handle, so each handle must be passed to
        /// DestroyMargin exactly once.
        /// </summary>
        [DllImport(Library)]
        internal static extern IntPtr NewMargin();

        [DllImport(Library)]
        internal static extern void DestroyMargin(IntPtr margin);

        /// <summary>
        /// The margin getters and setters take only handles from NewMargin; padding handles belong
        /// to the padding calls.
        /// </summary>
        [DllImport(Library)]
        internal static extern int GetLeftMargin(IntPtr margin);

        [DllImport(Library)]
        internal static extern void SetLeftMargin(IntPtr margin, int value);

        [DllImport(Library)]
        internal static extern int GetRightMargin(IntPtr margin);

        [DllImport(Library)]
        internal static extern void SetRightMargin(IntPtr margin, int value);

        [DllImport(Library)]
        internal static extern int GetTopMargin(IntPtr margin);

        [DllImport(Library)]
        internal static extern void SetTopMargin(IntPtr margin, int value);

        [DllImport(Library)]
        internal static extern int GetBottomMargin(IntPtr margin);

        [DllImport(Library)]
        internal static extern void SetBottomMargin(IntPtr margin, int value);

        /// <summary>
        /// Padding handles follow the same ownership rule as margins: each one goes to
        /// DestroyPadding once.
        /// </summary>
        [DllImport(Library)]
        internal static extern IntPtr NewPadding();

        [DllImport(Library)]
        internal static extern void DestroyPadding(IntPtr padding);

        [DllImport(Library)]
        internal static extern int GetLeftPadding(IntPtr padding);

        [DllImport(Library)]
        internal static extern void SetLeftPadding(IntPtr padding, int value);

        [DllImport(Library)]
        internal static extern int GetRightPadding(IntPtr padding);

        [DllImport(Library)]
        internal static extern void SetRightPadding(IntPtr padding, int value);

        [DllImport(Library)]
        internal static extern int GetTopPadding(IntPtr padding);

        [DllImport(Library)]
        internal static extern void SetTopPadding(IntPtr padding, int value);

        [DllImport(Library)]
        internal static extern int GetBottomPadding(IntPtr padding);

        [DllImport(Library)]
        internal static extern void SetBottomPadding(IntPtr padding, int value);

        /// <summary>
        /// Side values cross as plain ints, with no conversion on the managed side.
        /// </summary>
        [DllImport(Library)]
        internal static extern int GetAllPadding(IntPtr padding);

        [DllImport(Library)]
        internal static extern void SetAllPadding(IntPtr padding, int value);
    }
}
