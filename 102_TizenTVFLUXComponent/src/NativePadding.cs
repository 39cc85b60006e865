/*
 * Owns one native padding object through a handle: the constructor has WrapNativePolicyManager
 * create it, the four side properties and All read and write it through that handle, and Dispose
 * destroys it. GetPaddingPtr exposes the handle for other native calls.
 */
using System;

namespace Tizen.TV.FLUX.Component
{
    using static Tizen.TV.FLUX.Component.FluxLogger;

    internal class NativePadding : IDisposable
    {
        private IntPtr ptr;

        internal NativePadding()
        {
            ptr = WrapNativePolicyManager.NewPadding();
        }

        internal IntPtr GetPaddingPtr()
        {
            return ptr;
        }

        public void Dispose()
        {
            // Once disposed, returning early keeps the native object from being destroyed a second
            // time.
            if (ptr == IntPtr.Zero)
            {
                return;
            }
            WrapNativePolicyManager.DestroyPadding(ptr);
            ptr = IntPtr.Zero;
        }

        internal int? Left
        {
            get => WrapNativePolicyManager.GetLeftPadding(ptr);
            // Assigning null throws InvalidOperationException at the cast; the same holds for
            // every setter in this class.
            set => WrapNativePolicyManager.SetLeftPadding(ptr, (int)value);
        }

        internal int? Right
        {
            get => WrapNativePolicyManager.GetRightPadding(ptr);
            set => WrapNativePolicyManager.SetRightPadding(ptr, (int)value);
        }

        internal int? Top
        {
            get => WrapNativePolicyManager.GetTopPadding(ptr);
            set => WrapNativePolicyManager.SetTopPadding(ptr, (int)value);
        }

        internal int? Bottom
        {
            get => WrapNativePolicyManager.GetBottomPadding(ptr);
            set => WrapNativePolicyManager.SetBottomPadding(ptr, (int)value);
        }

        internal int? All
        {
            // All uses its own native getter and setter rather than combining the four side calls.
            get => WrapNativePolicyManager.GetAllPadding(ptr);
            set => WrapNativePolicyManager.SetAllPadding(ptr, (int)value);
        }
    }
}
