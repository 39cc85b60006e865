/*
 * Owns one native margin object through a handle: the constructor has WrapNativePolicyManager
 * create it, the four side properties read and write it through that handle, and Dispose destroys
 * it. GetMarginPtr exposes the handle for other native calls.
 */
using System;

namespace Tizen.TV.FLUX.Component
{
    using static Tizen.TV.FLUX.Component.FluxLogger;

    internal class NativeMargin : IDisposable
    {
        private IntPtr ptr;

        internal NativeMargin()
        {
            ptr = WrapNativePolicyManager.NewMargin();
        }

        internal IntPtr GetMarginPtr()
        {
            return ptr;
        }

        public void Dispose()
        {
            // Zeroing the handle after destroying makes a repeat Dispose do nothing rather than
            // destroy the object twice.
            if (ptr != IntPtr.Zero)
            {
                WrapNativePolicyManager.DestroyMargin(ptr);
                ptr = IntPtr.Zero;
            }
        }

        internal int? LeftMargin
        {
            get => WrapNativePolicyManager.GetLeftMargin(ptr);
            // Assigning null throws InvalidOperationException at the cast, here and in every
            // setter below.
            set => WrapNativePolicyManager.SetLeftMargin(ptr, (int)value);
        }

        internal int? RightMargin
        {
            get => WrapNativePolicyManager.GetRightMargin(ptr);
            set => WrapNativePolicyManager.SetRightMargin(ptr, (int)value);
        }

        internal int? TopMargin
        {
            get => WrapNativePolicyManager.GetTopMargin(ptr);
            set => WrapNativePolicyManager.SetTopMargin(ptr, (int)value);
        }

        internal int? BottomMargin
        {
            get => WrapNativePolicyManager.GetBottomMargin(ptr);
            set => WrapNativePolicyManager.SetBottomMargin(ptr, (int)value);
        }
    }
}
