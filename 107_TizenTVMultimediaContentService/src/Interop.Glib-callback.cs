using System;
using System.Runtime.InteropServices;

namespace Tizen.TV.Multimedia.ContentService
{
    /// <summary>
    /// Callback for share status.
    /// </summary>
    /// <param name="pUserData">user parameters</param>
    /// <param name="share">Share Handle</param>
    /// <param name="eventtype">for media list updated</param>
    /// <param name="pShareStatus">Share Result</param>
    /// <returns>return True if succeed</returns>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate bool ShareNetCompleteCB(IntPtr pUserData, ShareHandle share, EventType eventtype, IntPtr pShareStatus);

    /// <summary>
    /// Callback for request list.
    /// </summary>
    /// <param name="pUserData">user parameters</param>
    /// <param name="agent">contents agents</param>
    /// <param name="eventtype">for media list updated</param>
    /// <param name="nHandle">operation result</param>
    /// <param name="szData">meta data handle</param>
    /// <returns>return True if succeed</returns>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate bool ListCompleteCB(IntPtr pUserData, AgentHandle agent, EventType eventtype, int nHandle, string szData);

    /// <summary>
    /// callback for request list
    /// </summary>
    /// <param name="pUserData">user parameters</param>
    /// <param name="agent">contents agents</param>
    /// <param name="eventtype">for request list</param>
    /// <param name="nHandle">operation result</param>
    /// <param name="szData">meta data handle</param>
    /// <returns>return True if succeed</returns>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate bool RequestListCompleteCB(IntPtr pUserData, ContentAgent agent, EventType eventtype, int nHandle, string szData);


    /// <summary>
    /// ContentAgent request thumbnail callback.
    /// </summary>
    /// <param name="result">ThumbnailResult</param>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate bool RequestThumbnailCB(ThumbnailResult result);

    /// <summary>
    /// ContentAgent request folder thumbnail callback.
    /// </summary>
    /// <param name="pUserData">user data</param>
    /// <param name="agent">FolderThumbHandle</param>
    ///  <param name="szData">Folder Thumb Result</param>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate bool FolderThumbCB(IntPtr pUserData, FolderThumbHandle agent, string szData);

    /// <summary>
    /// ContentAgent request list callback.
    /// </summary>
    /// <param name="user_data">user data</param>
    /// <param name="nPos">nPos</param>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate bool GetDlnaBookmarkCB(IntPtr user_data, int nPos);

    /// <summary>
    /// Cdecl must match the native caller or the stack is unbalanced. thumb_result arrives as a raw
    /// pointer and must be converted, for example with Marshal.PtrToStructure, before its fields
    /// are read. The delegate instance must stay referenced for as long as native code may call it,
    /// or the garbage collector can free it while the callback is still registered.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int ThumbFunc(int error_code, IntPtr thumb_result, IntPtr user_data);

    /// <summary>
    /// storages is passed by reference, so the native side reads and can overwrite the caller's
    /// StorageHandle in place. Keep the delegate alive while registered, as with the other
    /// callbacks.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void StoragesNotificationCB(IntPtr user_data, StorageEvent eventtype, ref StorageHandle storages);
}
