using System;
using System.Runtime.InteropServices;
using static Interop;

namespace Tizen.TV.Multimedia.Aifw.Core
{
    /// <summary>
    /// Represents the RgbData class.
    /// </summary>
    public class RgbData
    {
        /// <summary>
        /// The native_unmanaged_rgb_data_ of RGB data.
        /// </summary>
        private readonly RgbDataSafeHandle native_unmanaged_rgb_data_;

        /// <summary>
        /// The native rgb data.
        /// </summary>
        private NativeRgbData? native_rgb_data_ = null;

        /// <summary>
        /// Initializes a new instance of the RgbData class.
        /// </summary>
        /// <param name="rgbdata">The RGB data.</param>
        /// <param name="nb_rgbdata">The nb_rgbdata.</param>
        internal RgbData(IntPtr rgbdata, int nb_rgbdata)
        {
            Log.Info(LogTag, "RgbData ctor");
            // The safe handle takes ownership of the native pointer, so finalization releases it
            // through DeleteNativeRgbData with the same count.
            native_unmanaged_rgb_data_ = new RgbDataSafeHandle(rgbdata, nb_rgbdata);

            // A zero pointer, as passed by NullRgbData, leaves the struct copy unset, so nothing
            // is read from native memory.
            if (rgbdata != IntPtr.Zero)
            {
                // This is a one-time copy of the native struct header; later changes made natively
                // to the header are not seen here.
                native_rgb_data_ = Marshal.PtrToStructure<NativeRgbData>(rgbdata);
            }
        }

        /// <summary>
        /// Gets the RGB data.
        /// </summary>
        /// <returns>RGB data.</returns>
        public IntPtr GetBuffer()
        {
            // An invalid handle means the struct copy was never read, so the buffer field must not
            // be accessed.
            if (native_unmanaged_rgb_data_.IsInvalid)
                return IntPtr.Zero;
            else
                return native_rgb_data_.Value.buffer;
        }

        /// <summary>
        /// Whether the handle is invalid.
        /// </summary>
        public bool IsInvalid()
        {
            return native_unmanaged_rgb_data_.IsInvalid;
        }

        /// <summary>
        /// The log tag.
        /// </summary>
        internal static readonly string LogTag = "Tizen.Multimedia.Aifw.Core";
    }

    /// <summary>
    /// A placeholder result with a zero handle; IsInvalid is true and GetBuffer returns
    /// IntPtr.Zero.
    /// </summary>
    internal class NullRgbData : RgbData
    {
        /// <summary>
        /// The NullRgbData constructor.
        /// </summary>
        internal NullRgbData() : base(IntPtr.Zero, 0)
        {
        }
    }


    /// <summary>
    /// Represents the RgbData's Safe Handle class.
    /// </summary>
    internal class RgbDataSafeHandle : SafeHandle
    {
        /// <summary>
        /// The log tag.
        /// </summary>
        internal static readonly string LogTag = "Tizen.Multimedia.Aifw.Core";

        /// <summary>
        /// The nb_rgbdata.
        /// </summary>
        private int nb_rgbdata_ = 0;

        /// <summary>
        /// Initializes a new instance of the RgbDataSafeHandle class.
        /// </summary>
        internal RgbDataSafeHandle(IntPtr rgbdata, int nb_rgbdata) : base(IntPtr.Zero, true)
        {
            // The count is kept so ReleaseHandle can pass the same element count that the native
            // delete expects.
            nb_rgbdata_ = nb_rgbdata;
            SetHandle(rgbdata);
        }

        /// <summary>
        /// Gets the invalid handle value.
        /// </summary>
        public override bool IsInvalid
        {
            get
            {
                // Only a zero pointer counts as invalid, so SafeHandle skips ReleaseHandle for
                // NullRgbData instances.
                return handle == IntPtr.Zero;
            }
        }

        /// <summary>
        /// Releases the handle.
        /// </summary>
        protected override bool ReleaseHandle()
        {
            NativeCommon.DeleteNativeRgbData(handle, nb_rgbdata_);
            // The handle is cleared after deletion, so the pointer is not reused after it has been
            // freed.
            SetHandle(IntPtr.Zero);
            return true;
        }
    }
}
