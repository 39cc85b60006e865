// Stand-in for the Tizen platform's remote message port handle (Tizen.Applications.Messages.RemotePort):
// names another application's port; it runs while a MessagePort of that name listens in this process.
using System;

namespace Tizen.Applications.Messages
{
    public class RemotePort : IDisposable
    {
        public RemotePort()
        {
        }

        public RemotePort(string appId, string portName, bool trusted)
        {
            AppId = appId;
            PortName = portName;
            Trusted = trusted;
        }

        public string AppId { get; }
        public string PortName { get; }
        public bool Trusted { get; }

        public bool IsRunning()
        {
            return PortName != null && MessagePort.IsListening(PortName, Trusted);
        }

        public void Dispose()
        {
        }
    }
}
