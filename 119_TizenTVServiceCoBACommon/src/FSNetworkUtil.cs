/*
 * Turns the cached connection state and type, plus a caller-supplied online flag, into one Status
 * value. CurrentNetworkStatus picks a branch by connection type. Ethernet and cellular combine the
 * connection state with the flag, WiFi grades the connected access point's signal level through
 * WiFiManager, and a disconnected type maps straight to Disconnected. FlagNetworkConnected reports
 * whether the connection is up, either from the FSNetwork cache or, when forced, from a direct
 * ConnectionManager query that also refreshes that cache. The online flag is never computed here;
 * it only chooses between the connected and no-access variants.
 */
using System;
using Tizen.Network.WiFi;
using Tizen.Network.Connection;

namespace Tizen.TV.Service.CoBA.Common
{
    /// <summary>
    /// Network util
    /// </summary>
    public sealed class FSNetworkUtil
    {
        /// <summary>
        /// Set to 1, so reads go through the FSNetwork cache; the direct ConnectionManager branches
        /// run only if this changes, or, in FlagNetworkConnected, when force is true.
        /// </summary>
        internal readonly static int CACHE_NETWORK = 1;
        /// <summary>
        /// Status for network connection
        /// </summary>
        public enum Status
        {
            /// <summary>
            /// This is checking
            /// </summary>
            Checking = 0,
            /// <summary>
            /// Wire connected
            /// </summary>
            WireConnected = 1,
            /// <summary>
            /// Wire connected no internet access
            /// </summary>
            WireConnectedNoAccess = 2,
            /// <summary>
            /// Cellural connected
            /// </summary>
            CellularConnected = 3,
            /// <summary>
            /// Disconnected
            /// </summary>
            Disconnected = 4,
            /// <summary>
            /// Wifi vary weak connected
            /// </summary>
            WifiVeryWeakConnected = 5,
            /// <summary>
            /// Wifi weak connected
            /// </summary>
            WifiWeakConnected = 6,
            /// <summary>
            /// Wifi medium connected
            /// </summary>
            WifiMediumConnected = 7,
            /// <summary>
            /// Wifi strong connected
            /// </summary>
            WifiStrongConnected = 8,
            /// <summary>
            /// Wifi vary strong connected
            /// </summary>
            WifiVeryStrongConnected = 9,
            /// <summary>
            /// Wifi no signal
            /// </summary>
            WifiNoSignal = 10,
            /// <summary>
            /// Wifi vary weak no access
            /// </summary>
            WifiVeryWeakNoAccess = 11,
            /// <summary>
            /// Wifi weak no access
            /// </summary>
            WifiWeakNoAccess = 12,
            /// <summary>
            /// Wifi medium no access
            /// </summary>
            WifiMediumNoAccess = 13,
            /// <summary>
            /// wifi strong no access
            /// </summary>
            WifiStrongNoAccess = 14,
            /// <summary>
            /// wifi vary strong no access
            /// </summary>
            WifiVeryStrongNoAccess = 15,
        };

        /// <summary>
        /// Get Current network status
        /// </summary>
        /// <param name="flagOnline"></param>
        /// <returns></returns>
        public static Status CurrentNetworkStatus(bool flagOnline)
        {
            // With these defaults, a failed read of the connection makes the switch below return
            // Status.Disconnected.
            ConnectionType connectionType = ConnectionType.Disconnected;
            ConnectionState connectionState = ConnectionState.Disconnected;
            try
            {
                if (CACHE_NETWORK == 1)
                {
                    connectionType = FSNetwork.GetInstance().Type();
                    connectionState = FSNetwork.GetInstance().State();
                }
                else
                {
                    try
                    {
                        ConnectionItem connectionItem = ConnectionManager.CurrentConnection;
                        connectionType = connectionItem.Type;
                        connectionState = connectionItem.State;
                    }
                    catch (Exception e)
                    {
                        FSLogger.Error(e);
                    }
                }
                FSLogger.DebugC("CnrrentNetworkStatus flagOnline:%s1, connectionType: %s2, connectionState: %s3", flagOnline ? "T" : "F", FSLogger.GetEnumName(connectionType), FSLogger.GetEnumName(connectionState));
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }

            // Example: type WiFi goes to WiFiStatus regardless of the cached state; type Ethernet
            // with state Connected and flagOnline true returns WireConnected (1); any type not
            // listed returns Checking.
            switch (connectionType)
            {
                case ConnectionType.Ethernet:
                    return EthernetStatus(connectionState, flagOnline);
                case ConnectionType.Cellular:
                    return CellularStatus(connectionState, flagOnline);
                case ConnectionType.WiFi:
                    return WiFiStatus(flagOnline);
                case ConnectionType.Disconnected:
                    return Status.Disconnected;
                default:
                    return Status.Checking;
            }
        }

        /// <summary>
        /// Get if the network is connected
        /// </summary>
        /// <returns></returns>
        public static bool FlagNetworkConnected()
        {
            // The public overload uses the cache whenever CACHE_NETWORK is 1.
            return FlagNetworkConnected(false);
        }

        internal static bool FlagNetworkConnected(bool force)
        {
            // Only the state matters here; a cached Connected state returns true whatever the
            // type.
            if (CACHE_NETWORK == 1 && !force)
            {
                return FSNetwork.GetInstance().State() == ConnectionState.Connected;
            }

            try
            {
                ConnectionItem connectionItem = ConnectionManager.CurrentConnection;
                FSLogger.ErrorC("connectionState: State:%s1, Type:%s2", FSLogger.GetEnumName(connectionItem.State), FSLogger.GetEnumName(connectionItem.Type));
                // Writes the fresh values into the FSNetwork cache so later cached reads agree
                // with this forced query.
                FSNetwork.GetInstance().UpdateConnectionInfo(connectionItem.State, connectionItem.Type);
                return connectionItem.State == ConnectionState.Connected ? true : false;
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }

            // Reached only when the direct query throws, so a failed query reports not connected.
            return false;
        }

        /// <summary>
        /// Any state other than Connected, such as Deactivated, gives Disconnected; a connected
        /// link gives WireConnected when flagOnline is true and WireConnectedNoAccess otherwise.
        /// </summary>
        private static Status EthernetStatus(ConnectionState connectionState, bool flagOnline)
        {
            if (connectionState == ConnectionState.Connected)
            {
                if (flagOnline)
                {
                    return Status.WireConnected;
                }
                else
                {
                    return Status.WireConnectedNoAccess;
                }
            }
            else
            {
                return Status.Disconnected;
            }
        }

        /// <summary>
        /// Same shape as EthernetStatus; the enum has no cellular no-access value, so a connected
        /// but offline cellular link reports WireConnectedNoAccess (2).
        /// </summary>
        private static Status CellularStatus(ConnectionState connectionState, bool flagOnline)
        {
            if (connectionState == ConnectionState.Connected)
            {
                if (flagOnline)
                {
                    return Status.CellularConnected;
                }
                else
                {
                    return Status.WireConnectedNoAccess;
                }
            }
            else
            {
                return Status.Disconnected;
            }
        }

        private static Status WiFiStatus(bool flagOnline)
        {
            // Every failure in this block, including an unsupported WiFi feature and the exception
            // WiFiLevel throws for an unknown level, ends in WifiNoSignal instead of reaching the
            // caller.
            try
            {
                // The access point handle is disposed when the block ends; a null result means no
                // access point is connected and reports WifiNoSignal.
                using (var connectedAp = WiFiManager.GetConnectedAP())
                {
                    if (connectedAp == null)
                    {
                        FSLogger.DebugC("GetConnectedAP can be null, means Disconnected");
                        return Status.WifiNoSignal;
                    }
                    FSLogger.DebugC("ConnectionState: %s1 /level: %d1", connectedAp.NetworkInformation.Rssi, 9999999L, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(WiFiManager.ConnectionState));
                    // WiFiManager.ConnectionState is read separately from the access point; only
                    // Disconnected returns early, and every other state is graded by the access
                    // point's RSSI level.
                    switch (WiFiManager.ConnectionState)
                    {
                        case WiFiConnectionState.Disconnected:
                            return Status.WifiNoSignal;
                        case WiFiConnectionState.Connected:
                            return WiFiLevel(connectedAp.NetworkInformation.RssiLevel, flagOnline);
                        default:
                            return WiFiLevel(connectedAp.NetworkInformation.RssiLevel, flagOnline);
                    }
                }
            }
            catch (InvalidOperationException e)
            {
                FSLogger.DebugC("InvalidOperationException means no signal: %s1", e.Message);
                return Status.WifiNoSignal;
            }
            catch (NotSupportedException e)
            {
                FSLogger.DebugC("System Not Supported: %s1", e.Message);
                return Status.WifiNoSignal;
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
                return Status.WifiNoSignal;
            }
        }

        /// <summary>
        /// Each of the five named levels maps to a Connected or NoAccess value by flagOnline. For
        /// example, Medium gives WifiMediumConnected (7) when online and WifiMediumNoAccess (13)
        /// when not. Each NoAccess value is the matching Connected value plus 6.
        /// </summary>
        private static Status WiFiLevel(WiFiRssiLevel rssiLevel, bool flagOnline)
        {
            FSLogger.DebugC("WiFiRssiLevel: %s1 ,/FlagOnline: %s2", FSLogger.GetEnumName(rssiLevel), flagOnline ? "T" : "F");
            switch (rssiLevel)
            {
                case WiFiRssiLevel.VeryWeak:
                    if (flagOnline)
                    {
                        return Status.WifiVeryWeakConnected;
                    }
                    else
                    {
                        return Status.WifiVeryWeakNoAccess;
                    }
                case WiFiRssiLevel.Weak:
                    if (flagOnline)
                    {
                        return Status.WifiWeakConnected;
                    }
                    else
                    {
                        return Status.WifiWeakNoAccess;
                    }
                case WiFiRssiLevel.Medium:
                    if (flagOnline)
                    {
                        return Status.WifiMediumConnected;
                    }
                    else
                    {
                        return Status.WifiMediumNoAccess;
                    }
                case WiFiRssiLevel.Strong:
                    if (flagOnline)
                    {
                        return Status.WifiStrongConnected;
                    }
                    else
                    {
                        return Status.WifiStrongNoAccess;
                    }
                case WiFiRssiLevel.VeryStrong:
                    if (flagOnline)
                    {
                        return Status.WifiVeryStrongConnected;
                    }
                    else
                    {
                        return Status.WifiVeryStrongNoAccess;
                    }
                default:
                    // Any level outside the five named ones throws; the general catch in
                    // WiFiStatus turns it into WifiNoSignal.
                    throw new Exception(string.Format("Invalid  RssiLevel: {0}", rssiLevel));
            }
        }
    }
}
