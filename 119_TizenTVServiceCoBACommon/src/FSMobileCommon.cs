using System.Runtime.Versioning;

namespace Tizen.TV.Service.CoBA.Common
{
    /// <summary>
    /// An enumeration of Mobile Connection Service Status
    /// </summary>
    public enum MobileConnectionType : int
    {
        /// <summary>
        /// The values are explicit, and OCF, being 0, is the default.
        /// </summary>
        OCF = 0,
        MSF = 1,
        /// <summary>
        /// A direct TCP channel: no control routes it here, so the manager's calls for it return false.
        /// </summary>
        Tcp = 2
    }

    /// <summary>
    /// connectionType tells which of the two connection kinds the channelName and data came from.
    /// </summary>
    public interface IMobileConnectionListner
    {
        /// <summary>
        /// This value is notified in Mobile connection manager.
        /// </summary>
        void OnMobileConnectionEvent(MobileConnectionType connectionType, string channelName, string data);
    }
}
