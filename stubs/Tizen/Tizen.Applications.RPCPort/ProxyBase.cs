// Stand-in for the Tizen platform's RPC proxy (Tizen.Applications.RPCPort.ProxyBase): Connect
// opens the main and the callback port to the stub of (appid, port) on this machine (its unix
// socket, see Port) and reports on a thread of its own: OnConnectedEvent, OnRejectedEvent when no
// stub listens there, OnReceivedEvent for each parcel on the callback port, OnDisconnectedEvent when
// the stub goes away.
using System;
using System.Net.Sockets;
using System.Threading;

namespace Tizen.Applications.RPCPort
{
    /// <summary>
    /// Connect returns at once, and a background thread does the work: it opens the main port, then
    /// the callback port, each greeted with a parcel "role|instance|sender" that uses one instance
    /// string for both. The ports are published only after both open, and after Dispose the loop
    /// ends without OnDisconnectedEvent.
    /// </summary>
    public abstract class ProxyBase : IDisposable
    {
        private volatile bool _disposed;

        public ProxyBase()
        {
        }

        protected Port Port { get; private set; }

        protected Port CallbackPort { get; private set; }

        protected void Connect(string appid, string port)
        {
            if (Port != null)
            {
                throw new InvalidIDException();
            }
            new Thread(() => Run(appid, port)) { IsBackground = true, Name = "RPCPort proxy " + port }.Start();
        }

        private static Port Open(string path, string hello)
        {
            var socket = new Socket(AddressFamily.Unix, SocketType.Stream, ProtocolType.Unspecified);
            try
            {
                socket.Connect(new UnixDomainSocketEndPoint(path));
            }
            catch (SocketException)
            {
                socket.Dispose();
                throw;
            }
            var p = new Port(socket);
            using (var parcel = new Parcel())
            {
                parcel.WriteString(hello);
                parcel.Send(p);
            }
            return p;
        }

        private void Run(string appid, string portName)
        {
            string path = Port.SocketPath(appid, portName);
            string instance = ApplicationRegistry.CurrentApplicationId + ":" + Guid.NewGuid().ToString("N");
            string sender = ApplicationRegistry.CurrentApplicationId;
            try
            {
                Port main = Open(path, "main|" + instance + "|" + sender);
                Port callback = Open(path, "callback|" + instance + "|" + sender);
                Port = main;
                CallbackPort = callback;
            }
            catch (Exception e) when (e is SocketException || e is InvalidIOException)
            {
                OnRejectedEvent(appid, portName);
                return;
            }
            OnConnectedEvent(appid, portName, Port);
            while (!_disposed && CallbackPort.WaitReadable())
            {
                OnReceivedEvent(appid, portName);
            }
            if (!_disposed)
            {
                OnDisconnectedEvent(appid, portName);
            }
        }

        protected abstract void OnConnectedEvent(string endPoint, string portName, Port port);

        protected abstract void OnDisconnectedEvent(string endPoint, string portName);

        protected abstract void OnReceivedEvent(string endPoint, string portName);

        protected abstract void OnRejectedEvent(string endPoint, string portName);

        public void Dispose()
        {
            _disposed = true;
            Port?.Close();
            CallbackPort?.Close();
        }
    }
}
