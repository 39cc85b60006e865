using System;
using System.Runtime.InteropServices;

namespace Tizen.TV.Service.AdAgent
{
     /// <summary>
     /// AdAgent response event callback.
     /// </summary>
     /// <since_tizen>9</since_tizen>
     [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
     public delegate bool MsgPortResponseCallback(IntPtr requestMsg, IntPtr response);

     /// <summary>
     /// This delegate is deprecated, please don't use it.
     /// </summary>
     /// <since_tizen>8</since_tizen>
     [Obsolete("This is deprecated, please don't use it.")]
     [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
     public delegate bool AdAgentResponseCallback(IntPtr category, IntPtr response);

     /// <summary>
     /// This delegate is deprecated, please don't use it.
     /// </summary>
     /// <since_tizen>8</since_tizen>
     [System.Obsolete("This is deprecated, please don't use it.")]
     [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
     public delegate void AdAgentRespCallback(string category, string response);

     /// <summary>
     /// This delegate is deprecated, please don't use it.
     /// </summary>
     /// <since_tizen>8</since_tizen>
     [System.Obsolete("This is deprecated, please don't use it.")]
     [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
     public delegate void AppCallbackDelegate(string InValue);
}
