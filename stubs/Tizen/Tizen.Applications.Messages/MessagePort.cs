// Stand-in for the Tizen platform's message port (Tizen.Applications.Messages.MessagePort): ports
// that listen are kept in one in-process table by name and trust; Send hands the bundle to the
// listening port of that name at once (every port belongs to this one process, so the remote app id
// is not told apart) and throws when no such port listens.
using System;
using System.Collections.Generic;

namespace Tizen.Applications.Messages
{
    public class MessagePort : IDisposable
    {
        private static readonly Dictionary<(string, bool), MessagePort> s_listening = new Dictionary<(string, bool), MessagePort>();

        private readonly string _portName;
        private readonly bool _trusted;
        private bool _listened;

        public MessagePort(string portName, bool trusted)
        {
            if (string.IsNullOrEmpty(portName))
            {
                throw new ArgumentException("Invalid parameter", nameof(portName));
            }
            _portName = portName;
            _trusted = trusted;
        }

        public event EventHandler<MessageReceivedEventArgs> MessageReceived;

        public string PortName => _portName;

        public bool Trusted => _trusted;

        public bool Listening => _listened;

        public void Listen()
        {
            lock (s_listening)
            {
                if (_listened)
                {
                    throw new InvalidOperationException("Already listening");
                }
                s_listening[(_portName, _trusted)] = this;
                _listened = true;
            }
        }

        public void StopListening()
        {
            lock (s_listening)
            {
                if (!_listened)
                {
                    throw new InvalidOperationException("Already stopped");
                }
                s_listening.Remove((_portName, _trusted));
                _listened = false;
            }
        }

        public void Send(Bundle message, string appId, string portName)
        {
            Send(message, appId, portName, false);
        }

        public void Send(Bundle message, string appId, string portName, bool trusted)
        {
            if (message == null || appId == null || portName == null)
            {
                throw new ArgumentNullException(message == null ? nameof(message) : appId == null ? nameof(appId) : nameof(portName));
            }
            MessagePort remote;
            lock (s_listening)
            {
                s_listening.TryGetValue((portName, trusted), out remote);
            }
            if (remote == null)
            {
                throw new InvalidOperationException("Remote port not found: " + appId + "/" + portName);
            }
            remote.MessageReceived?.Invoke(remote, new MessageReceivedEventArgs { Message = message });
        }

        public void Dispose()
        {
            lock (s_listening)
            {
                if (_listened)
                {
                    s_listening.Remove((_portName, _trusted));
                    _listened = false;
                }
            }
        }
    }
}
