/*
 * Mirrors a 12-byte native call-result block and gives managed code a wrapper around its address.
 * A wrapper either adopts an existing native pointer without owning it, or allocates its own
 * 12-byte unmanaged block. In that second case it marks the block owned and registers itself in
 * NativeToManagedMap under the block's address. OutString reads the pointer stored at offset 0 of
 * the block as an ANSI string. Dispose removes the map entry and frees the block only when the
 * wrapper owns it.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;

internal static partial class Interop
{
    internal class CallResult : global::System.IDisposable
    {
        /// <summary>
        /// Offsets 0, 4 and 8 and the total size of 12 must match the native block byte for byte,
        /// because the wrapper reads fields by casting the raw address to this struct.
        /// </summary>
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Explicit, Size = 12)]
        [global::System.ComponentModel.Description("@So : libslive-dbus-proxy.so.0@Function : get_size_of_CallResult")]
        public struct Internal
        {
            [global::System.Runtime.InteropServices.FieldOffset(0)]
            public global::System.IntPtr OutString;

            [global::System.Runtime.InteropServices.FieldOffset(4)]
            public int OutLength;

            [global::System.Runtime.InteropServices.FieldOffset(8)]
            [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
            public bool bResult;

            [global::System.Runtime.InteropServices.DllImport("/usr/lib/libslive-provider.so.0.1", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.ThisCall,
                EntryPoint = "??0CallResult@@QAE@ABU0@@Z")]
            internal static extern global::System.IntPtr cctor_1(global::System.IntPtr instance, global::System.IntPtr _0);
        }

        /// <summary>
        /// True only when this wrapper allocated the block itself and so must free it in Dispose.
        /// </summary>
        protected bool __ownsNativeInstance;

        public global::System.IntPtr __Instance { get; protected set; }

        /// <summary>
        /// Shared across threads; Call in the bridge looks up a returned address here before it
        /// creates a new wrapper.
        /// </summary>
        public static readonly global::System.Collections.Concurrent.ConcurrentDictionary<global::System.IntPtr, CallResult> NativeToManagedMap = new global::System.Collections.Concurrent.ConcurrentDictionary<global::System.IntPtr, CallResult>();

        /// <summary>
        /// Wraps the address without copying, owning or registering it; a zero address leaves
        /// __Instance at zero.
        /// </summary>
        public static unsafe CallResult __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            return new CallResult((Internal*)native, skipVTables);
        }

        public static CallResult __CreateInstance(Internal native, bool skipVTables = false)
        {
            return new CallResult(native, skipVTables);
        }

        private static unsafe Internal* __CopyValue(Internal native)
        {
            var ptr = (Internal*)global::System.Runtime.InteropServices.Marshal.AllocHGlobal(12);
            *ptr = native;
            return ptr;
        }

        /// <summary>
        /// The chained constructor has already stored the copied address, so __Instance is set
        /// before this body marks it owned and registers it.
        /// </summary>
        private unsafe CallResult(Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            NativeToManagedMap[__Instance] = this;
        }

        protected unsafe CallResult(Internal* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new global::System.IntPtr(native);
        }

        public CallResult()
        {
            __Instance = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(12);
            __ownsNativeInstance = true;
            NativeToManagedMap[__Instance] = this;
        }

        /// <summary>
        /// Copies all 12 bytes, including the string pointer, so afterwards both wrappers point at
        /// the same string memory.
        /// </summary>
        public unsafe CallResult(Interop.CallResult _0)
        {
            __Instance = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(12);
            __ownsNativeInstance = true;
            NativeToManagedMap[__Instance] = this;
            *(Internal*) __Instance = *(Internal*) _0.__Instance;
        }

        /// <summary>
        /// The result string the native block points at, or null when it points at none.
        /// </summary>
        public unsafe string OutString
        {
            get
            {
                // PtrToStringAnsi returns null for a zero pointer, and RemoteCall relies on that
                // null to detect a missing result string.
                return global::System.Runtime.InteropServices.Marshal.PtrToStringAnsi(((Internal*)__Instance)->OutString);
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
        }

        protected virtual void Dispose(bool disposing)
        {
            NativeToManagedMap.TryRemove(__Instance, out var _);
            if (__ownsNativeInstance)
            {
                global::System.Runtime.InteropServices.Marshal.FreeHGlobal(__Instance);
                // Zeroing the address makes a second Dispose harmless, since FreeHGlobal ignores a
                // zero pointer.
                __Instance = global::System.IntPtr.Zero;
            }
        }
    }
}
