/*
 * Thin static wrappers over the native binder functions in Interop.GBinder, plus the struct and
 * delegate types those functions need. Each method forwards its arguments to the matching
 * Interop.GBinder function and returns its result unchanged, with no null checks, validation or
 * exceptions of its own. Objects are opaque IntPtr handles that flow from one call into the next:
 * a service manager yields remote objects, a remote object yields a client, and a client yields
 * requests that are then transacted. Replies and incoming requests are read through a
 * GBinderReader, and outgoing data is written through a GBinderWriter. Handler registrations
 * return UInt64 ids that are later given to the matching remove call.
 */
using System;
using System.Runtime.InteropServices;

namespace Tizen.TV.Android.Utils
{
    public class GBinderUtils
    {
        /// <summary>
        /// Whatever pointer native code returns is passed back, including zero, so callers check it
        /// before handing it to the other service-manager calls.
        /// </summary>
        static public IntPtr GBinderServicemanagerNew(string binderDeviceName)
        {
            IntPtr sm = Interop.GBinder.GBinderServicemanagerNew(binderDeviceName);
            return sm;
        }

        static public void GBinderServicemanagerUnref(IntPtr serviceManager)
        {
            Interop.GBinder.GBinderServicemanagerUnref(serviceManager);
        }

        static public IntPtr GBinderServicemanagerNewLocalObject(IntPtr serviceManager, string localInterfaceName, GBinderLocalTransactFunc callback,
            IntPtr userData)
        {
            IntPtr obj = Interop.GBinder.GBinderServicemanagerNewLocalObject(serviceManager, localInterfaceName, callback, userData);
            return obj;
        }

        /// <summary>
        /// status is passed by reference, so native code can overwrite it. Callers read it after
        /// the call together with the returned remote object pointer.
        /// </summary>
        static public IntPtr GBinderServicemanagerGetServiceSync(IntPtr sm, string name,
            ref int status)
        {
            IntPtr remoteObj = Interop.GBinder.GBinderServicemanagerGetServiceSync(sm, name, ref status);
            return remoteObj;
        }

        static public IntPtr GBinderClientNew(IntPtr remoteObject, string iface)
        {
            IntPtr client = Interop.GBinder.GBinderClientNew(remoteObject, iface);
            return client;
        }

        /// <summary>
        /// status comes back by reference, as in GBinderServicemanagerGetServiceSync. The returned
        /// reply pointer is the kind taken by GBinderRemoteReplyInitReader and
        /// GBinderRemoteReplyUnref.
        /// </summary>
        static public IntPtr GBinderClientTransactSyncReply(IntPtr client, uint code, IntPtr localRequest, ref int status)
        {
            IntPtr remoteReply = Interop.GBinder.GBinderClientTransactSyncReply(client, code, localRequest, ref status);
            return remoteReply;
        }

        static public IntPtr GBinderClientNewRequest(IntPtr client)
        {
            IntPtr request = Interop.GBinder.GBinderClientNewRequest(client);
            return request;
        }

        static public void GBinderLocalObjectDrop(IntPtr obj)
        {
            Interop.GBinder.GBinderLocalObjectDrop(obj);
        }

        static public IntPtr GBinderLocalObjectNewReply(IntPtr obj)
        {
            IntPtr reply = Interop.GBinder.GBinderLocalObjectNewReply(obj);
            return reply;
        }

        static public IntPtr GBinderLocalReplyAppendBool(IntPtr reply, bool value)
        {
            IntPtr status = Interop.GBinder.GBinderLocalReplyAppendBool(reply, value);
            return status;
        }

        /// <summary>
        /// Takes a uint and forwards it to the 32-bit append function, so callers with signed
        /// values must cast. A cast of -1, for example, arrives as 4294967295.
        /// </summary>
        static public IntPtr GBinderLocalReplyAppendInt(IntPtr reply, uint value)
        {
            IntPtr status = Interop.GBinder.GBinderLocalReplyAppendInt32(reply, value);
            return status;
        }

        static public void GBinderLocalRequestUnref(IntPtr request)
        {
            Interop.GBinder.GBinderLocalRequestUnref(request);
        }

        /// <summary>
        /// writer is passed by ref so native code fills the struct in place. That same struct is
        /// then passed by ref to the GBinderWriterAppend calls, which work on it.
        /// </summary>
        static public void GBinderLocalRequestInitWriter(IntPtr local_request, ref GBinderWriter writer)
        {
            Interop.GBinder.GBinderLocalRequestInitWriter(local_request, ref writer);
        }

        static public IntPtr GBinderLocalRequestAppendLocalObject(IntPtr request, IntPtr obj)
        {
            IntPtr status = Interop.GBinder.GBinderLocalRequestAppendLocalObject(request, obj);
            return status;
        }

        /// <summary>
        /// value is written through the ref, and the bool is the native result, passed back
        /// unchanged.
        /// </summary>
        static public bool GBinderReaderReadInt(ref GBinderReader reader, ref int value)
        {
            bool status = Interop.GBinder.GBinderReaderReadInt32(ref reader, ref value);
            return status;
        }

        static public string GBinderReaderReadString16(ref GBinderReader reader)
        {
            string str = Interop.GBinder.GBinderReaderReadString16(ref reader);
            return str;
        }

        static public IntPtr GBinderRemoteObjectRef(IntPtr obj)
        {
            IntPtr remoteObj = Interop.GBinder.GBinderRemoteObjectRef(obj);
            return remoteObj;
        }

        static public void GBinderRemoteObjectUnref(IntPtr obj)
        {
            Interop.GBinder.GBinderRemoteObjectUnref(obj);
        }

        /// <summary>
        /// The returned id is what GBinderRemoteObjectRemoveHandler expects. deathCb must stay
        /// referenced from managed code while it is registered, since native code holds only a
        /// function pointer to it.
        /// </summary>
        static public UInt64 GBinderRemoteObjectAddDeathHandler(IntPtr remoteObject,
            DeathHandler deathCb, IntPtr userData)
        {
           UInt64 handlerId = Interop.GBinder.GBinderRemoteObjectAddDeathHandler(
                remoteObject, deathCb, userData);
           return handlerId;
        }

        static public void GBinderRemoteObjectRemoveHandler(IntPtr remoteObject, UInt64 handlerId)
        {
            Interop.GBinder.GBinderRemoteObjectRemoveHandler(remoteObject, handlerId);
        }

        static public void GBinderRemoteReplyUnref(IntPtr remoteReply)
        {
            Interop.GBinder.GBinderRemoteReplyUnref(remoteReply);
        }

        static public void GBinderRemoteReplyInitReader(IntPtr reply, ref GBinderReader reader)
        {
            Interop.GBinder.GBinderRemoteReplyInitReader(reply, ref reader);
        }

        static public void GBinderRemoteRequestInitReader(IntPtr req, ref GBinderReader reader)
        {
            Interop.GBinder.GBinderRemoteRequestInitReader(req, ref reader);
        }

        static public void GBinderWriterAppendInt(ref GBinderWriter writer, uint value)
        {
            Interop.GBinder.GBinderWriterAppendInt32(ref writer, value);
        }

        static public void GBinderWriterAppendString16(ref GBinderWriter writer, string utf8)
        {
            Interop.GBinder.GBinderWriterAppendString16(ref writer, utf8);
        }

        static public void GBinderClientUnref(IntPtr client)
        {
            Interop.GBinder.GBinderClientUnref(client);
        }

        static public bool GBinderRemoteObjectIsDead(IntPtr obj)
        {
            bool value = Interop.GBinder.GBinderRemoteObjectIsDead(obj);
            return value;
        }

        /// <summary>
        /// Follows the same pattern as the death handler: the id goes to
        /// GBinderServicemanagerRemoveHandler, and func must be kept referenced until then.
        /// </summary>
        static public UInt64 GBinderServicemanagerAddRegistrationHandler(IntPtr self, string name,
            GBinderServicemanagerRegistrationFunc func, IntPtr data)
        {
            UInt64 id = Interop.GBinder.GBinderServicemanagerAddRegistrationHandler(
                self, name, func, data);
            return id;
        }

        static public void GBinderServicemanagerRemoveHandler(IntPtr sm, UInt64 id)
        {
            Interop.GBinder.GBinderServicemanagerRemoveHandler(sm, id);
        }

        /// <summary>
        /// Unlike GBinderClientTransactSyncReply, the reply arrives through func rather than a
        /// return value, and destroy is the second callback given to native code. Both delegates
        /// must remain referenced while native code may call them.
        /// </summary>
        static public UInt64 GBinderClientTransact(IntPtr client, uint code, uint flag, IntPtr req, GBinderClientReplyFunc func,
            GDestroyNotify destroy, IntPtr userData)
        {
            UInt64 id = Interop.GBinder.GBinderClientTransact(
                client, code, flag, req, func, destroy, userData);
            return id;
        }

        static public void GBinderLocalObjectUnref(IntPtr obj)
        {
            Interop.GBinder.GBinderLocalObjectUnref(obj);
        }

        static public IntPtr GBinderReaderReadObject(ref GBinderReader reader)
        {
            IntPtr obj = Interop.GBinder.GBinderReaderReadObject(ref reader);
            return obj;
        }

        static public void GBinderWriterAppendLocalObject(ref GBinderWriter writer, IntPtr obj)
        {
            Interop.GBinder.GBinderWriterAppendLocalObject(ref writer, obj);
        }

        static public int GBinderRemoteRequestSenderPid(IntPtr req)
        {
            int ret = Interop.GBinder.GBinderRemoteRequestSenderPid(req);
            return ret;
        }

        static public string GBinderRemoteRequestInterface(IntPtr req)
        {
            string ret = Interop.GBinder.GBinderRemoteRequestInterface(req);
            return ret;
        }

        static public void GBinderLocalReplyInitWriter(IntPtr reply, ref GBinderWriter writer)
        {
            Interop.GBinder.GBinderLocalReplyInitWriter(reply, ref writer);
        }

        static public IntPtr GBinderLocalReplyAppendString16(IntPtr reply, string utf8)
        {
            IntPtr ret = Interop.GBinder.GBinderLocalReplyAppendString16(reply, utf8);
            return ret;
        }

        static public IntPtr GBinderLocalRequestAppendInt(IntPtr req, uint value)
        {
            IntPtr ret = Interop.GBinder.GBinderLocalRequestAppendInt32(req, value);
            return ret;
        }

        static public IntPtr GBinderLocalRequestAppendString16(IntPtr req, string utf8)
        {
            IntPtr ret = Interop.GBinder.GBinderLocalRequestAppendString16(req, utf8);
            return ret;
        }

        /// <summary>
        /// Opaque reader state made of six pointer-sized slots laid out inline: 48 bytes in a
        /// 64-bit process and 24 in a 32-bit one.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct GBinderReader
        {
            /// <summary>
            /// SizeConst fixes the marshaled length at six pointer elements.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            internal IntPtr[] d;
        }

        /// <summary>
        /// Writer state, marshaled the same way with four pointer-sized slots: 32 bytes on 64-bit
        /// and 16 on 32-bit.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct GBinderWriter
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            internal IntPtr[] d;
        }

        /// <summary>
        /// Cdecl makes the marshaled function pointer use the C calling convention expected by
        /// native callers. The returned IntPtr goes back to native code as the callback's result.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate IntPtr GBinderLocalTransactFunc(IntPtr localObject,
                            IntPtr remoteRequest, uint code, uint flags,
                            IntPtr status, IntPtr userData);

        /// <summary>
        /// Callback types are marshaled as Cdecl function pointers, so every instance handed to
        /// native code must outlive its registration.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void DeathHandler(IntPtr remoteObject,
                                                  IntPtr userData);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void GBinderClientReplyFunc(IntPtr client, IntPtr reply,
                            int status, IntPtr userData);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void GBinderServicemanagerRegistrationFunc(IntPtr sm, string name,
                            IntPtr userData);

        /// <summary>
        /// Takes only the userData pointer, as the destroy callback passed to
        /// GBinderClientTransact.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void GDestroyNotify(IntPtr userData);
    }
}
