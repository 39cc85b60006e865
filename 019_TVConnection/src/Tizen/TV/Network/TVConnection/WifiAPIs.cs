using System;
using System.Reflection;

namespace Tizen.TV.Network.TVConnection
{
    /// <summary>
    /// The Wi-Fi related TV APIs for TV Daily use cases.
    /// </summary>
    /// <since_tizen> 4 </since_tizen>
    public static class WifiAPIs
    {
        /// <summary>
        /// Tag shared by every log line in this class, so the messages from all the Wi-Fi calls can
        /// be filtered together.
        /// </summary>
        private const string LogTag = "Tizen.TV.Network.TVConnection";

        /// <summary>
        /// The event to indicate occurrence of online state changed event.
        /// </summary>
        /// <privilege>
        ///     http://tizen.org/privilege/network.get
        /// </privilege>
        /// <since_tizen>4</since_tizen>
        public static event EventHandler<WifiIsOnlineAsyncStateChangedEventArgs> WifiIsOnlineAsyncStateEventArgs
        {
            add
            {
                // Handlers are stored on the shared WifiAPIsImpl instance rather than in this
                // static class. To unsubscribe, pass the same delegate instance that was added.
                WifiAPIsImpl.Instance.WifiIsOnlineAsyncStateEventArgs += value;
            }
            remove
            {
                // Removing a handler that was never added changes nothing, as with any
                // delegate-based event.
                WifiAPIsImpl.Instance.WifiIsOnlineAsyncStateEventArgs -= value;
            }
        }

        /// <summary>
        /// The event to indicate occurrence of wifi ipv6 online state changed event.
        /// </summary>
        /// <privilege>
        ///     http://tizen.org/privilege/network.get
        /// </privilege>
        /// <since_tizen>4</since_tizen>
        public static event EventHandler<WifiIsOnlineIPV6AsyncStateChangedEventArgs> WifiIsOnlineIPV6AsyncStateEventArgs
        {
            add
            {
                // Same forwarding pattern as the IPv4 online event. The IPv6 variant has its own
                // handler list on the instance.
                WifiAPIsImpl.Instance.WifiIsOnlineIPV6AsyncStateEventArgs += value;
            }
            remove
            {
                WifiAPIsImpl.Instance.WifiIsOnlineIPV6AsyncStateEventArgs -= value;
            }
        }

        /// <summary>
        /// The event to indicate occurrence of wifi scan finished state changed event.
        /// </summary>
        /// <privilege>
        ///     http://tizen.org/privilege/network.get
        /// </privilege>
        /// <since_tizen>4</since_tizen>
        public static event EventHandler<WifiScanFinishedStateChangedEventArgs> WifiScanFinishedStateEventArgs
        {
            add
            {
                // Scan-finished handlers live on the instance. Subscribing here is the only way
                // callers of this static class receive scan results.
                WifiAPIsImpl.Instance.WifiScanFinishedStateEventArgs += value;
            }
            remove
            {
                WifiAPIsImpl.Instance.WifiScanFinishedStateEventArgs -= value;
            }
        }

        /// <summary>
        /// The event to indicate occurrence of network gateway state changed event.
        /// </summary>
        /// <privilege>
        /// http://tizen.org/privilege/network.get
        /// </privilege>
        /// <since_tizen>4</since_tizen>
        public static event EventHandler<WifiAPGatewayAsyncStateChangedEventArgs> WifiAPGatewayAsyncStateEventArgs
        {
            add
            {
                // Gateway state handlers for IPv4. The IPv6 gateway has a separate event below.
                WifiAPIsImpl.Instance.WifiAPGatewayAsyncStateEventArgs += value;
            }
            remove
            {
                WifiAPIsImpl.Instance.WifiAPGatewayAsyncStateEventArgs -= value;
            }
        }

        /// <summary>
        /// The event to indicate occurrence of network IPV6 gateway state changed event.
        /// </summary>
        /// <privilege>
        ///     http://tizen.org/privilege/network.get
        /// </privilege>
        /// <since_tizen>4</since_tizen>
        public static event EventHandler<WifiAPGateway6AsyncStateChangedEventArgs> WifiAPGateway6AsyncStateEventArgs
        {
            add
            {
                // IPv6 gateway handlers are kept apart from the IPv4 ones, so a caller wanting
                // both must subscribe twice.
                WifiAPIsImpl.Instance.WifiAPGateway6AsyncStateEventArgs += value;
            }
            remove
            {
                WifiAPIsImpl.Instance.WifiAPGateway6AsyncStateEventArgs -= value;
            }
        }

        /// <summary>
        /// The event to indicate occurrence of single channel wifi scan finished state changed event.
        /// </summary>
        /// <privilege>
        /// http://tizen.org/privilege/network.get
        /// </privilege>
        /// <since_tizen>4</since_tizen>
        public static event EventHandler<WifiSingleChannelScanStateChangedEventArgs> WifiSingleChannelScanStateEventArgs
        {
            add
            {
                // Single-channel scan completion is reported separately from the full scan event
                // above.
                WifiAPIsImpl.Instance.WifiSingleChannelScanStateEventArgs += value;
            }
            remove
            {
                WifiAPIsImpl.Instance.WifiSingleChannelScanStateEventArgs -= value;
            }
        }

        /// <summary>
        /// Allows the user to set the wifi module into high state.
        /// </summary>
        /// <remarks>This method modifies the wifi module power save state to high.
        /// It is not recommended to use this under routine wifi operations, as turning off
        /// the power save setting will drain the battery much quicker.
        /// Expected behavior shall be to turn ON the power save functionality while doing a 
        /// routine wifi operation and into OFF while delete device or performing complex operations
        /// such as File transfer/Media transfer etc.
        /// 
        /// Please do not leave the module in high power save state forever, as it will drain the battery much
        /// quicker. This setting change is not persistent. After reboot, the module resumes back to a default state.
        /// </remarks>
        /// <privilege>
        /// http://tizen.org/privilege/network.connection
        /// </privilege>
        /// <exception cref="Tizen.TV.NotSupportedException">Thrown when the method is not supported in TV.</exception>
        /// <exception cref="Tizen.TV.UnauthorizedAccessException">Thrown when the application does not have privilege of access.</exception>
        /// <exception cref="Tizen.TV.NetworkException">Thrown when the module state cannot be set.</exception>
        /// <since_tizen> 4 </since_tizen>
        public static void WifiSetModuleHigh()
        {
            // Methods that change adapter state construct the checker with true. Read-only getters
            // pass false, so keep the flag in step with the privilege listed in the doc comment
            // when adding a method.
            PriviledgeChecker pc = new PriviledgeChecker(true);
            // The method name comes from reflection rather than a literal, so the tracked name
            // follows the method if it is renamed.
            CallTracker ct = new CallTracker(MethodBase.GetCurrentMethod().Name);

            // The implementation returns a ConnectionError code as an int. Only
            // ConnectionError.None counts as success; any other value is logged and turned into an
            // exception.
            int ret = WifiAPIsImpl.Instance.WifiSetModuleHigh();
            if (ret != (int)Tizen.Network.Connection.ConnectionError.None)
            {
                // The cast back to ConnectionError makes the log show the enum name instead of the
                // raw number.
                Log.Error(LogTag, "Failed to set wifi module high, Error - " + (Tizen.Network.Connection.ConnectionError)ret);
                // The factory maps the native code to the documented Tizen.TV exception types, so
                // callers never see the raw int.
                TVConnectionErrorFactory.ThrowConnectionException(ret);
            }
        }

        /// <summary>
        /// Allows the user to set the wifi module into low state.
        /// </summary>
        /// <privilege>
        /// http://tizen.org/privilege/network.connection
        /// </privilege>
        /// <exception cref="Tizen.TV.NotSupportedException">Thrown when the method is not supported in TV.</exception>
        /// <exception cref="Tizen.TV.UnauthorizedAccessException">Thrown when the application does not have privilege of access.</exception>
        /// <exception cref="Tizen.TV.NetworkException">Thrown when the module state cannot be set.</exception>
        /// <since_tizen> 4 </since_tizen>
        public static void WifiSetModuleLow()
        {
            // Set-type call, so the checker gets true, as in WifiSetModuleHigh.
            PriviledgeChecker pc = new PriviledgeChecker(true);
            CallTracker ct = new CallTracker(MethodBase.GetCurrentMethod().Name);

            // Low module state means high power save, the opposite of WifiSetModuleHigh.
            int ret = WifiAPIsImpl.Instance.WifiSetModuleLow();
            if (ret != (int)Tizen.Network.Connection.ConnectionError.None)
            {
                Log.Error(LogTag, "Failed to set wifi module low, Error - " + (Tizen.Network.Connection.ConnectionError)ret);
                TVConnectionErrorFactory.ThrowConnectionException(ret);
            }
        }

        /// <summary>
        /// Allows the user to check wifi module high state.
        /// </summary>
        /// <remarks>This method gets the wifi module high state.
        ///
        /// \param[in] isHigh - Wifi module High state. Module high state means low power save. Modul low state means high power save.
        /// 
        /// \pre Wifi must be ON.
        /// </remarks>
        /// <privilege>
        /// http://tizen.org/privilege/network.connection
        /// </privilege>
        /// <exception cref="Tizen.TV.NotSupportedException">Thrown when the method is not supported in TV.</exception>
        /// <exception cref="Tizen.TV.UnauthorizedAccessException">Thrown when the application does not have privilege of access.</exception>
        /// <exception cref="Tizen.TV.NetworkException">Thrown when the module state cannot be fetched.</exception>
        /// <since_tizen> 4 </since_tizen>
        public static void WifiIsModuleHigh(ref int isHigh)
        {
            // Read-only query, so the checker is built with false.
            PriviledgeChecker pc = new PriviledgeChecker(false);
            CallTracker ct = new CallTracker(MethodBase.GetCurrentMethod().Name);

            // isHigh is passed by ref and filled by the implementation. On failure its value is
            // whatever the implementation left, so callers should rely on it only when no
            // exception is thrown.
            int ret = WifiAPIsImpl.Instance.WifiIsModuleHigh(ref isHigh);
            if (ret != (int)Tizen.Network.Connection.ConnectionError.None)
            {
                Log.Error(LogTag, "Failed to get is wifi module high, Error - " + (Tizen.Network.Connection.ConnectionError)ret);
                TVConnectionErrorFactory.ThrowConnectionException(ret);
            }
            else
            {
                Log.Error(LogTag, "Wifi Module Status found to be " + isHigh);
            }
        }

        /// <summary>
        /// Switches Wi-Fi On/Off.
        /// </summary>
        /// <param name="set">true / false</param>
        /// <privilege>http://tizen.org/privilege/network.connection</privilege>
        /// <exception cref="Tizen.TV.NotSupportedException">Thrown when the method is not supported in TV.</exception>
        /// <exception cref="Tizen.TV.UnauthorizedAccessException">Thrown when the application does not have privilege of access.</exception>
        /// <exception cref="Tizen.TV.NetworkException">Thrown when the state cannot be set.</exception>
        /// <since_tizen> 4 </since_tizen>
        public static void SetWifiState(bool set)
        {
            // Turning the adapter on or off changes system state, so the checker gets true.
            PriviledgeChecker pc = new PriviledgeChecker(true);
            CallTracker ct = new CallTracker(MethodBase.GetCurrentMethod().Name);

            // true asks the implementation to enable the adapter and false to disable it. The bool
            // is passed through unchanged.
            int ret = WifiAPIsImpl.Instance.WifiSetEnable(set);
            if (ret != (int)Tizen.Network.Connection.ConnectionError.None)
            {
                Log.Error(LogTag, "Failed to set wifi enable, Error - " + (Tizen.Network.Connection.ConnectionError)ret);
                TVConnectionErrorFactory.ThrowConnectionException(ret);
            }
        }

        /// <summary>
        /// Returns Wi-Fi On/Off
        /// </summary>
        /// <param name="state">Indicates the Wi-Fi state</param>
        /// <privilege>http://tizen.org/privilege/network.get</privilege>
        /// <exception cref="Tizen.TV.NotSupportedException">Thrown when the method is not supported in TV.</exception>
        /// <exception cref="Tizen.TV.UnauthorizedAccessException">Thrown when the application does not have privilege of access.</exception>
        /// <exception cref="Tizen.TV.NetworkException">Thrown when the state cannot be checked.</exception>
        /// <since_tizen> 4 </since_tizen>
        public static void GetWifiState(ref int state)
        {
            // Getter, so the checker is built with false.
            PriviledgeChecker pc = new PriviledgeChecker(false);
            CallTracker ct = new CallTracker(MethodBase.GetCurrentMethod().Name);

            // The state comes back as an int through ref rather than as a bool, so the caller must
            // read the integer encoding supplied by the implementation.
            int ret = WifiAPIsImpl.Instance.WifiGetEnable(ref state);
            if (ret != (int)Tizen.Network.Connection.ConnectionError.None)
            {
                Log.Error(LogTag, "Failed to get wifi state, Error - " + (Tizen.Network.Connection.ConnectionError)ret);
                TVConnectionErrorFactory.ThrowConnectionException(ret);
            }
            else
            {
                Log.Error(LogTag, "Wifi state found to be " + state);
            }
        }

        /// <summary>
        /// Gets the Wireless MAC protocol of AP.
        /// </summary>
        /// <remarks>
        /// \pre Wifi must be successfully connected to AP (e.g. WifiAPIs::GetConnectionState()).
        /// \pre Wi-Fi must be ON.
        /// </remarks>
        /// <privilege>http://tizen.org/privilege/network.get</privilege>
        /// <returns>String containing the protocol of the current AP.</returns>
        /// <exception cref="Tizen.TV.NotSupportedException">Thrown when the method is not supported in TV.</exception>
        /// <exception cref="Tizen.TV.UnauthorizedAccessException">Thrown when the application does not have privilege of access.</exception>
        /// <exception cref="Tizen.TV.NetworkException">Thrown when the API call fails.</exception>
        /// <since_tizen> 4 </since_tizen>
        public static string WifiAPGetProtocol()
        {
            PriviledgeChecker pc = new PriviledgeChecker(false);
            CallTracker ct = new CallTracker(MethodBase.GetCurrentMethod().Name);

            // The out parameter is always assigned by the call, so this initial empty string is
            // replaced whatever the result.
            string protocol = "";
            // Requires an associated access point, per the preconditions above. The returned
            // string is meaningful only when ret is ConnectionError.None.
            int ret = WifiAPIsImpl.Instance.WifiAPGetProtocol(out protocol);
            if (ret != (int)Tizen.Network.Connection.ConnectionError.None)
            {
                Log.Error(LogTag, "Failed to get wifi ap protocol, Error - " + (Tizen.Network.Connection.ConnectionError)ret);
                TVConnectionErrorFactory.ThrowConnectionException(ret);
            }
            // Reached only when no exception was thrown by the factory on a failure code.
            return protocol;
        }

        /// <summary>
        /// Gets the bandwidth of AP.
        /// </summary>
        /// <remarks>
        /// \pre Wifi must be successfully connected to AP (e.g. WifiAPIs::GetConnectionState()).
        /// \pre Wi-Fi must be ON.
        /// </remarks>
        /// <privilege>http://tizen.org/privilege/network.get</privilege>
        /// <exception cref="Tizen.TV.NotSupportedException">Thrown when the method is not supported in TV.</exception>
        /// <exception cref="Tizen.TV.UnauthorizedAccessException">Thrown when the application does not have privilege of access.</exception>
        /// <exception cref="Tizen.TV.NetworkException">Thrown when the API call fails.</exception>
        /// <since_tizen> 4 </since_tizen>
        public static void WifiAPGetBandwidth(ref int bandwidth)
        {
            // Getter, so the checker is built with false.
            PriviledgeChecker pc = new PriviledgeChecker(false);
            CallTracker ct = new CallTracker(MethodBase.GetCurrentMethod().Name);

            // Bandwidth is written into the caller's ref int. Its units and encoding are those of
            // the implementation.
            int ret = WifiAPIsImpl.Instance.WifiAPGetBandwidth(ref bandwidth);
            if (ret != (int)Tizen.Network.Connection.ConnectionError.None)
            {
                Log.Error(LogTag, "Failed to get wifi ap bandwidth, Error - " + (Tizen.Network.Connection.ConnectionError)ret);
                TVConnectionErrorFactory.ThrowConnectionException(ret);
            }
        }

        /// <summary>
        /// Checks TDLS/Wi-Fi P2P handover feature support.
        /// </summary>
        /// <param name="featureSupported">Indicates the status of the supported handover feature.</param>
        /// <remarks>
        /// \pre Wi-Fi must be ON.
        /// </remarks>
        /// <privilege>http://tizen.org/privilege/network.get</privilege>
        /// <exception cref="Tizen.TV.NotSupportedException">Thrown when the method is not supported in TV.</exception>
        /// <exception cref="Tizen.TV.UnauthorizedAccessException">Thrown when the application does not have privilege of access.</exception>
        /// <exception cref="Tizen.TV.NetworkException">Thrown when the API call fails.</exception>
        /// <since_tizen> 4 </since_tizen>
        public static void WifiCheckTDLSP2PHandoverFeature(ref int featureSupported)
        {
            // Getter, so the checker is built with false. featureSupported is filled through ref
            // only by the implementation.
            PriviledgeChecker pc = new PriviledgeChecker(false);
            CallTracker ct = new CallTracker(MethodBase.GetCurrentMethod().Name);

            int ret = WifiAPIsImpl.Instance.WifiCheckTDLSP2PHandoverFeature(ref featureSupported);
            if (ret != (int)Tizen.Network.Connection.ConnectionError.None)
            {
                Log.Error(LogTag, "Failed to WifiCheckTDLSP2PHandoverFeatur, Error - " + (Tizen.Network.Connection.ConnectionError)ret);
                TVConnectionErrorFactory.ThrowConnectionException(ret);
            }
        }

        /// <summary>
        /// Gets the passphrase of AP.
        /// </summary>
        /// <remarks>
        /// Gets a passphrase of AP, which is configured for SoftAp.
        /// \pre Wifi must be successfully connected to AP (e.g. WifiAPIs::GetConnectionState()).
        /// \pre Wi-Fi must be ON.
        /// </remarks>
        /// <privilege>http://tizen.org/privilege/network.get</privilege>
        /// <returns>String containing the passphrase of AP.</returns>
        /// <exception cref="Tizen.TV.NotSupportedException">Thrown when the method is not supported in TV.</exception>
        /// <exception cref="Tizen.TV.UnauthorizedAccessException">Thrown when the application does not have privilege of access.</exception>
        /// <exception cref="Tizen.TV.NetworkException">Thrown when the API call fails.</exception>
        /// <since_tizen> 4 </since_tizen>
        public static string WifiGetAPPassphrase()
        {
            // Getter, so the checker is built with false, even though the value returned is the AP
            // passphrase.
            PriviledgeChecker pc = new PriviledgeChecker(false);
            CallTracker ct = new CallTracker(MethodBase.GetCurrentMethod().Name);

            string passphrase = "";

            // The passphrase comes back through out. The initial empty string above is always
            // replaced by the call.
            int ret = WifiAPIsImpl.Instance.WifiGetAPPassphrase(out passphrase);
            if (ret != (int)Tizen.Network.Connection.ConnectionError.None)
            {
                Log.Error(LogTag, "Failed to GetAPPassphrase, Error - " + (Tizen.Network.Connection.ConnectionError)ret);
                TVConnectionErrorFactory.ThrowConnectionException(ret);
            }
            // Returned only when no exception was thrown on a failure code.
            return passphrase;
        }

        /// <summary>
        /// Adds BSSID for roaming.
        /// </summary>
        /// <remarks>
        /// \pre For a desired effect, use this method before you call WifiActivate().
        ///
        /// \param[in] bssid The BSSID for the AP added for roaming.
        /// </remarks>
        /// <privilege>http://tizen.org/privilege/network.set</privilege>
        /// <exception cref="Tizen.TV.NotSupportedException">Thrown when the method is not supported in TV.</exception>
        /// <exception cref="Tizen.TV.UnauthorizedAccessException">Thrown when the application does not have privilege of access.</exception>
        /// <exception cref="Tizen.TV.NetworkException">Thrown when the API call fails.</exception>
        /// <since_tizen> 4 </since_tizen>
        public static void WifiSetBSSID(string bssid)
        {
            // Adding a roaming target changes configuration, so the checker gets true.
            PriviledgeChecker pc = new PriviledgeChecker(true);
            CallTracker ct = new CallTracker(MethodBase.GetCurrentMethod().Name);

            // The BSSID string is passed as-is. Any format check is left to the implementation and
            // shows up here only as a non-None code.
            int ret = WifiAPIsImpl.Instance.WifiSetBSSID(bssid);
            if (ret != (int)Tizen.Network.Connection.ConnectionError.None)
            {
                Log.Error(LogTag, "Failed to WifiSetBSSID, Error - " + (Tizen.Network.Connection.ConnectionError)ret);
                TVConnectionErrorFactory.ThrowConnectionException(ret);
            }
        }

        /// <summary>
        /// Clears BSSID for roaming.
        /// </summary>
        /// <remarks>
        /// \pre For a desired effect, use this method before you call WifiActivate().
        /// </remarks>
        /// <privilege>http://tizen.org/privilege/network.set</privilege>
        /// <exception cref="Tizen.TV.NotSupportedException">Thrown when the method is not supported in TV.</exception>
        /// <exception cref="Tizen.TV.UnauthorizedAccessException">Thrown when the application does not have privilege of access.</exception>
        /// <exception cref="Tizen.TV.NetworkException">Thrown when the API call fails.</exception>
        /// <since_tizen> 4 </since_tizen>
        public static void WifiFlushBss()
        {
            // Clearing roaming targets changes configuration, so the checker gets true.
            PriviledgeChecker pc = new PriviledgeChecker(true);
            CallTracker ct = new CallTracker(MethodBase.GetCurrentMethod().Name);

            // Clears the BSSIDs added through WifiSetBSSID. Like adding them, this should be done
            // before WifiActivate() to take effect.
            int ret = WifiAPIsImpl.Instance.WifiFlushBss();
            if (ret != (int)Tizen.Network.Connection.ConnectionError.None)
            {
                Log.Error(LogTag, "Failed to flush wifi Bss, Error - " + (Tizen.Network.Connection.ConnectionError)ret);
                TVConnectionErrorFactory.ThrowConnectionException(ret);
            }
        }
    }
}
