// Stand-in for the Tizen platform's RPC port (Tizen.Applications.RPCPort.Port): one end of a
// connection between a proxy and a stub, a unix socket on this machine carrying length-prefixed
// parcels.
using System;
using System.IO;
using System.Net.Sockets;

namespace Tizen.Applications.RPCPort
{
    public class Port
    {
        public enum Type
        {
            Main,
            Callback
        }

        private readonly object _writeLock = new object();

        internal Port(Socket socket)
        {
            Socket = socket;
        }

        internal Socket Socket { get; }

        /// <summary>
        /// The folder of the ports' socket files: TV_RPCPORT_DIR, else "rpcport" in the temp folder.
        /// </summary>
        internal static string SocketPath(string appId, string portName)
        {
            string dir = Environment.GetEnvironmentVariable("TV_RPCPORT_DIR");
            if (string.IsNullOrEmpty(dir))
            {
                dir = Path.Combine(Path.GetTempPath(), "rpcport");
            }
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, appId + "." + portName + ".sock");
        }

        internal void Write(byte[] data)
        {
            byte[] frame = new byte[4 + data.Length];
            BitConverter.GetBytes(data.Length).CopyTo(frame, 0);
            data.CopyTo(frame, 4);
            lock (_writeLock)
            {
                int sent = 0;
                while (sent < frame.Length)
                {
                    sent += Socket.Send(frame, sent, frame.Length - sent, SocketFlags.None);
                }
            }
        }

        /// <summary>
        /// Blocks until one whole parcel has come; IOException when the other end closed.
        /// </summary>
        internal byte[] Read()
        {
            int length = BitConverter.ToInt32(ReadExactly(4), 0);
            return ReadExactly(length);
        }

        private byte[] ReadExactly(int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = Socket.Receive(buffer, read, count - read, SocketFlags.None);
                if (n == 0)
                {
                    throw new IOException("The port is closed");
                }
                read += n;
            }
            return buffer;
        }

        /// <summary>
        /// Waits until a parcel can be read; false when the other end closed or the port was shut.
        /// </summary>
        internal bool WaitReadable()
        {
            try
            {
                while (!Socket.Poll(200 * 1000, SelectMode.SelectRead))
                {
                }
                return Socket.Available > 0;
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
                return false;
            }
        }

        internal void Close()
        {
            try
            {
                Socket.Shutdown(SocketShutdown.Both);
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
            }
            Socket.Close();
        }
    }
}
