using System;
using System.Runtime.InteropServices;

namespace Tizen.TV.Multimedia.ContentService
{
    /// <summary>
    /// Device type of a share source or destination; the extended types are in ExtendDevType.
    /// </summary>
    public enum DevType : int
    {
        None = 0,
    }

    /// <summary>
    /// Class of a storage device.
    /// </summary>
    public enum DeviceClass : int
    {
        None = 0,
    }

    /// <summary>
    /// Encoding of a key frame.
    /// </summary>
    public enum EncodingType : int
    {
        None = 0,
    }

    /// <summary>
    /// The result a thumbnail request hands to its RequestThumbnailCB.
    /// </summary>
    public class ThumbnailResult
    {
    }

    /// <summary>
    /// Callback for the DLNA service start and stop.
    /// </summary>
    /// <param name="user_data">user data</param>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void DlnaInitCB(IntPtr user_data);

    /// <summary>
    /// Callback for a device check.
    /// </summary>
    /// <param name="pUserData">user parameters</param>
    /// <param name="device">Device check handle</param>
    /// <param name="eventtype">check result</param>
    /// <returns>return True if succeed</returns>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate bool DeviceCheckCB(IntPtr pUserData, DeviceCheckHandle device, EventType eventtype);
}
