using System.Diagnostics.CodeAnalysis;
using System.Runtime.Versioning;
using Tizen.Applications;
using Tizen.Applications.RPCPort;


namespace Tizen.TV.Service.CoBA.Common.Socket
{
    /// <summary>
    /// An enumeration of SocketEvent
    /// </summary>
    public enum SocketEvent
    {
        /// <summary>
        /// OnSelected event.
        /// </summary>
        OnSelected = 0,

        /// <summary>
        /// WantToFocus event.
        /// </summary>
        WantToFocus = 1,
    }
}
