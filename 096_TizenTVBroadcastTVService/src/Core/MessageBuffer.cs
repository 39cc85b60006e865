/*
 * Wraps a native message buffer from the TV service library behind an IntPtr handle, moving byte
 * arrays in and out of it through P/Invoke. The default constructor creates and owns a buffer that
 * Dispose, Close or the finalizer destroys exactly once, while the IntPtr constructor only borrows
 * a handle. MarshalHelperProxy pushes serialized requests in with PushConcatenated and copies
 * replies out with GetFullBufferSize and ReadConcatenated.
 */
using Tizen.TV.Broadcast.TVService.Library;
using System;
using System.Runtime.InteropServices;

namespace Tizen.TV.Broadcast.TVService.Core
{
    internal class MessageBuffer : IDisposable
    {
        private IntPtr handle;
        public IntPtr Handle { get { return handle; } }


        [DllImport(Library.Library.TVSlibTVSFile)]
        static extern IntPtr TCMessageBuffer_Create();

        [DllImport(Library.Library.TVSlibTVSFile)]
        static extern void TCMessageBuffer_Destroy(IntPtr handle);

        [DllImport(Library.Library.TVSlibTVSFile)]
        public static extern bool TCMessageBuffer_PushConcatenated(IntPtr handle, uint sizeOfData, [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] byte[] pData);

        [DllImport(Library.Library.TVSlibTVSFile)]
        public static extern bool TCMessageBuffer_WriteConcatenated(IntPtr handle, uint sizeOfData, [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] byte[] pData, int offset);

        [DllImport(Library.Library.TVSlibTVSFile)]
        public static extern void TCMessageBuffer_ReadConcatenated(IntPtr handle, uint sizeOfData, [Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] byte[] pData, int offset);

        [DllImport(Library.Library.TVSlibTVSFile)]
        public static extern uint TCMessageBuffer_GetFullBufferSize(IntPtr handle);

        [DllImport(Library.Library.TVSlibTVSFile)]
        public static extern uint TCMessageBuffer_Print(IntPtr handle);

        private bool disposed = false;

        public MessageBuffer()
        {
            handle = TCMessageBuffer_Create();
        }

        /// <summary>
        /// Wraps an existing handle without taking ownership: marking it disposed up front makes
        /// Dispose and the finalizer skip TCMessageBuffer_Destroy, so whoever created the handle
        /// must release it.
        /// </summary>
        public MessageBuffer(IntPtr InputHandle)
        {
            handle = InputHandle;
            disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void Close()
        {
            Dispose();
        }

        ~MessageBuffer()
        {
            Dispose(false);
        }

        /// <summary>
        /// The native handle is destroyed on the finalizer path too, since it is unmanaged; zeroing
        /// it together with setting the flag keeps the destroy to a single call.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                }

                if (IntPtr.Zero != handle)
                {
                    MessageBuffer.TCMessageBuffer_Destroy(handle);
                    handle = IntPtr.Zero;
                }
                disposed = true;
            }
        }

        public void PushConcatenated(byte[] buffer)
        {
            MessageBuffer.TCMessageBuffer_PushConcatenated(handle, (uint)buffer.Length, buffer);
        }

        /// <summary>
        /// size is passed straight through, so buffer must hold at least size bytes.
        /// </summary>
        public void ReadConcatenated(byte[] buffer, int size, int offset)
        {
            MessageBuffer.TCMessageBuffer_ReadConcatenated(handle, (uint)size, buffer, offset);
        }

        public void WriteConcatenated(byte[] buffer, int offset)
        {
            MessageBuffer.TCMessageBuffer_WriteConcatenated(handle, (uint)buffer.Length, buffer, offset);
        }

        public uint GetFullBufferSize()
        {
            return MessageBuffer.TCMessageBuffer_GetFullBufferSize(handle);
        }
    } /* End of MessageBuffer*/
} /* End of namespace */
