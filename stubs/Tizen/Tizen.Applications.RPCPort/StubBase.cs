// Stand-in for the Tizen platform's RPC stub (Tizen.Applications.RPCPort.StubBase): Listen opens
// the port of this application on this machine (a unix socket, see Port). Each proxy that connects
// brings a main and a callback port under one instance id: OnConnectedEvent, then
// OnReceivedEvent for each parcel on its main port (false drops the proxy), OnDisconnectedEvent
// when it goes away. Dispose closes the port and every connection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace Tizen.Applications.RPCPort
{
    public abstract class StubBase : IDisposable
    {
        private readonly Dictionary<string, Port[]> _ports = new Dictionary<string, Port[]>();
        private Socket _listener;
        private volatile bool _disposed;

        public StubBase(string portName)
        {
            PortName = portName;
        }

        public string PortName { get; }

        /// <summary>
        /// The platform's stub can also require privileges or a trusted certificate from connecting
        /// proxies, with protected members such as AddPrivilege and SetTrusted. This stub has
        /// neither. Any process that can reach the socket file, and sends a three-part hello, is
        /// accepted.
        /// </summary>
        protected void Listen()
        {
            string path = Port.SocketPath(ApplicationRegistry.CurrentApplicationId, PortName);
            File.Delete(path);
            _listener = new Socket(AddressFamily.Unix, SocketType.Stream, ProtocolType.Unspecified);
            _listener.Bind(new UnixDomainSocketEndPoint(path));
            _listener.Listen(16);
            new Thread(Accept) { IsBackground = true, Name = "RPCPort stub " + PortName }.Start();
        }

        protected Port GetPort(Port.Type t, string instance)
        {
            lock (_ports)
            {
                Port[] pair;
                return _ports.TryGetValue(instance, out pair) ? pair[(int)t] : null;
            }
        }

        private void Accept()
        {
            while (!_disposed)
            {
                Socket socket;
                try
                {
                    socket = _listener.Accept();
                }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
                {
                    return;
                }
                var port = new Port(socket);
                string[] hello;
                try
                {
                    using (var parcel = new Parcel(port))
                    {
                        hello = (parcel.ReadString() ?? "").Split('|');
                    }
                }
                catch (Exception e) when (e is InvalidIOException || e is EndOfStreamException)
                {
                    port.Close();
                    continue;
                }
                if (hello.Length != 3)
                {
                    port.Close();
                    continue;
                }
                string instance = hello[1];
                string sender = hello[2];
                bool complete;
                lock (_ports)
                {
                    Port[] pair;
                    if (!_ports.TryGetValue(instance, out pair))
                    {
                        pair = new Port[2];
                        _ports[instance] = pair;
                    }
                    pair[hello[0] == "callback" ? (int)Port.Type.Callback : (int)Port.Type.Main] = port;
                    complete = pair[0] != null && pair[1] != null;
                }
                if (complete)
                {
                    OnConnectedEvent(sender, instance);
                    new Thread(() => Serve(sender, instance)) { IsBackground = true, Name = "RPCPort stub " + instance }.Start();
                }
            }
        }

        private void Serve(string sender, string instance)
        {
            Port main = GetPort(Port.Type.Main, instance);
            bool keep = true;
            while (keep && !_disposed && main.WaitReadable())
            {
                keep = OnMainLoop(() => OnReceivedEvent(sender, instance, main));
            }
            Port[] pair;
            lock (_ports)
            {
                _ports.TryGetValue(instance, out pair);
                _ports.Remove(instance);
            }
            if (pair != null)
            {
                pair[0]?.Close();
                pair[1]?.Close();
            }
            if (!_disposed)
            {
                OnDisconnectedEvent(sender, instance);
            }
        }

        // As on the platform, a parcel is handled on the application's main loop when one runs (the caller waits).
        private bool OnMainLoop(Func<bool> handler)
        {
            if (!MainLoop.IsRunning)
            {
                return handler();
            }
            bool keep = false;
            Exception error = null;
            var done = new ManualResetEventSlim();
            new TizenSynchronizationContext().Post(_ =>
            {
                try { keep = handler(); } catch (Exception e) { error = e; } finally { done.Set(); }
            }, null);
            while (!done.Wait(100))
            {
                if (!MainLoop.IsRunning || _disposed)
                {
                    return false;
                }
            }
            if (error != null)
            {
                throw error;
            }
            return keep;
        }

        protected abstract void OnConnectedEvent(string sender, string instance);

        protected abstract void OnDisconnectedEvent(string sender, string instance);

        protected abstract bool OnReceivedEvent(string sender, string instance, Port port);

        protected abstract void OnTerminatedEvent();

        public void Dispose()
        {
            _disposed = true;
            _listener?.Close();
            lock (_ports)
            {
                foreach (var pair in _ports.Values)
                {
                    pair[0]?.Close();
                    pair[1]?.Close();
                }
                _ports.Clear();
            }
        }
    }
}
