// Stand-in for the Tizen platform's message port (Tizen.Applications.Messages.MessagePort): ports
// that listen are kept in one in-process table by name and trust; Send hands the bundle to the
// listening port of that name at once (every port belongs to this one process, so the remote app id
// is not told apart) and throws when no such port listens; a port's message to another app's port of
// its own name goes nowhere (that app doesn't run here). In a run, the input line
// "message APPID PORT key=value ..." is a message from app APPID's port PORT to the listening port PORT.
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

        internal static bool IsListening(string portName, bool trusted)
        {
            lock (s_listening)
            {
                return s_listening.ContainsKey((portName, trusted));
            }
        }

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
            MainLoop.AddCommand("message", RunCommand);
        }

        private static void RunCommand(string[] words)
        {
            if (words.Length < 2)
            {
                Console.Error.WriteLine("usage: message APPID PORT key=value ...");
                return;
            }
            var bundle = new Bundle();
            foreach (string word in words[2..])
            {
                int eq = word.IndexOf('=');
                bundle.AddItem(eq < 0 ? word : word.Substring(0, eq), eq < 0 ? "" : word.Substring(eq + 1));
            }
            MessagePort port;
            lock (s_listening)
            {
                s_listening.TryGetValue((words[1], false), out port);
            }
            if (port == null)
            {
                Console.Error.WriteLine("message: no port " + words[1] + " listens");
                return;
            }
            port.MessageReceived?.Invoke(port, new MessageReceivedEventArgs { Message = bundle, Remote = new RemoteValues { AppId = words[0], PortName = words[1] } });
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
            if (remote == this && appId != ApplicationRegistry.CurrentApplicationId)
            {
                return;
            }
            remote.MessageReceived?.Invoke(remote, new MessageReceivedEventArgs { Message = message, Remote = new RemoteValues { AppId = ApplicationRegistry.CurrentApplicationId, PortName = _portName, Trusted = _trusted } });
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
