using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Native ESAppInfo for ES.
    /// Implementation must match native interface ESAppInfo.
    /// </summary>
    [Description("@So : libesplusplayer.so@Function : get_size_of_esplusplayer_app_info")]
    [StructLayout(LayoutKind.Sequential)]
    internal struct NativeESAppInfo
    {
        /// <summary>
        /// PkgID.
        /// </summary>
        public IntPtr id;

        /// <summary>
        /// Version number.
        /// </summary>
        public IntPtr version;

        /// <summary>
        /// Application name or title.
        /// </summary>
        public IntPtr type;
    }
}
