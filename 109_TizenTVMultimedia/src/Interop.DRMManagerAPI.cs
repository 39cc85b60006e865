/*
 * Declares the native DRM manager calls. A session is created for a DRM type and sub-type, then
 * written to with SetData and read from with GetData through named data types. It is released by
 * its handle, while ReleaseDRMManager releases the manager itself.
 */
using System;
using System.Runtime.InteropServices;
using Tizen.TV.Multimedia;

internal static partial class Interop
{
    internal static partial class DRMManagerAPI
    {
        /// <summary>
        /// Marshalled as its int value; only success and the invalid-parameter code are named here.
        /// </summary>
        internal enum DMGRRet
        {
            DM_ERROR_NONE = 0,
            DM_ERROR_INVALID_PARAM = -1,
        }

        /// <summary>
        /// Sequential layout keeps param1 before param2, each the size of a native pointer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct SetDataParam
        {
            public nint param1;
            public nint param2;
        }

        /// <summary>
        /// Returns the session as a raw pointer, which SetData, GetData and ReleaseDRMSession take
        /// back as drmSession.
        /// </summary>
        [DllImport(Libraries.DRMManager, EntryPoint = "DMGRCreateDRMSession")]
        internal static extern nint CreateDRMSession(DRMType type, string drmSubType);

        [DllImport(Libraries.DRMManager, EntryPoint = "DMGRSetData")]
        internal static extern DMGRRet SetData(nint drmSession, string dataType, nint inputData);

        /// <summary>
        /// On return outputData holds a pointer written by the native side.
        /// </summary>
        [DllImport(Libraries.DRMManager, EntryPoint = "DMGRGetData")]
        internal static extern DMGRRet GetData(nint drmSession, string dataType, out nint outputData);

        [DllImport(Libraries.DRMManager, EntryPoint = "DMGRReleaseDRMSession")]
        internal static extern DMGRRet ReleaseDRMSession(nint drmSession);

        [DllImport(Libraries.DRMManager, EntryPoint = "DMGRReleaseDRMManager")]
        internal static extern void ReleaseDRMManager();

        /// <summary>
        /// The native result is read as a single byte (I1) instead of the default four-byte BOOL.
        /// </summary>
        [DllImport(Libraries.DRMManager, EntryPoint = "DMGRWaitForGetrightsCompleteCallback")]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool WaitForGetrightsCompleteCallback(out int drmHandle, uint len, nint psshData, nint param);
    }
}
