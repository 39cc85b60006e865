/*
 * Exposes TV network operations as static methods and events that forward to the shared
 * NetworkAPIsImpl.Instance object. Every method follows the same sequence: build a
 * PriviledgeChecker, which throws MethodAccessException if the caller lacks the privilege, then a
 * CallTracker for entry logging, then the matching Instance method, which returns an integer
 * status. A status other than ConnectionError.None is logged and handed to
 * TVConnectionErrorFactory.ThrowConnectionException, except in RestoreDNSServer, which only logs.
 * Methods with Get in their name, and CheckHTTP, check the get privilege; all others check set.
 */
using System;
using System.Reflection;
using static Tizen.Log;
using Tizen.Network.Connection;

namespace Tizen.TV.Network.TVConnection
{
    // APIs
    public static class NetworkAPIs
    {
        /// <summary>
        /// Each event's add and remove forward to the same-named event on NetworkAPIsImpl.Instance,
        /// so this class keeps no handler list of its own; unsubscribing here removes a handler
        /// from that instance.
        /// </summary>
        public static event EventHandler<ClientRegistrationStateChangedEventArgs> ClientRegistrationStateEventArgs
        {
            add { NetworkAPIsImpl.Instance.ClientRegistrationStateEventArgs += value; }
            remove { NetworkAPIsImpl.Instance.ClientRegistrationStateEventArgs -= value; }
        }
        public static event EventHandler<DNSLookupStateChangedEventArgs> DNSLookupStateEventArgs
        {
            add { NetworkAPIsImpl.Instance.DNSLookupStateEventArgs += value; }
            remove { NetworkAPIsImpl.Instance.DNSLookupStateEventArgs -= value; }
        }
        public static event EventHandler<IsOnlineAsyncStateChangedEventArgs> IsOnlineAsyncStateEventArgs
        {
            add { NetworkAPIsImpl.Instance.IsOnlineAsyncStateEventArgs += value; }
            remove { NetworkAPIsImpl.Instance.IsOnlineAsyncStateEventArgs -= value; }
        }
        public static event EventHandler<IsOnlineIPV6AsyncStateChangedEventArgs> IsOnlineIPV6AsyncStateEventArgs
        {
            add { NetworkAPIsImpl.Instance.IsOnlineIPV6AsyncStateEventArgs += value; }
            remove { NetworkAPIsImpl.Instance.IsOnlineIPV6AsyncStateEventArgs -= value; }
        }

        public static event EventHandler<TcpSynStateChangedEventArgs> TcpSynStateEventArgs
        {
            add { NetworkAPIsImpl.Instance.TcpSynStateEventArgs += value; }
            remove { NetworkAPIsImpl.Instance.TcpSynStateEventArgs -= value; }
        }

        /// <summary>
        /// The privilege check comes first, so a refused caller gets MethodAccessException before
        /// CallTracker writes its "Entered" line and before Instance is touched. dNS and
        /// addressFamily are passed on as given.
        /// </summary>
        public static void NetworkChangeDNS (string dNS, int addressFamily)
        {
            // pc is not used after construction; building it is what runs the check and may throw.
            PriviledgeChecker pc = new PriviledgeChecker(true);
            // MethodBase.GetCurrentMethod().Name yields the wrapper's own name, for example
            // "NetworkChangeDNS", which appears in the Entered and Left log lines.
            CallTracker ct = new CallTracker(MethodBase.GetCurrentMethod().Name);
            int ret = NetworkAPIsImpl.Instance.NetworkChangeDNS(dNS, addressFamily);
            if (ret != (int)ConnectionError.None)
            {
                // Casting the int to ConnectionError makes the log show the member name when ret
                // matches one, and the plain number otherwise.
                Error("Tizen.TV.Network.TVConnection", "Failed to change DNS, Error - " + (ConnectionError)ret);
                TVConnectionErrorFactory.ThrowConnectionException(ret);
            }
        }

        /// <summary>
        /// A failed status is only logged here and no exception is raised, so the call returns
        /// normally either way.
        /// </summary>
        public static void RestoreDNSServer()
        {
            PriviledgeChecker pc = new PriviledgeChecker(true);
            CallTracker ct = new CallTracker(MethodBase.GetCurrentMethod().Name);
            int ret = NetworkAPIsImpl.Instance.RestoreDNSServer();
            if ( ret != (int)ConnectionError.None)
            {
                Error("Tizen.TV.Network.TVConnection", "Failed to restore DNS Server, Error - " + (ConnectionError)ret);
            }
        }

        /// <summary>
        /// result is forwarded by ref, so whatever Instance.CheckHTTP stores in it reaches the
        /// caller; only the returned status, not result, decides whether an error is logged and
        /// passed on. This check needs only the get privilege.
        /// </summary>
        public static void CheckHTTP( string url, string keyword, string requestHeader, ref int result)
        {
            PriviledgeChecker pc = new PriviledgeChecker(false);
            CallTracker ct = new CallTracker(MethodBase.GetCurrentMethod().Name);
            int ret = NetworkAPIsImpl.Instance.CheckHTTP(url, keyword, requestHeader, ref result);
            if (ret != (int)ConnectionError.None)
            {
                Error("Tizen.TV.Network.TVConnection", "Failed to Check HTTP, Error - " + (ConnectionError)ret);
                TVConnectionErrorFactory.ThrowConnectionException(ret);
            }
        }

        public static void SetArpIntervalForCheckGateway(int arpInterval)
        {
            PriviledgeChecker pc = new PriviledgeChecker(true);
            CallTracker ct = new CallTracker(MethodBase.GetCurrentMethod().Name);
            int ret = NetworkAPIsImpl.Instance.SetArpIntervalForCheckGateway(arpInterval);
            if (ret != (int)ConnectionError.None)
            {
                Error("Tizen.TV.Network.TVConnection", "Failed to Set Arp Interval for check gateway, Error - " + (ConnectionError)ret);
                TVConnectionErrorFactory.ThrowConnectionException(ret);
            }
        }

        /// <summary>
        /// arpInterval is forwarded by ref and, on success, its value after the call is written to
        /// the log.
        /// </summary>
        public static void GetArpIntervalForCheckGateway(ref int arpInterval)
        {
            PriviledgeChecker pc = new PriviledgeChecker(false);
            CallTracker ct = new CallTracker(MethodBase.GetCurrentMethod().Name);
            int ret = NetworkAPIsImpl.Instance.GetArpIntervalForCheckGateway(ref arpInterval);
            if (ret != (int)ConnectionError.None)
            {
                Error("Tizen.TV.Network.TVConnection", "Failed to get Arp Interval for check gateway, Error - " + (ConnectionError)ret);
                TVConnectionErrorFactory.ThrowConnectionException(ret);
            }
            else
            {
                Error("Tizen.TV.Network.TVConnection", "Success to get Arp Interval for check gateway,  Value = " + arpInterval);
            }
        }

        public static void SetVendorName(string vendor)
        {
            PriviledgeChecker pc = new PriviledgeChecker(true);
            CallTracker ct = new CallTracker(MethodBase.GetCurrentMethod().Name);
            int ret = NetworkAPIsImpl.Instance.SetVendorName(vendor);
            if (ret != (int)ConnectionError.None)
            {
                Error("Tizen.TV.Network.TVConnection", "Failed to set vendor name, Error - " + (ConnectionError)ret);
                TVConnectionErrorFactory.ThrowConnectionException(ret);
            }
            else
            {
                Error("Tizen.TV.Network.TVConnection", "Success to set vendor name");
            }
        }

        /// <summary>
        /// The empty-string initial value is always replaced, since C# requires the callee to
        /// assign an out argument. On success the name is both logged and returned.
        /// </summary>
        public static string GetVendorName()
        {
            PriviledgeChecker pc = new PriviledgeChecker(false);
            CallTracker ct = new CallTracker(MethodBase.GetCurrentMethod().Name);
            string vendor = "";
            int ret = NetworkAPIsImpl.Instance.GetVendorName(out vendor);
            if (ret != (int)ConnectionError.None)
            {
                Error("Tizen.TV.Network.TVConnection", "Failed to get vendor name, Error - " + (ConnectionError)ret);
                TVConnectionErrorFactory.ThrowConnectionException(ret);
            }
            else
            {
                Error("Tizen.TV.Network.TVConnection", "Success to get vendor name,: " + vendor);
            }
            return vendor;
        }

        /// <summary>
        /// Needs the set privilege; flag is forwarded as given and a failed status goes to the
        /// error factory.
        /// </summary>
        public static void SetVDPrint(bool flag)
        {
            PriviledgeChecker pc = new PriviledgeChecker(true);
            CallTracker ct = new CallTracker(MethodBase.GetCurrentMethod().Name);
            int ret = NetworkAPIsImpl.Instance.SetVDPrint(flag);
            if (ret != (int)ConnectionError.None)
            {
                Error("Tizen.TV.Network.TVConnection", "Failed to set vd print, Error - " + (ConnectionError)ret);
                TVConnectionErrorFactory.ThrowConnectionException(ret);
            }
        }

        /// <summary>
        /// Same pattern as the other setters: the bool is forwarded unchanged and only the returned
        /// status is checked.
        /// </summary>
        public static void UtilSetSTSMode(bool mode)
        {
            PriviledgeChecker pc = new PriviledgeChecker(true);
            CallTracker ct = new CallTracker(MethodBase.GetCurrentMethod().Name);
            int ret = NetworkAPIsImpl.Instance.UtilSetSTSMode(mode);
            if (ret != (int)ConnectionError.None)
            {

                Error("Tizen.TV.Network.TVConnection", "Failed to set STS Mode, Error - " + (ConnectionError)ret);
                TVConnectionErrorFactory.ThrowConnectionException(ret);

            }
        }

        public static void UtilSetWakeOnMobileMode(bool mode)
        {
            PriviledgeChecker pc = new PriviledgeChecker(true);
            CallTracker ct = new CallTracker(MethodBase.GetCurrentMethod().Name);
            int ret = NetworkAPIsImpl.Instance.UtilSetWakeOnMobileMode(mode);
            if (ret != (int)ConnectionError.None)
            {

                Error("Tizen.TV.Network.TVConnection", "Failed to set Wake On Mobile Mode, Error - " + (ConnectionError)ret);
                TVConnectionErrorFactory.ThrowConnectionException(ret);

            }
        }

        /// <summary>
        /// address is forwarded as given; any format rules belong to the Instance call, not to this
        /// wrapper.
        /// </summary>
        public static void UtilSetNTPTimeServer(string address)
        {
            PriviledgeChecker pc = new PriviledgeChecker(true);
            CallTracker ct = new CallTracker(MethodBase.GetCurrentMethod().Name);

            int ret = NetworkAPIsImpl.Instance.UtilSetNTPTimeServer(address);
            if (ret != (int)ConnectionError.None)
            {
                Error("Tizen.TV.Network.TVConnection", "Failed to set NTP Time Server, Error - " + (ConnectionError)ret);
                TVConnectionErrorFactory.ThrowConnectionException(ret);
            }
        }

        public static void UtilSetUseNTP(bool use)
        {
            PriviledgeChecker pc = new PriviledgeChecker(true);
            CallTracker ct = new CallTracker(MethodBase.GetCurrentMethod().Name);
            int ret = NetworkAPIsImpl.Instance.UtilSetUseNTP(use);
            if (ret != (int)ConnectionError.None)
            {
                Error("Tizen.TV.Network.TVConnection", "Failed to set Use NTP, Error - " + (ConnectionError)ret);
                TVConnectionErrorFactory.ThrowConnectionException(ret);
            }
        }

        /// <summary>
        /// mode is an int passed by ref, unlike the bool taken by UtilSetWakeOnMobileMode, so the
        /// value read back is an integer rather than a bool.
        /// </summary>
        public static void UtilGetWakeOnMobileMode(ref int mode)
        {
            PriviledgeChecker pc = new PriviledgeChecker(false);
            CallTracker ct = new CallTracker(MethodBase.GetCurrentMethod().Name);
            int ret = NetworkAPIsImpl.Instance.UtilGetWakeOnMobileMode(ref mode);
            if (ret != (int)ConnectionError.None)
            {
                Error("Tizen.TV.Network.TVConnection", "Failed to get WakeUp On Mobile Mode, Error - " + (ConnectionError)ret);
                TVConnectionErrorFactory.ThrowConnectionException(ret);
            }
        }
        /// <summary>
        /// Requires the set privilege; options is passed through unchanged.
        /// </summary>
        public static void UtilRunEUWirelessRegulationTestMode(string options)
        {
            PriviledgeChecker pc = new PriviledgeChecker(true);
            CallTracker ct = new CallTracker(MethodBase.GetCurrentMethod().Name);

            int ret = NetworkAPIsImpl.Instance.UtilRunEUWirelessRegulationTestMode(options);
            if (ret != (int)ConnectionError.None)
            {
                Error("Tizen.TV.Network.TVConnection", "Failed to run EU Wireless Regulation Test Mode, Error - " + (ConnectionError)ret);
                TVConnectionErrorFactory.ThrowConnectionException(ret);
            }
        }

        /// <summary>
        /// Takes no arguments; the reset happens entirely behind Instance and needs the set
        /// privilege.
        /// </summary>
        public static void UtilResetNetworkSettingInfo()
        {
            PriviledgeChecker pc = new PriviledgeChecker(true);
            CallTracker ct = new CallTracker(MethodBase.GetCurrentMethod().Name);
            int ret = NetworkAPIsImpl.Instance.UtilResetNetworkSettingInfo();
            if (ret != (int)ConnectionError.None)
            {
                Error("Tizen.TV.Network.TVConnection", "Failed to reset Network Setting Info, Error - " + (ConnectionError)ret);
                TVConnectionErrorFactory.ThrowConnectionException(ret);
            }
        }

        /// <summary>
        /// ip is passed on as a string without parsing here, so a malformed address surfaces only
        /// through the returned status.
        /// </summary>
        public static void UtilSetWowFilterSourceIP(string ip)
        {
            PriviledgeChecker pc = new PriviledgeChecker(true);
            CallTracker ct = new CallTracker(MethodBase.GetCurrentMethod().Name);
            int ret = NetworkAPIsImpl.Instance.UtilSetWowFilterSourceIP(ip);
            if (ret != (int)ConnectionError.None)
            {
                Error("Tizen.TV.Network.TVConnection", "Failed to set Wow Filter Source IP, Error - " + (ConnectionError)ret);
                TVConnectionErrorFactory.ThrowConnectionException(ret);
            }
        }

        /// <summary>
        /// SaveNetworkInfo and RestoreNetworkInfo take no arguments and any saved state lives
        /// behind Instance; this class does not enforce that a save comes before a restore.
        /// </summary>
        public static void SaveNetworkInfo()
        {
            PriviledgeChecker pc = new PriviledgeChecker(true);
            CallTracker ct = new CallTracker(MethodBase.GetCurrentMethod().Name);
            int ret = NetworkAPIsImpl.Instance.SaveNetworkInfo();
            if (ret != (int)ConnectionError.None)
            {
                Error("Tizen.TV.Network.TVConnection", "Failed to SaveNetworkInfo, Error - " + (ConnectionError)ret);
                TVConnectionErrorFactory.ThrowConnectionException(ret);
            }
        }

        public static void RestoreNetworkInfo()
        {
            PriviledgeChecker pc = new PriviledgeChecker(true);
            CallTracker ct = new CallTracker(MethodBase.GetCurrentMethod().Name);
            int ret = NetworkAPIsImpl.Instance.RestoreNetworkInfo();
            if (ret != (int)ConnectionError.None)
            {
                Error("Tizen.TV.Network.TVConnection", "Failed to RestoreNetworkInfo, Error - " + (ConnectionError)ret);
                TVConnectionErrorFactory.ThrowConnectionException(ret);
            }
        }

        /// <summary>
        /// network is declared without a value; the out argument guarantees Instance assigns it
        /// before it is returned.
        /// </summary>
        public static string GetNetworkType()
        {
            PriviledgeChecker pc = new PriviledgeChecker(false);
            CallTracker ct = new CallTracker(MethodBase.GetCurrentMethod().Name);

            string network;
            int ret = NetworkAPIsImpl.Instance.GetNetworkType(out network);
            if (ret != (int)ConnectionError.None)
            {
                Error("Tizen.TV.Network.TVConnection", "Failed to get network type, Error - " + (ConnectionError)ret);
                TVConnectionErrorFactory.ThrowConnectionException(ret);
            }
            return network;
        }
    }
}
