/*
 * Turns a set of native Wi-Fi notifications into .NET events and passes a group of Wi-Fi queries
 * and commands straight through to Vdcapi. Each of six notifications follows the same pattern: an
 * internal event whose add and remove accessors manage a private backing event, a stored native
 * delegate, and a Register/Unregister pair. The native callback is set when the first handler
 * arrives and unset when the last one leaves. When native code fires, the stored delegate raises
 * the backing event with a null sender and the integer result wrapped in an event-args object. All
 * of this state lives on one static instance reached through Instance.
 */
using System;
using Tizen.Network.Connection;
using Tizen.Network.WiFi;
using System.Reflection;
using static Interop;

namespace Tizen.TV.Network.TVConnection
{
    /// <summary>
    /// One object owns all the backing events and native delegates, so every subscriber in the
    /// process shares the same native registrations.
    /// </summary>
    internal class WifiAPIsImpl : IDisposable
    {
        /// <summary>
        /// Created eagerly during static initialization; Instance returns this object and nothing
        /// else constructs the class.
        /// </summary>
        private readonly static WifiAPIsImpl _instance = new WifiAPIsImpl();
        /// <summary>
        /// Set by Dispose(bool) so later Dispose calls return at once.
        /// </summary>
        private bool disposed = false;
        /// <summary>
        /// Holds the delegate given to native code. Keeping it in a field keeps it reachable for as
        /// long as the native side may call it, because a delegate held only in a local could be
        /// collected.
        /// </summary>
        Vdcapi.WifiIsOnlineAsyncStateChangedCallback EvWifiIsOnlineAsyncStateEventCb = null;

        /// <summary>
        /// Subscribers use this public face. The accessors count handlers through the private
        /// backing event, so native registration follows the first and last subscriber rather than
        /// each one.
        /// </summary>
        internal event EventHandler<WifiIsOnlineAsyncStateChangedEventArgs> WifiIsOnlineAsyncStateEventArgs
        {
            add
            {
                // An empty backing event means no native callback is set yet, so only the first
                // subscriber triggers the native Set call.
                if (EvWifiIsOnlineAsyncStateEventArgs == null)
                {
                    Tizen.Log.Error("Tizen.TV.Network.TVConnection", " Registering Callback ");
                    RegisterWifiIsOnlineAsyncStateChangedEventCb();
                }
                else
                {
                    // A second subscriber is still accepted. The log is written, but the handler
                    // is added on the next line like any other, and no new native registration
                    // happens.
                    Tizen.Log.Error("Tizen.TV.Network.TVConnection", "[Error] Callback already registered please deregister before registering new callback");
                }
                // The handler is added after registration. If native code fires in between, the
                // delegate finds the backing event null and drops the notification.
                EvWifiIsOnlineAsyncStateEventArgs += value;
            }

            remove
            {
                // Removing from an empty event leaves it null. In that case the branch below calls
                // the native Unset again even though nothing was registered.
                EvWifiIsOnlineAsyncStateEventArgs -= value;
                // With two handlers, the first removal leaves one and takes the else branch. The
                // second removal empties the event and unsets the native callback.
                if (EvWifiIsOnlineAsyncStateEventArgs == null)
                {
                    Tizen.Log.Error("Tizen.TV.Network.TVConnection", " Deregistering Callback ");
                    UnregisterWifiIsOnlineAsyncStateChangedEventCb();
                }
                else
                {
                    Tizen.Log.Error("Tizen.TV.Network.TVConnection", "Multiple registrations happened will deregister when all callbacks are deregistered");                    
                }
            }
        }

        /// <summary>
        /// Multicast list that the native delegate invokes; its null or non-null state is the only
        /// record of whether the native callback is set.
        /// </summary>
        private event EventHandler<WifiIsOnlineAsyncStateChangedEventArgs> EvWifiIsOnlineAsyncStateEventArgs = null;

        /// <summary>
        /// Shared by all six Unregister methods. It only logs, to both Console and Tizen.Log, and
        /// returns nothing, so callers cannot see a failure.
        /// </summary>
        internal static void ReturnCheckForDeregistration(int ret)
        {
            if(ret != (int)Tizen.Network.Connection.ConnectionError.None)
            {
                Console.WriteLine("******************************Online Async deregistration fail*****************************");
                // Casting the raw code to ConnectionError prints the enum name when the value is
                // defined and the plain number otherwise.
                Tizen.Log.Error("Tizen.TV.Network.TVConnection", "Failed to get Online Async deregistration, Error - " + (Tizen.Network.Connection.ConnectionError)ret);
            }
            else 
            {
                // Success is also written at error level, so it shows up in the same log filter as
                // failures.
                Log.Error("Tizen.TV.Network.TVConnection", "Success to Online Async deregistration");
                Console.WriteLine("******************************Online Async deregistration Success******************************");
            }
        }

        /// <summary>
        /// Shared by all six Register methods. It has the same log-only behaviour, so a failed Set
        /// still lets the accessor add the handler.
        /// </summary>
        internal static void ReturnCheckForRegistration(int ret)
        {
            if(ret != (int)Tizen.Network.Connection.ConnectionError.None)
            {
                Console.WriteLine("******************************Online Async registration fail*****************************");
                Tizen.Log.Error("Tizen.TV.Network.TVConnection", "Failed to Online Async registration, Error - " + (Tizen.Network.Connection.ConnectionError)ret);
            }
            else 
            {
                Log.Error("Tizen.TV.Network.TVConnection", "Success to Online Async registration");
                Console.WriteLine("******************************Online Async registration Success******************************");
            }
        }

        /// <summary>
        /// Builds the native delegate, stores it in the field, and passes it to Vdcapi with the
        /// connection handle and no user data.
        /// </summary>
        private void RegisterWifiIsOnlineAsyncStateChangedEventCb()
        {
            PriviledgeChecker privChecker = new PriviledgeChecker(false);
            CallTracker callTracker = new CallTracker(MethodBase.GetCurrentMethod().Name);
            // The lambda captures this instance's backing event, so a later native call reaches
            // whatever handlers are subscribed at that moment.
            EvWifiIsOnlineAsyncStateEventCb = delegate (int result, IntPtr userData)
            {
                // Guards against a notification arriving after the last handler was removed but
                // before, or without, a successful native unset.
                if (EvWifiIsOnlineAsyncStateEventArgs != null)
                {
                int res = result;
                    // Sender is always null; handlers get the native result only through the args
                    // object.
                    EvWifiIsOnlineAsyncStateEventArgs(null, new WifiIsOnlineAsyncStateChangedEventArgs(res));
                }
            };
            // ConnectionManager.GetConnectionHandle supplies the native connection handle;
            // IntPtr.Zero is passed as user data, and the delegate ignores its userData argument.
            int ret = Vdcapi.SetWifiIsOnlineAsyncStateChangedCallback(ConnectionManager.GetConnectionHandle(), EvWifiIsOnlineAsyncStateEventCb, IntPtr.Zero);
            // If ret is nonzero, only a log line records it. The backing event still becomes
            // non-null, so later adds will not retry the Set.
            ReturnCheckForRegistration(ret);
        }

        /// <summary>
        /// Called only from the remove accessor once the backing event is empty; it leaves the
        /// stored delegate field as it is.
        /// </summary>
        private void UnregisterWifiIsOnlineAsyncStateChangedEventCb()
        {
            PriviledgeChecker privChecker = new PriviledgeChecker(false);
            CallTracker callTracker = new CallTracker(MethodBase.GetCurrentMethod().Name);
            int ret = Vdcapi.UnsetWifiIsOnlineAsyncStateChangedCallback(ConnectionManager.GetConnectionHandle());
            ReturnCheckForDeregistration(ret);
        }
		
        /// <summary>
        /// Same pattern as the IPv4 online check, with its own delegate field and backing event so
        /// the two notifications register and unregister independently.
        /// </summary>
        Vdcapi.WifiIsOnlineIPV6AsyncStateChangedCallback EvWifiIsOnlineIPV6AsyncStateEventCb = null;

        /// <summary>
        /// First add sets the IPv6 native callback and last remove unsets it, the same counting as
        /// the IPv4 event above.
        /// </summary>
        internal event EventHandler<WifiIsOnlineIPV6AsyncStateChangedEventArgs> WifiIsOnlineIPV6AsyncStateEventArgs
        {
            add
            {
                if (EvWifiIsOnlineIPV6AsyncStateEventArgs == null)
                {
                    Tizen.Log.Error("Tizen.TV.Network.TVConnection", " Registering Callback ");
                    RegisterWifiIsOnlineIPV6AsyncStateChangedEventCb();
                }
                else
                {
                    Tizen.Log.Error("Tizen.TV.Network.TVConnection", "[Error] Callback already registered please deregister before registering new callback");
                }
                EvWifiIsOnlineIPV6AsyncStateEventArgs += value;
            }

            remove
            {
                EvWifiIsOnlineIPV6AsyncStateEventArgs -= value;
                if (EvWifiIsOnlineIPV6AsyncStateEventArgs == null)
                {
                    Tizen.Log.Error("Tizen.TV.Network.TVConnection", " Deregistering Callback ");
                    UnregisterWifiIsOnlineIPV6AsyncStateChangedEventCb();
                }
                else
                {
                    Tizen.Log.Error("Tizen.TV.Network.TVConnection", "Multiple registrations happened will deregister when all callbacks are deregistered");                    
                }
            }
        }

        private event EventHandler<WifiIsOnlineIPV6AsyncStateChangedEventArgs> EvWifiIsOnlineIPV6AsyncStateEventArgs = null;

        /// <summary>
        /// Mirrors the IPv4 register method and differs only in the Vdcapi Set call and the
        /// event-args type.
        /// </summary>
        private void RegisterWifiIsOnlineIPV6AsyncStateChangedEventCb()
        {
            PriviledgeChecker privChecker = new PriviledgeChecker(false);
            CallTracker callTracker = new CallTracker(MethodBase.GetCurrentMethod().Name);
            EvWifiIsOnlineIPV6AsyncStateEventCb = delegate (int result, IntPtr userData)
            {
                if (EvWifiIsOnlineIPV6AsyncStateEventArgs != null)
                {
                    int res = result;
                    EvWifiIsOnlineIPV6AsyncStateEventArgs(null, new WifiIsOnlineIPV6AsyncStateChangedEventArgs(res));
                }
            };
            // Uses the same connection handle as the IPv4 registration.
            int ret = Vdcapi.SetWifiIsOnlineIPV6AsyncStateChangedCallback(ConnectionManager.GetConnectionHandle(), EvWifiIsOnlineIPV6AsyncStateEventCb, IntPtr.Zero);
            ReturnCheckForRegistration(ret);
        }

        private void UnregisterWifiIsOnlineIPV6AsyncStateChangedEventCb()
        {
            PriviledgeChecker privChecker = new PriviledgeChecker(false);
            CallTracker callTracker = new CallTracker(MethodBase.GetCurrentMethod().Name);
            int ret = Vdcapi.UnsetWifiIsOnlineIPV6AsyncStateChangedCallback(ConnectionManager.GetConnectionHandle());
            ReturnCheckForDeregistration(ret);
        }

        /// <summary>
        /// Delegate for the scan-finished notification; its integer is named error rather than
        /// result, and it is forwarded unchanged.
        /// </summary>
        Vdcapi.WifiScanFinishedStateChangedCallback EvWifiScanFinishedStateEventCb = null;

        internal event EventHandler<WifiScanFinishedStateChangedEventArgs> WifiScanFinishedStateEventArgs
        {
            add
            {
                if (EvWifiScanFinishedStateEventArgs == null)
                {
                    Tizen.Log.Error("Tizen.TV.Network.TVConnection", " Registering Callback ");
                    RegisterWifiScanFinishedStateChangedEventCb();
                }
                else
                {
                    Tizen.Log.Error("Tizen.TV.Network.TVConnection", "[Error] Callback already registered please deregister before registering new callback");
                }
                EvWifiScanFinishedStateEventArgs += value;
            }

            remove
            {
                EvWifiScanFinishedStateEventArgs -= value;
                if (EvWifiScanFinishedStateEventArgs == null)
                {
                    Tizen.Log.Error("Tizen.TV.Network.TVConnection", " Deregistering Callback ");
                    UnregisterWifiScanFinishedStateChangedEventCb();
                }
                else
                {
                    Tizen.Log.Error("Tizen.TV.Network.TVConnection", "Multiple registrations happened will deregister when all callbacks are deregistered");                    
                }
            }
        }

        private event EventHandler<WifiScanFinishedStateChangedEventArgs> EvWifiScanFinishedStateEventArgs = null;

        /// <summary>
        /// Same build-store-register steps as the online checks.
        /// </summary>
        private void RegisterWifiScanFinishedStateChangedEventCb()
        {
            PriviledgeChecker privChecker = new PriviledgeChecker(false);
            CallTracker callTracker = new CallTracker(MethodBase.GetCurrentMethod().Name);
            EvWifiScanFinishedStateEventCb = delegate (int error, IntPtr userData)
            {
                if (EvWifiScanFinishedStateEventArgs != null)
                {
                    int erro = error;
                    EvWifiScanFinishedStateEventArgs(null, new WifiScanFinishedStateChangedEventArgs(erro));
                }
            };
            // This Set call takes no handle, only the delegate and user data.
            int ret = Vdcapi.SetWifiScanFinishedStateChangedCallback(EvWifiScanFinishedStateEventCb, IntPtr.Zero);
            ReturnCheckForRegistration(ret);
        }

        private void UnregisterWifiScanFinishedStateChangedEventCb()
        {
            PriviledgeChecker privChecker = new PriviledgeChecker(false);
            CallTracker callTracker = new CallTracker(MethodBase.GetCurrentMethod().Name);
            int ret = Vdcapi.UnsetWifiScanFinishedStateChangedCallback(ConnectionManager.GetConnectionHandle());
            ReturnCheckForDeregistration(ret);
        }

        /// <summary>
        /// Gateway notification that is registered against the Wi-Fi manager handle instead of the
        /// connection handle.
        /// </summary>
        Vdcapi.WifiAPGatewayAsyncStateChangedCallback EvWifiAPGatewayAsyncStateEventCb = null;

        internal event EventHandler<WifiAPGatewayAsyncStateChangedEventArgs> WifiAPGatewayAsyncStateEventArgs
        {
            add
            {
                if (EvWifiAPGatewayAsyncStateEventArgs == null)
                {
                    Tizen.Log.Error("Tizen.TV.Network.TVConnection", " Registering Callback ");
                    RegisterWifiAPGatewayAsyncStateChangedEventCb();
                }
                else
                {
                    Tizen.Log.Error("Tizen.TV.Network.TVConnection", "[Error] Callback already registered please deregister before registering new callback");
                }
                EvWifiAPGatewayAsyncStateEventArgs += value;
            }

            remove
            {
                EvWifiAPGatewayAsyncStateEventArgs -= value;
                if (EvWifiAPGatewayAsyncStateEventArgs == null)
                {
                    Tizen.Log.Error("Tizen.TV.Network.TVConnection", " Deregistering Callback ");
                    UnregisterWifiAPGatewayAsyncStateChangedEventCb();
                }
                else
                {
                    Tizen.Log.Error("Tizen.TV.Network.TVConnection", "Multiple registrations happened will deregister when all callbacks are deregistered");                    
                }
            }
        }

        private event EventHandler<WifiAPGatewayAsyncStateChangedEventArgs> EvWifiAPGatewayAsyncStateEventArgs = null;

        private void RegisterWifiAPGatewayAsyncStateChangedEventCb()
        {
            PriviledgeChecker privChecker = new PriviledgeChecker(false);
            CallTracker callTracker = new CallTracker(MethodBase.GetCurrentMethod().Name);
            // The native error code is copied as-is into WifiAPGatewayAsyncStateChangedEventArgs;
            // no mapping is applied here.
            EvWifiAPGatewayAsyncStateEventCb = delegate (int error, IntPtr userData)
            {
                if (EvWifiAPGatewayAsyncStateEventArgs != null)
                {
                        int erro = error;
                    EvWifiAPGatewayAsyncStateEventArgs(null, new WifiAPGatewayAsyncStateChangedEventArgs(erro));
                }
            };
            // WiFiManager.GetWiFiHandle supplies the SafeWiFiManagerHandle that this Set call
            // expects.
            SafeWiFiManagerHandle safeWiFiManagerHandle = WiFiManager.GetWiFiHandle();
            int ret = Vdcapi.SetWifiAPGatewayAsyncStateChangedCallback(safeWiFiManagerHandle, EvWifiAPGatewayAsyncStateEventCb, IntPtr.Zero);
            ReturnCheckForRegistration(ret);
        }

        private void UnregisterWifiAPGatewayAsyncStateChangedEventCb()
        {
            PriviledgeChecker privChecker = new PriviledgeChecker(false);
            CallTracker callTracker = new CallTracker(MethodBase.GetCurrentMethod().Name);
            int ret = Vdcapi.UnsetWifiAPGatewayAsyncStateChangedCallback(ConnectionManager.GetConnectionHandle());
            ReturnCheckForDeregistration(ret);
        }

        /// <summary>
        /// IPv6 counterpart of the gateway notification, using the same Wi-Fi manager handle path.
        /// </summary>
        Vdcapi.WifiAPGateway6AsyncStateChangedCallback EvWifiAPGateway6AsyncStateEventCb = null;

        internal event EventHandler<WifiAPGateway6AsyncStateChangedEventArgs> WifiAPGateway6AsyncStateEventArgs
        {
            add
            {
                if (EvWifiAPGateway6AsyncStateEventArgs == null)
                {
                    Tizen.Log.Error("Tizen.TV.Network.TVConnection", " Registering Callback ");
                    RegisterWifiAPGateway6AsyncStateChangedEventCb();
                }
                else
                {
                    Tizen.Log.Error("Tizen.TV.Network.TVConnection", "[Error] Callback already registered please deregister before registering new callback");
                }
                EvWifiAPGateway6AsyncStateEventArgs += value;
            }

            remove
            {
                EvWifiAPGateway6AsyncStateEventArgs -= value;
                if (EvWifiAPGateway6AsyncStateEventArgs == null)
                {
                    Tizen.Log.Error("Tizen.TV.Network.TVConnection", " Deregistering Callback ");
                    UnregisterWifiAPGateway6AsyncStateChangedEventCb();
                }
                else
                {
                    Tizen.Log.Error("Tizen.TV.Network.TVConnection", "Multiple registrations happened will deregister when all callbacks are deregistered");                    
                }
            }
        }

        private event EventHandler<WifiAPGateway6AsyncStateChangedEventArgs> EvWifiAPGateway6AsyncStateEventArgs = null;

        private void RegisterWifiAPGateway6AsyncStateChangedEventCb()
        {
            PriviledgeChecker privChecker = new PriviledgeChecker(false);
            CallTracker callTracker = new CallTracker(MethodBase.GetCurrentMethod().Name);
            EvWifiAPGateway6AsyncStateEventCb = delegate (int error, IntPtr userData)
            {
                if (EvWifiAPGateway6AsyncStateEventArgs != null)
                {
                    int erro = error;
                    EvWifiAPGateway6AsyncStateEventArgs(null, new WifiAPGateway6AsyncStateChangedEventArgs(erro));
                }
            };
            // Fetches the Wi-Fi manager handle again at registration time rather than caching it.
            SafeWiFiManagerHandle safeWiFiManagerHandle = WiFiManager.GetWiFiHandle();
            int ret = Vdcapi.SetWifiAPGateway6AsyncStateChangedCallback(safeWiFiManagerHandle, EvWifiAPGateway6AsyncStateEventCb, IntPtr.Zero);
            ReturnCheckForRegistration(ret);
        }

        private void UnregisterWifiAPGateway6AsyncStateChangedEventCb()
        {
            PriviledgeChecker privChecker = new PriviledgeChecker(false);
            CallTracker callTracker = new CallTracker(MethodBase.GetCurrentMethod().Name);
            int ret = Vdcapi.UnsetWifiAPGateway6AsyncStateChangedCallback(ConnectionManager.GetConnectionHandle());
            ReturnCheckForDeregistration(ret);
        }

        /// <summary>
        /// Delegate for single-channel scan results; unlike the others, its second parameter is an
        /// int rather than an IntPtr.
        /// </summary>
        Vdcapi.WifiSingleChannelScanStateChangedCallback EvWifiSingleChannelScanStateEventCb = null;

        internal event EventHandler<WifiSingleChannelScanStateChangedEventArgs> WifiSingleChannelScanStateEventArgs
        {
            add
            {
                if (EvWifiSingleChannelScanStateEventArgs == null)
                {
                    Tizen.Log.Error("Tizen.TV.Network.TVConnection", " Registering Callback ");
                    RegisterWifiSingleChannelScanStateChangedEventCb();
                }
                else
                {
                    Tizen.Log.Error("Tizen.TV.Network.TVConnection", "[Error] Callback already registered please deregister before registering new callback");
                }
                EvWifiSingleChannelScanStateEventArgs += value;
            }

            remove
            {
                EvWifiSingleChannelScanStateEventArgs -= value;
                if (EvWifiSingleChannelScanStateEventArgs == null)
                {
                    Tizen.Log.Error("Tizen.TV.Network.TVConnection", " Deregistering Callback ");
                    UnregisterWifiSingleChannelScanStateChangedEventCb();
                }
                else
                {
                    Tizen.Log.Error("Tizen.TV.Network.TVConnection", "Multiple registrations happened will deregister when all callbacks are deregistered");                    
                }
            }
        }

        private event EventHandler<WifiSingleChannelScanStateChangedEventArgs> EvWifiSingleChannelScanStateEventArgs = null;

        private void RegisterWifiSingleChannelScanStateChangedEventCb()
        {
            PriviledgeChecker privChecker = new PriviledgeChecker(false);
            CallTracker callTracker = new CallTracker(MethodBase.GetCurrentMethod().Name);
            // temp is still 0 when it is passed to the Set call below. Assignments made inside the
            // callback later only change this captured local.
            int temp = 0;
            // The callback receives an int userData, copies it into data and temp, and forwards
            // only the error code to subscribers.
            EvWifiSingleChannelScanStateEventCb = delegate (int error, int userData)
            {
                if (EvWifiSingleChannelScanStateEventArgs != null)
                {
                    int erro =  error;
                    int data = userData;
                    temp = userData;
                    EvWifiSingleChannelScanStateEventArgs(null, new WifiSingleChannelScanStateChangedEventArgs(erro));
                }
            };
            // The first argument is the integer temp rather than a handle, and IntPtr.Zero is
            // given as user data.
            int ret = Vdcapi.SetWifiSingleChannelScanStateChangedCallback(temp, EvWifiSingleChannelScanStateEventCb, IntPtr.Zero);
            ReturnCheckForRegistration(ret);
        }

        private void UnregisterWifiSingleChannelScanStateChangedEventCb()
        {
            PriviledgeChecker privChecker = new PriviledgeChecker(false);
            CallTracker callTracker = new CallTracker(MethodBase.GetCurrentMethod().Name);
            int ret = Vdcapi.UnsetWifiSingleChannelScanStateChangedCallback(ConnectionManager.GetConnectionHandle());
            ReturnCheckForDeregistration(ret);
        }

        /// <summary>
        /// The members from here to Instance forward directly to Vdcapi. They return its raw
        /// integer status unchanged and add no logging or checks.
        /// </summary>
        internal int WifiSetModuleHigh()
        {
            return Vdcapi.WifiSetModuleHigh();
        }

        internal int WifiSetModuleLow()
        {
            return Vdcapi.WifiSetModuleLow();
        }

        /// <summary>
        /// The native call writes its answer into isHigh; the return value is the status code, not
        /// the high or low state.
        /// </summary>
        internal int WifiIsModuleHigh(ref int isHigh)
        {
            return Vdcapi.WifiIsModuleHigh(ref isHigh);
        }

        /// <summary>
        /// The bool is passed straight through; any conversion to a native type is left to the
        /// Vdcapi declaration.
        /// </summary>
        internal int WifiSetEnable(bool set)
        {
            return Vdcapi.WifiSetEnable(set);
        }

        /// <summary>
        /// As with WifiIsModuleHigh, state is filled in by native code and the return value only
        /// reports success or failure.
        /// </summary>
        internal int WifiGetEnable(ref int state)
        {
            return Vdcapi.WifiGetEnable(ref state);
        }

        /// <summary>
        /// Uses the Wi-Fi manager handle; data is assigned by the native call through out.
        /// </summary>
        internal int WifiAPGetProtocol(out string data)
        {
            return Vdcapi.WifiAPGetProtocol(WiFiManager.GetWiFiHandle(), out data);
        }

        /// <summary>
        /// Fills bandwidth through ref using the Wi-Fi manager handle; the caller's initial value
        /// is passed in too.
        /// </summary>
        internal int WifiAPGetBandwidth(ref int bandwidth)
        {
            return Vdcapi.WifiAPGetBandwidth(WiFiManager.GetWiFiHandle(), ref bandwidth);
        }

        /// <summary>
        /// featureSupported is written by native code as an int flag; callers read it only after
        /// checking the returned status.
        /// </summary>
        internal int WifiCheckTDLSP2PHandoverFeature(ref int featureSupported)
        {
            return Vdcapi.WifiCheckTDLSP2PHandoverFeature(ref featureSupported);
        }

        /// <summary>
        /// The passphrase comes back as a managed string through out; nothing here clears or masks
        /// it.
        /// </summary>
        internal int WifiGetAPPassphrase(out string passkey)
        {
            return Vdcapi.WifiGetAPPassphrase(out passkey);
        }

        /// <summary>
        /// The BSSID string is passed on unvalidated, so format checking is left to native code.
        /// </summary>
        internal int WifiSetBSSID(string bssid)
        {
            return Vdcapi.WifiSetBSSID(bssid);
        }

        /// <summary>
        /// Takes no handle or arguments and returns the native status directly.
        /// </summary>
        internal int WifiFlushBss()
        {
            return Vdcapi.WifiFlushBss();
        }

        /// <summary>
        /// The only way callers reach the shared object and its events.
        /// </summary>
        internal static WifiAPIsImpl Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Runs only if Dispose was never called, because Dispose suppresses finalization.
        /// </summary>
        ~WifiAPIsImpl()
        {
            Dispose(false);
        }

        /// <summary>
        /// Standard dispose pattern: does the work with disposing true, then stops the finalizer
        /// from running it again.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases nothing and unsets no native callbacks. It only records that disposal happened,
        /// and repeated calls return at the first check.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
            }
            // After this, both the finalizer path and further Dispose calls return early.
            disposed = true;
        }
    }
}
