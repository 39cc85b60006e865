// Stand-in for the Tizen platform's RPC parcel (Tizen.Applications.RPCPort.Parcel): values written
// in order into a buffer, sent whole through a Port and read back in the same order.
using System;
using System.IO;
using System.Text;

namespace Tizen.Applications.RPCPort
{
    /// <summary>
    /// Only int, bool, string and Bundle values can be written and read here, while the platform's
    /// parcel also carries other types such as bytes, shorts, longs, floats, doubles and arrays.
    /// </summary>
    public class Parcel : IDisposable
    {
        private readonly MemoryStream _stream;
        private readonly BinaryWriter _writer;
        private readonly BinaryReader _reader;

        public Parcel()
        {
            _stream = new MemoryStream();
            _writer = new BinaryWriter(_stream, Encoding.UTF8);
        }

        /// <summary>
        /// Receives the next parcel from the port (blocks until it comes).
        /// </summary>
        public Parcel(Port port)
        {
            if (port == null)
            {
                throw new InvalidIOException();
            }
            try
            {
                _stream = new MemoryStream(port.Read());
            }
            catch (Exception e) when (e is IOException || e is System.Net.Sockets.SocketException || e is ObjectDisposedException)
            {
                throw new InvalidIOException();
            }
            _reader = new BinaryReader(_stream, Encoding.UTF8);
        }

        public void Send(Port p)
        {
            if (p == null)
            {
                throw new InvalidIOException();
            }
            _writer.Flush();
            try
            {
                p.Write(_stream.ToArray());
            }
            catch (Exception e) when (e is System.Net.Sockets.SocketException || e is ObjectDisposedException)
            {
                throw new InvalidIOException();
            }
        }

        public void WriteInt(int b) => _writer.Write(b);

        public void WriteBool(bool b) => _writer.Write(b);

        public void WriteString(string b)
        {
            _writer.Write(b != null);
            if (b != null)
            {
                _writer.Write(b);
            }
        }

        public void WriteBundle(Bundle b) => WriteString(b?.Encode());

        public int ReadInt() => _reader.ReadInt32();

        public bool ReadBool() => _reader.ReadBoolean();

        public string ReadString() => _reader.ReadBoolean() ? _reader.ReadString() : null;

        public Bundle ReadBundle()
        {
            string raw = ReadString();
            return raw == null ? null : Bundle.Decode(raw);
        }

        public void Dispose()
        {
            _stream.Dispose();
        }
    }
}
