using Tizen.Applications;
using Tizen.Applications.RPCPort;

namespace Tizen.TV.Service.CoBA.Common.CustomIPC.Proxy
{
    /// <summary>
    /// IPC Proxy
    /// </summary>
    internal interface IProxy
    {
        /// <summary>
        /// Connects from Proxy to Stub (async)
        /// </summary>
        void Connect();
        /// <summary>
        /// In Proxy these throw NotConnectedSocketException until Connected has fired.
        /// </summary>
        void RegisterListener(IPCListener listener);
        void UnregisterListener(IPCListener listener);
        Bundle SendSync(string functionID, Bundle param);
        void SendAsync(string functionID, Bundle param);
    }
}
