/*
 * Holds one request stream and one reply stream for a single call. Serialize writes an object into
 * the input stream, GetInputStream takes its bytes for sending, SerOutputStream loads reply bytes
 * into the output stream, and Deserialize reads them into an existing object. Serializer and
 * Deserializer each dispose the stream they are handed, so each direction supports one Serialize
 * or Deserialize per Formatter; ToArray on a disposed MemoryStream still returns its contents,
 * which GetInputStream relies on.
 */
using System;
using System.IO;

namespace Tizen.TV.Broadcast.TVService.Core
{
    internal class Formatter : IDisposable
    {
        /// <summary>
        /// Stored in the top 6 bits of every node header; leaves carry raw bytes and branches carry
        /// child nodes.
        /// </summary>
        internal enum TreeNodeType : Int16
        {
            LeafFixed = 0x0000,
            LeafVariable = 0x0001,
            BranchList = 0x0002,
            BranchMap = 0x0003,
        };

        MemoryStream inputStream;
        MemoryStream outputStream;
        private bool disposed = false;

        internal Formatter()
        {
            inputStream = new MemoryStream();
            outputStream = new MemoryStream();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        internal virtual void Dispose(bool disposing)
        {
            if(disposed)
            {
               return;
            }

            if (disposing)
            {
            }

            if(inputStream != null)
            {
                Logger.Debug("inputStream");
                inputStream.Dispose();
                inputStream = null;
            }

            if(outputStream != null)
            {
                Logger.Debug("outputStream");
                outputStream.Dispose();
                outputStream = null;
            }

            disposed = true;
        }

        ~Formatter()
        {
            Dispose(false);
        }

        internal byte[] GetInputStream()
        {
            return inputStream.ToArray();
        }

        /// <summary>
        /// Appends the bytes, then rewinds to 0 so a later Deserialize starts at the first byte.
        /// </summary>
        internal void SerOutputStream(byte[] buffer, int offset, int count)
        {
            outputStream.Write(buffer, offset, count);
            outputStream.Position = 0;
        }

        internal byte[] GetOutputStream()
        {
            return outputStream.ToArray();
        }

        internal void Serialize(global::Tizen.TV.Broadcast.TVService.Types.TagAttribute attr, object obj)
        {
            using (Serializer serializer = new Serializer(inputStream))
            {
                serializer.Serialize(attr, obj);
            }
        }

        internal void Deserialize(object obj)
        {
            using(Deserializer deserializer = new Deserializer(outputStream))
            {
                deserializer.Deserialize(obj);
            }
        }

        /// <summary>
        /// Appends the input bytes to the output stream and rewinds it for reading, so a serialized
        /// object can be read back without any IPC.
        /// </summary>
        internal void CopyStreamFromInputToOutput()
        {
            for(int i = 0; i < inputStream.Length; i++)
            {
                outputStream.WriteByte(((MemoryStream)this.inputStream).ToArray()[i]);
            }
            outputStream.Position = 0;
        }
    } /* End of Formatter */
} /* End of namespace */
