/*
 * Declares the native binder entry points. They cover getting a service manager, looking up,
 * registering and watching services, building local requests and replies, sending transactions
 * with or without a reply callback, and reading remote replies and requests. Native objects cross
 * as opaque IntPtr handles, which callers release with the matching unref or drop call. Parcel
 * data is written through a GBinderWriter struct and read through a GBinderReader struct. An init
 * call fills either struct by reference before the append or read calls use the same variable.
 * Callbacks are managed delegates turned into native function pointers.
 */
using System;
using System.Runtime.InteropServices;
using Tizen.TV.Android.Utils;

internal partial class Interop
{
    internal static partial class GBinder
    {
        /// <summary>
        /// The returned client handle is the first argument to the request and transact calls, and
        /// GBinderClientUnref releases it.
        /// </summary>
        [DllImport(Libraries.ConfigManager, EntryPoint = "au_gbinder_client_new")]
        internal static extern IntPtr GBinderClientNew(IntPtr remoteObject, string iface);

        /// <summary>
        /// status is passed by reference, so the native side can report a result code alongside the
        /// returned reply pointer. The reply is read through GBinderRemoteReplyInitReader and
        /// released with GBinderRemoteReplyUnref.
        /// </summary>
        [DllImport(Libraries.ConfigManager, EntryPoint = "au_gbinder_client_transact_sync_reply")]
        internal static extern IntPtr GBinderClientTransactSyncReply(IntPtr client, uint code, IntPtr localRequest, ref int status);

        [DllImport(Libraries.ConfigManager, EntryPoint = "au_gbinder_client_new_request")]
        internal static extern IntPtr GBinderClientNewRequest(IntPtr client);

        [DllImport(Libraries.ConfigManager, EntryPoint = "au_gbinder_local_object_drop")]
        internal static extern void GBinderLocalObjectDrop(IntPtr obj);

        [DllImport(Libraries.ConfigManager, EntryPoint = "au_gbinder_local_object_new_reply")]
        internal static extern IntPtr GBinderLocalObjectNewReply(IntPtr obj);

        /// <summary>
        /// With default marshaling, bool crosses as a 4-byte value in which zero means false.
        /// </summary>
        [DllImport(Libraries.ConfigManager, EntryPoint = "au_gbinder_local_reply_append_bool")]
        internal static extern IntPtr GBinderLocalReplyAppendBool(IntPtr reply, bool value);

        /// <summary>
        /// The parameter is unsigned, so a negative int must be cast before the call, which keeps
        /// its bit pattern. For example, -1 becomes 0xFFFFFFFF.
        /// </summary>
        [DllImport(Libraries.ConfigManager, EntryPoint = "au_gbinder_local_reply_append_int32")]
        internal static extern IntPtr GBinderLocalReplyAppendInt32(IntPtr reply, UInt32 value);

        [DllImport(Libraries.ConfigManager, EntryPoint = "au_gbinder_local_request_unref")]
        internal static extern void GBinderLocalRequestUnref(IntPtr request);

        /// <summary>
        /// writer is passed by reference so native code can fill in the caller's own struct. Later
        /// append calls must pass that same variable, not a copy.
        /// </summary>
        [DllImport(Libraries.ConfigManager, EntryPoint = "au_gbinder_local_request_init_writer")]
        internal static extern void GBinderLocalRequestInitWriter(IntPtr local_request, ref GBinderUtils.GBinderWriter writer);

        /// <summary>
        /// Bound to its own append_local_object entry point, separate from
        /// GBinderLocalRequestInitWriter.
        /// </summary>
        [DllImport(Libraries.ConfigManager, EntryPoint = "au_gbinder_local_request_append_local_object")]
        internal static extern IntPtr GBinderLocalRequestAppendLocalObject(IntPtr request, IntPtr obj);

        /// <summary>
        /// The int arrives through value and success through the 4-byte bool return. Check the
        /// return before trusting value. reader is passed by reference, so any position change
        /// stays in the caller's struct.
        /// </summary>
        [DllImport(Libraries.ConfigManager, EntryPoint = "au_gbinder_reader_read_int32")]
        internal static extern bool GBinderReaderReadInt32(ref GBinderUtils.GBinderReader reader, ref int value);

        /// <summary>
        /// The marshaler builds a managed string from the returned pointer, and a null native
        /// pointer yields null.
        /// </summary>
        [DllImport(Libraries.ConfigManager, EntryPoint = "au_gbinder_reader_read_string16")]
        internal static extern string GBinderReaderReadString16(ref GBinderUtils.GBinderReader reader);

        [DllImport(Libraries.ConfigManager, EntryPoint = "au_gbinder_remote_object_ref")]
        internal static extern IntPtr GBinderRemoteObjectRef(IntPtr obj);

        [DllImport(Libraries.ConfigManager, EntryPoint = "au_gbinder_remote_object_unref")]
        internal static extern void GBinderRemoteObjectUnref(IntPtr obj);

        /// <summary>
        /// The returned id is the key for GBinderRemoteObjectRemoveHandler. Native code keeps only
        /// a function pointer, so deathCb must stay referenced until that removal.
        /// </summary>
        [DllImport(Libraries.ConfigManager, EntryPoint = "au_gbinder_remote_object_add_death_handler")]
        internal static extern ulong GBinderRemoteObjectAddDeathHandler(IntPtr remoteObject, GBinderUtils.DeathHandler deathCb, IntPtr userData);

        [DllImport(Libraries.ConfigManager, EntryPoint = "au_gbinder_remote_object_remove_handler")]
        internal static extern void GBinderRemoteObjectRemoveHandler(IntPtr remoteObject, ulong handlerId);

        [DllImport(Libraries.ConfigManager, EntryPoint = "au_gbinder_remote_reply_unref")]
        internal static extern void GBinderRemoteReplyUnref(IntPtr remoteReply);

        [DllImport(Libraries.ConfigManager, EntryPoint = "au_gbinder_remote_reply_init_reader")]
        internal static extern void GBinderRemoteReplyInitReader(IntPtr reply, ref GBinderUtils.GBinderReader reader);

        [DllImport(Libraries.ConfigManager, EntryPoint = "au_gbinder_remote_request_init_reader")]
        internal static extern void GBinderRemoteRequestInitReader(IntPtr req, ref GBinderUtils.GBinderReader reader);

        /// <summary>
        /// The returned manager handle is the first argument of the other servicemanager calls, and
        /// GBinderServicemanagerUnref releases it.
        /// </summary>
        [DllImport(Libraries.ConfigManager, EntryPoint = "au_gbinder_servicemanager_new")]
        internal static extern IntPtr GBinderServicemanagerNew(string dev);

        /// <summary>
        /// callback and userData are handed to native code together. Keep the delegate referenced
        /// for as long as the returned local object exists.
        /// </summary>
        [DllImport(Libraries.ConfigManager, EntryPoint = "au_gbinder_servicemanager_new_local_object")]
        internal static extern IntPtr GBinderServicemanagerNewLocalObject(IntPtr serviceManager, string localInterfaceName, GBinderUtils.GBinderLocalTransactFunc callback, IntPtr userData);

        /// <summary>
        /// As with the client call, status comes back through the ref argument while the service
        /// object comes back as the return value.
        /// </summary>
        [DllImport(Libraries.ConfigManager, EntryPoint = "au_gbinder_servicemanager_get_service_sync")]
        internal static extern IntPtr GBinderServicemanagerGetServiceSync(IntPtr sm, string name, ref int status);

        [DllImport(Libraries.ConfigManager, EntryPoint = "au_gbinder_writer_append_int32")]
        internal static extern void GBinderWriterAppendInt32(ref GBinderUtils.GBinderWriter writer, UInt32 value);

        [DllImport(Libraries.ConfigManager, EntryPoint = "au_gbinder_writer_append_string16")]
        internal static extern void GBinderWriterAppendString16(ref GBinderUtils.GBinderWriter writer, string utf8);

        [DllImport(Libraries.ConfigManager, EntryPoint = "au_gbinder_client_unref")]
        internal static extern void GBinderClientUnref(IntPtr client);

        [DllImport(Libraries.ConfigManager, EntryPoint = "au_gbinder_servicemanager_unref")]
        internal static extern void GBinderServicemanagerUnref(IntPtr sm);

        [DllImport(Libraries.ConfigManager, EntryPoint = "au_gbinder_remote_object_is_dead")]
        internal static extern bool GBinderRemoteObjectIsDead(IntPtr obj);

        /// <summary>
        /// The ulong result is the id that GBinderServicemanagerRemoveHandler takes, and func must
        /// stay referenced until that call.
        /// </summary>
        [DllImport(Libraries.ConfigManager, EntryPoint = "au_gbinder_servicemanager_add_registration_handler")]
        internal static extern ulong GBinderServicemanagerAddRegistrationHandler(IntPtr self, string name, GBinderUtils.GBinderServicemanagerRegistrationFunc func, IntPtr data);

        [DllImport(Libraries.ConfigManager, EntryPoint = "au_gbinder_servicemanager_remove_handler")]
        internal static extern void GBinderServicemanagerRemoveHandler(IntPtr sm, ulong id);

        /// <summary>
        /// Both func and destroy become native function pointers, so both must stay referenced
        /// until native code is done with them. code and flag are unsigned 32-bit, and the ulong
        /// result is an id.
        /// </summary>
        [DllImport(Libraries.ConfigManager, EntryPoint = "au_gbinder_client_transact")]
        internal static extern ulong GBinderClientTransact(IntPtr client, UInt32 code, UInt32 flag, IntPtr req, GBinderUtils.GBinderClientReplyFunc func, GBinderUtils.GDestroyNotify destroy, IntPtr userData);

        [DllImport(Libraries.ConfigManager, EntryPoint = "au_gbinder_local_object_unref")]
        internal static extern void GBinderLocalObjectUnref(IntPtr obj);

        [DllImport(Libraries.ConfigManager, EntryPoint = "au_gbinder_reader_read_object")]
        internal static extern IntPtr GBinderReaderReadObject(ref GBinderUtils.GBinderReader reader);

        [DllImport(Libraries.ConfigManager, EntryPoint = "au_gbinder_writer_append_local_object")]
        internal static extern void GBinderWriterAppendLocalObject(ref GBinderUtils.GBinderWriter writer, IntPtr obj);

        /// <summary>
        /// The pid is returned as a signed int.
        /// </summary>
        [DllImport(Libraries.ConfigManager, EntryPoint = "au_gbinder_remote_request_sender_pid")]
        internal static extern int GBinderRemoteRequestSenderPid(IntPtr req);

        /// <summary>
        /// The interface name is returned as a managed string, or null if the native pointer is
        /// null.
        /// </summary>
        [DllImport(Libraries.ConfigManager, EntryPoint = "au_gbinder_remote_request_interface")]
        internal static extern string GBinderRemoteRequestInterface(IntPtr req);

        /// <summary>
        /// This fills writer by reference, the same way as the request writer, but for a local
        /// reply.
        /// </summary>
        [DllImport(Libraries.ConfigManager, EntryPoint = "au_gbinder_local_reply_init_writer")]
        internal static extern void GBinderLocalReplyInitWriter(IntPtr reply, ref GBinderUtils.GBinderWriter writer);

        [DllImport(Libraries.ConfigManager, EntryPoint = "au_gbinder_local_reply_append_string16")]
        internal static extern IntPtr GBinderLocalReplyAppendString16(IntPtr reply, string utf8);

        [DllImport(Libraries.ConfigManager, EntryPoint = "au_gbinder_local_request_append_int32")]
        internal static extern IntPtr GBinderLocalRequestAppendInt32(IntPtr req, UInt32 value);

        [DllImport(Libraries.ConfigManager, EntryPoint = "au_gbinder_local_request_append_string16")]
        internal static extern IntPtr GBinderLocalRequestAppendString16(IntPtr req, string utf8);
    }
}
