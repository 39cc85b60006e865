/*
 * Declares native bindings to the Tizen media player library. They cover the library path, the
 * player error codes and states, the callback shapes the native side invokes, and extern functions
 * that operate on a player handle. player_create fills in the handle, every other call takes it,
 * and player_destroy releases it. Each function returns an int status, where zero
 * (TIZEN_ERROR_NONE) means success and any other value can be matched against PlayerError.
 */
using System;
using System.Runtime.InteropServices;
using Tizen.TV.Service.CoBA.Common;

internal static class Interop
{
    internal static class Libraries
    {
        /// <summary>
        /// DllImport loads the library from this absolute path on the device, so every extern below
        /// depends on the file existing there.
        /// </summary>
        public const string MMPlayerAPI = "/usr/lib/libcapi-media-player.so.0";
    }

    internal static class MMPlayerAPI
    {
        /// <summary>
        /// Values must equal the native error numbers, because ErrorCallback receives a PlayerError
        /// directly from native code. Player-specific codes are PLAYER_ERROR_CLASS OR'd with a
        /// small index; for example, SEEK_FAILED is -0x193FFE0 | 0x01, which gives -0x193FFDF.
        /// </summary>
        internal enum PlayerError
        {
            PLAYER_ERROR_NONE = TIZEN_ERROR_NONE,
            PLAYER_ERROR_OUT_OF_MEMORY = TIZEN_ERROR_OUT_OF_MEMORY,
            PLAYER_ERROR_INVALID_PARAMETER = TIZEN_ERROR_INVALID_PARAMETER,
            PLAYER_ERROR_NO_SUCH_FILE = TIZEN_ERROR_NO_SUCH_FILE,
            PLAYER_ERROR_INVALID_OPERATION = TIZEN_ERROR_INVALID_OPERATION,
            PLAYER_ERROR_FILE_NO_SPACE_ON_DEVICE = TIZEN_ERROR_FILE_NO_SPACE_ON_DEVICE,
            PLAYER_ERROR_FEATURE_NOT_SUPPORTED_ON_DEVICE = TIZEN_ERROR_NOT_SUPPORTED,
            PLAYER_ERROR_SEEK_FAILED = PLAYER_ERROR_CLASS | 0x01,
            PLAYER_ERROR_INVALID_STATE = PLAYER_ERROR_CLASS | 0x02,
            PLAYER_ERROR_NOT_SUPPORTED_FILE = PLAYER_ERROR_CLASS | 0x03,
            PLAYER_ERROR_INVALID_URI = PLAYER_ERROR_CLASS | 0x04,
            PLAYER_ERROR_SOUND_POLICY = PLAYER_ERROR_CLASS | 0x05,
            PLAYER_ERROR_CONNECTION_FAILED = PLAYER_ERROR_CLASS | 0x06,
            PLAYER_ERROR_VIDEO_CAPTURE_FAILED = PLAYER_ERROR_CLASS | 0x07,
            PLAYER_ERROR_DRM_EXPIRED = PLAYER_ERROR_CLASS | 0x08,
            PLAYER_ERROR_DRM_NO_LICENSE = PLAYER_ERROR_CLASS | 0x09,
            PLAYER_ERROR_DRM_FUTURE_USE = PLAYER_ERROR_CLASS | 0x0a,
            PLAYER_ERROR_DRM_NOT_PERMITTED = PLAYER_ERROR_CLASS | 0x0b,
            PLAYER_ERROR_RESOURCE_LIMIT = PLAYER_ERROR_CLASS | 0x0c,
            PLAYER_ERROR_PERMISSION_DENIED = TIZEN_ERROR_PERMISSION_DENIED,
        }
        /// <summary>
        /// The implicit values 0 to 4 must match the native state order, because player_get_state
        /// writes this enum through its out parameter.
        /// </summary>
        public enum PlayerState
        {
            PLAYER_STATE_NONE,      /**< None */
            PLAYER_STATE_IDLE,      /**< Idle */
            PLAYER_STATE_READY,     /**< Ready */
            PLAYER_STATE_PLAYING,   /**< Playing */
            PLAYER_STATE_PAUSED     /**< Paused */
        }

        public enum InterruptedCode
        {
            /// <summary>
            /// The explicit value 4 has to match the code the native library passes to
            /// InterruptedCallback.
            /// </summary>
            PLAYER_INTERRUPTED_BY_RESOURCE_CONFLICT = 4, /**< Resource conflict by other player or some media or call event */
        }
        /** Error code of player API*/

        public const int TIZEN_ERROR_PLAYER = -0x1940000;   /**< Media Player Errors */
        public const int TIZEN_ERROR_NONE = 0;  /* NO ERROR */
        public const int TIZEN_ERROR_OUT_OF_MEMORY = -12;   /**< Out of memory */
        public const int TIZEN_ERROR_INVALID_PARAMETER = -22;   /**< Invalid parameter */
        public const int TIZEN_ERROR_NO_SUCH_FILE = -2; /**< No such file or directory */
        public const int TIZEN_ERROR_INVALID_OPERATION = -38;   /**< Invalid operation */
        public const int TIZEN_ERROR_FILE_NO_SPACE_ON_DEVICE = -28; /**< No space left on device */
        public const int TIZEN_ERROR_NOT_SUPPORTED = -0x3FFFFFFE; /**< Not Supported */
        public const int TIZEN_ERROR_PERMISSION_DENIED = -13;   /**< Permission denied */
        public const int TIZEN_ERROR_BUFFER_SPACE = -105;   /**< There was no buffer space available for the requested operation*/

        /// <summary>
        /// The low bits of TIZEN_ERROR_PLAYER are zero, so OR here acts like addition: -0x1940000 |
        /// 0x20 gives -0x193FFE0.
        /// </summary>
        public const int PLAYER_ERROR_CLASS = TIZEN_ERROR_PLAYER | 0x20;  /**< Player class error*/
        /// <summary>
        /// Computed the same way: -0x1940000 | 0x1000 gives -0x193F000.
        /// </summary>
        public const int PLAYER_CUSTOM_ERROR_CLASS = TIZEN_ERROR_PLAYER | 0x1000; /**< Player custom class error*/

        /// <summary>
        /// Cdecl matches the native calling convention for callbacks. A delegate passed to native
        /// code must stay referenced on the managed side for as long as native code may call it, or
        /// the garbage collector can reclaim it. The IntPtr argument is the user data that is
        /// handed back.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void PreparedCallback(IntPtr data);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void CompletedCallback(IntPtr data);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void InterruptedCallback(InterruptedCode interruptedCode, IntPtr data);

        /// <summary>
        /// The error arrives already typed as PlayerError, so its value is only meaningful when it
        /// matches one of the members above.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void ErrorCallback(PlayerError errorCode, IntPtr data);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void BufferingCallback(int percent, IntPtr data);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void SeekCompletedCallback(IntPtr data);

        [DllImport(Libraries.MMPlayerAPI, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int player_create(out nint player);

        [DllImport(Libraries.MMPlayerAPI, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int player_destroy(nint player);

        [DllImport(Libraries.MMPlayerAPI, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int player_prepare(nint player);

        [DllImport(Libraries.MMPlayerAPI, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int player_unprepare(nint player);

        [DllImport(Libraries.MMPlayerAPI, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int player_set_uri(nint player, string uri);

        [DllImport(Libraries.MMPlayerAPI, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int player_start(nint player);

        [DllImport(Libraries.MMPlayerAPI, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int player_stop(nint player);

        [DllImport(Libraries.MMPlayerAPI, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int player_pause(nint player);

        [DllImport(Libraries.MMPlayerAPI, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int player_get_state(nint player, out PlayerState playerState);

        [DllImport(Libraries.MMPlayerAPI, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int player_set_looping(nint player, bool loopFlag);

        [DllImport(Libraries.MMPlayerAPI, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int player_set_mute(nint player, bool muteFlag);

        [DllImport(Libraries.MMPlayerAPI, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int player_is_looping(nint player, out bool loopFlag);

        [DllImport(Libraries.MMPlayerAPI, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int player_set_volume(nint player, float left, float right);
    }
}
