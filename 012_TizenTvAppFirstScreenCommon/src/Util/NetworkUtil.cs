/*
 * Classifies the device's current network connection as one EStatus value. CurrentNetworkStatus
 * reads the connection's type and state, then hands off to a helper for that medium. Wired and
 * cellular results depend on the state and on the caller's flagOnline. For Wi-Fi, it looks up the
 * connected access point and maps its signal level through WiFiLevel. flagOnline only chooses
 * between the connected and no-access variants, and this class does not test reachability itself.
 * FlagNetworkConnected is a separate yes/no check on the same connection state.
 */
using System;

namespace Tizen.Tv.App.FirstScreen.Common.Util
{
    public sealed class NetworkUtil
    {
        /// <summary>
        /// Checking is 0 and the rest follow in order up to 15. WifiVeryWeakConnected and
        /// WifiVeryWeakNoAccess are never returned by this class.
        /// </summary>
        public enum EStatus
        {
            Checking = 0,
            WireConnected,
            WireConnectedNoAccess,
            CellularConnected,
            Disconnected,
            WifiVeryWeakConnected,
            WifiWeakConnected,
            WifiMediumConnected,
            WifiStrongConnected,
            WifiVeryStrongConnected,
            WifiNoSignal,
            WifiVeryWeakNoAccess,
            WifiWeakNoAccess,
            WifiMediumNoAccess,
            WifiStrongNoAccess,
            WifiVeryStrongNoAccess,
        }

        /// <summary>
        /// CurrentNetworkStatus
        /// </summary>
        /// <param name="flagOnline">
        /// if flagOnline is true, the connection is reported as having access
        /// </param>
        /// <returns></returns>
        public static EStatus CurrentNetworkStatus(bool flagOnline)
        {
            Logger.Debug($"CurrentNetworkStatus {flagOnline}");
            // These defaults stand if reading the current connection throws, so an exception ends
            // in Disconnected.
            Network.Connection.ConnectionType connectionType = Network.Connection.ConnectionType.Disconnected;
            Network.Connection.ConnectionState connectionState = Network.Connection.ConnectionState.Disconnected;

            try
            {
                Network.Connection.ConnectionItem connectionItem = Network.Connection.ConnectionManager.CurrentConnection;
                connectionType = connectionItem.Type;
                connectionState = connectionItem.State;

                Logger.Debug($"connectionType: {connectionType}, connectionState: {connectionState}");
            }
            catch (Exception e)
            {
                Logger.Exception(e);
            }

            Logger.Debug($"connectionType: {connectionType}, connectionState: {connectionState}");
            // Any connection type not listed here falls through to Checking.
            switch (connectionType)
            {
                case Network.Connection.ConnectionType.Ethernet:
                    {
                        return EthernetStatus(connectionState, flagOnline);
                    }
                case Network.Connection.ConnectionType.Cellular:
                    {
                        return CellularStatus(connectionState, flagOnline);
                    }
                case Network.Connection.ConnectionType.WiFi:
                    {
                        // Wi-Fi state is read again from WiFiManager, so connectionState is not
                        // used in this case.
                        return WiFiStatus(flagOnline);
                    }
                case Network.Connection.ConnectionType.Disconnected:
                    return EStatus.Disconnected;
            }

            return EStatus.Checking;
        }

        /// <summary>
        /// Quick getter connected. When Networkconnected can be called direct, localvalue can't call.
        /// </summary>
        public static bool FlagNetworkConnected()
        {
            Logger.Debug($"FlagNetworkConnected");
            try
            {
                Network.Connection.ConnectionItem connectionItem = Network.Connection.ConnectionManager.CurrentConnection;

                Logger.Debug($"connectionState: {connectionItem.State}");

                // Only the Connected state counts, whatever the connection type; any other state,
                // or an exception, returns false.
                if (connectionItem.State == Network.Connection.ConnectionState.Connected)
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e);
            }

            return false;
        }

        /// <summary>
        /// Connected with flagOnline gives WireConnected, connected without it gives
        /// WireConnectedNoAccess, and any other state gives Disconnected.
        /// </summary>
        private static EStatus EthernetStatus(Network.Connection.ConnectionState connectionState, bool flagOnline)
        {

            if (connectionState == Network.Connection.ConnectionState.Connected)
            {
                if (flagOnline)
                {
                    return EStatus.WireConnected;
                }
                else
                {
                    return EStatus.WireConnectedNoAccess;
                }
            }
            else
            {
                return EStatus.Disconnected;
            }
        }

        /// <summary>
        /// Same decision as EthernetStatus, except that the online result is CellularConnected.
        /// </summary>
        private static EStatus CellularStatus(Network.Connection.ConnectionState connectionState, bool flagOnline)
        {
            if (connectionState == Network.Connection.ConnectionState.Connected)
            {
                if (flagOnline)
                {
                    return EStatus.CellularConnected;
                }
                else
                {
                    return EStatus.WireConnectedNoAccess;
                }
            }
            else
            {
                return EStatus.Disconnected;
            }
        }
        /// <summary>
        /// Every failure path, including a null access point and any exception, reports
        /// WifiNoSignal.
        /// </summary>
        private static EStatus WiFiStatus(bool flagOnline)
        {
            try
            {
                Network.WiFi.WiFiAP connectedAP = Network.WiFi.WiFiManager.GetConnectedAP();

                // No associated access point is reported as no signal rather than Disconnected.
                if (null == connectedAP)
                {
                    Logger.Debug("GetConnectedAP can be null, means Disconnected");
                    return EStatus.WifiNoSignal;
                }

                Logger.Debug("ConnectionState: " + Network.WiFi.WiFiManager.ConnectionState.ToString() + " /level: " + connectedAP.NetworkInformation.Rssi.ToString());
                // Only an explicit Disconnected state skips the signal mapping; Connected and
                // every other state use the RSSI level.
                switch (Network.WiFi.WiFiManager.ConnectionState)
                {
                    case Network.WiFi.WiFiConnectionState.Disconnected:
                        return EStatus.WifiNoSignal;
                    case Network.WiFi.WiFiConnectionState.Connected:
                        {
                            return WiFiLevel(connectedAP.NetworkInformation.RssiLevel, flagOnline);
                        }
                    default:
                        return WiFiLevel(connectedAP.NetworkInformation.RssiLevel, flagOnline);
                };
            }
            catch (InvalidOperationException e)
            {
                Logger.Debug("InvalidOperationException means no signal: " + e.Message);
                return EStatus.WifiNoSignal;
            }
            catch (NotSupportedException e)
            {
                Logger.Debug("System Not Supported: " + e.Message);
                return EStatus.WifiNoSignal;
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                //Unexpected Exception
                return EStatus.WifiNoSignal;
            }
        }
        /// <summary>
        /// Maps the RSSI bucket to a strength: Level0 is Weak, Level1 Medium, Level2 Strong, and
        /// Level3 and Level4 are VeryStrong. flagOnline picks the Connected or NoAccess variant, so
        /// Level2 offline gives WifiStrongNoAccess.
        /// </summary>
        private static EStatus WiFiLevel(Network.WiFi.WiFiRssiLevel rssiLevel, bool flagOnline)
        {
            Logger.Debug($"WiFiRssiLevel: {rssiLevel} ,/FlagOnline: {flagOnline}");
            switch (rssiLevel)
            {
                case Network.WiFi.WiFiRssiLevel.Level0:
                    if (flagOnline)
                    {
                        return EStatus.WifiWeakConnected;
                    }
                    else
                    {
                        return EStatus.WifiWeakNoAccess;
                    }
                case Network.WiFi.WiFiRssiLevel.Level1:
                    if (flagOnline)
                    {
                        return EStatus.WifiMediumConnected;
                    }
                    else
                    {
                        return EStatus.WifiMediumNoAccess;
                    }
                case Network.WiFi.WiFiRssiLevel.Level2:
                    if (flagOnline)
                    {
                        return EStatus.WifiStrongConnected;
                    }
                    else
                    {
                        return EStatus.WifiStrongNoAccess;
                    }
                case Network.WiFi.WiFiRssiLevel.Level3:
                case Network.WiFi.WiFiRssiLevel.Level4:
                    if (flagOnline)
                    {
                        return EStatus.WifiVeryStrongConnected;
                    }
                    else
                    {
                        return EStatus.WifiVeryStrongNoAccess;
                    }
            }

            // Any other level throws here, and WiFiStatus catches it and returns WifiNoSignal.
            throw new Exception($"Invalid  RssiLevel: {rssiLevel}");
        }
    }
}
