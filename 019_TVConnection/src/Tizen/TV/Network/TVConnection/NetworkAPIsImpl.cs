/*
 * Wraps the native Vdcapi network functions for the TV connection layer behind one shared
 * instance. Five internal events each pair a private multicast delegate with a native callback
 * field. The first subscriber to an event triggers a Register method, which builds a delegate,
 * stores it in its field and hands it to Interop.Vdcapi together with the connection handle. The
 * last unsubscriber triggers the matching Unregister method. Native callbacks fan out to the
 * subscribers with a null sender and newly built event args. The remaining methods forward
 * straight to Interop.Vdcapi and return its integer code unchanged, some passing the handle from
 * ConnectionManager.GetConnectionHandle() and some not.
 */
using System;
using Log = Tizen.Log;
using static Interop;

namespace Tizen.TV.Network.TVConnection
{
    internal class NetworkAPIsImpl : IDisposable
    {
        /// <summary>
        /// Set by Dispose(bool) on its first run; any later call sees it and returns at once.
        /// </summary>
        private bool disposed = false;
        /// <summary>
        /// Created eagerly when the type is initialized. Because a static field holds it, the
        /// instance stays reachable, and so do the callback delegates stored in its fields.
        /// </summary>
        private static readonly NetworkAPIsImpl _instance = new NetworkAPIsImpl();

        /// <summary>
        /// The native-callback delegates are kept in fields rather than locals, so the garbage
        /// collector cannot reclaim a delegate while native code may still call it through the
        /// pointer it was given. Each field is overwritten on every call to its Register method and
        /// is never cleared by Unregister.
        /// </summary>
        private Interop.Vdcapi.ClientRegistrationStateChangedCallback EvClientRegistrationStateEventCb;
        private Interop.Vdcapi.DNSLookupStateChangedCallback EvDNSLookupStateEventCb;
        private Interop.Vdcapi.IsOnlineAsyncStateChangedCallback EvIsOnlineAsyncStateEventCb;
        private Interop.Vdcapi.IsOnlineIPV6AsyncStateChangedCallback EvIsOnlineIPV6AsyncStateEventCb;
        private Interop.Vdcapi.TcpSynStateChangedCallback EvTcpSynStateEventCb;

        /// <summary>
        /// Private subscriber lists. A null value means no handler, and the accessors below use the
        /// change to or from null to decide when to register or unregister the native callback.
        /// </summary>
        private event EventHandler<ClientRegistrationStateChangedEventArgs> EvClientRegistrationStateEventArgs;
        private event EventHandler<DNSLookupStateChangedEventArgs> EvDNSLookupStateEventArgs;
        private event EventHandler<IsOnlineAsyncStateChangedEventArgs> EvIsOnlineAsyncStateEventArgs;
        private event EventHandler<IsOnlineIPV6AsyncStateChangedEventArgs> EvIsOnlineIPV6AsyncStateEventArgs;
        private event EventHandler<TcpSynStateChangedEventArgs> EvTcpSynStateEventArgs;

        /// <summary>
        /// Counts subscribers by the null state of the private list. Native registration happens
        /// only when the list goes from empty to one handler, and native unregistration only when
        /// it goes back to empty. A second add logs an error message but still subscribes the
        /// handler, so two adds and one remove leave the native callback installed.
        /// </summary>
        internal event EventHandler<ClientRegistrationStateChangedEventArgs> ClientRegistrationStateEventArgs
        {
            add
            {
                // This is checked before the += below, so only the first subscriber triggers
                // native registration.
                if (EvClientRegistrationStateEventArgs == null)
                {
                    Log.Error(Globals.LogTag,
                        " Registering Callback ");
                    RegisterClientRegistrationStateChangedEventCb();
                }
                else
                {
                    Log.Error(Globals.LogTag,
                        "[Error] Callback already registered please deregister before registering new callback");
                }

                // The handler is added even when native registration failed, because Register only
                // logs and returns. The list is then non-null, so later adds do not retry
                // registration until every handler has been removed.
                EvClientRegistrationStateEventArgs += value;
            }
            remove
            {
                // Removing a handler that was never added leaves the list unchanged. If the list
                // was already null it stays null, and Unregister is still called below.
                EvClientRegistrationStateEventArgs -= value;
                if (EvClientRegistrationStateEventArgs == null)
                {
                    Log.Error(Globals.LogTag,
                        " Deregistering Callback ");
                    UnregisterClientRegistrationStateChangedEventCb();
                }
                else
                    Log.Error(Globals.LogTag,
                        "Multiple registrations happened will deregister when all callbacks are deregistered");
            }
        }

        /// <summary>
        /// Builds the native callback and installs it on the connection handle with IntPtr.Zero as
        /// user data, then logs the outcome. A return other than None is logged and the method
        /// returns without throwing, so the caller cannot see the failure.
        /// </summary>
        private void RegisterClientRegistrationStateChangedEventCb()
        {
            // Neither this local nor the CallTracker is read again in the method.
            PriviledgeChecker priviledgeChecker = new PriviledgeChecker(false);
            CallTracker callTracker =
                new CallTracker(System.Reflection.MethodBase.GetCurrentMethod().Name);
            // The lambda captures this instance, so it reads the current subscriber list at the
            // moment each callback arrives, not the list as it was at registration.
            EvClientRegistrationStateEventCb =
                new Interop.Vdcapi.ClientRegistrationStateChangedCallback((result, eventData,
                    userData) =>
                {
                    // Checked again at call time because a native callback can arrive after the
                    // last handler was removed, and invoking a null delegate would throw
                    // NullReferenceException.
                    if (EvClientRegistrationStateEventArgs != null)
                    {
                        int res = result;
                        IntPtr ev = eventData;
                        Log.Error(Globals.LogTag,
                            "EvClientRegistrationStateEventCb Callback received " + res.ToString() + ev.ToString());
                        // The raw result code and the eventData pointer go into the event args
                        // without any conversion here.
                        EvClientRegistrationStateEventArgs(null,
                            new ClientRegistrationStateChangedEventArgs(result, eventData));
                    }
                });
            var ret = Interop.Vdcapi.SetClientRegistrationStateChangedCallback(
                Tizen.Network.Connection.ConnectionManager.GetConnectionHandle(),
                EvClientRegistrationStateEventCb, IntPtr.Zero);
            // ret is compared with ConnectionError.None cast to int. On failure it is cast back to
            // the enum, so the log shows the error's name when that value is defined.
            if (ret != (int) Tizen.Network.Connection.ConnectionError.None)
            {
                Console.WriteLine("******************************Client Registration fail*****************************");
                Log.Error(Globals.LogTag,
                    "Failed to get register client, Error - " + (Tizen.Network.Connection.ConnectionError) ret);
                return;
            }

            Log.Error(Globals.LogTag, "Success to get register client");
            Console.WriteLine("******************************Client Registration Success******************************");
        }

        /// <summary>
        /// On success or failure the stored delegate field is left as it is; only the next Register
        /// call replaces it.
        /// </summary>
        private void UnregisterClientRegistrationStateChangedEventCb()
        {
            PriviledgeChecker priviledgeChecker = new PriviledgeChecker(false);
            CallTracker callTracker =
                new CallTracker(System.Reflection.MethodBase.GetCurrentMethod().Name);
            var ret = Interop.Vdcapi.UnsetClientRegistrationStateChangedCallback(
                Tizen.Network.Connection.ConnectionManager.GetConnectionHandle());
            if (ret != (int) Tizen.Network.Connection.ConnectionError.None)
            {
                Console.WriteLine("******************************Client Deregistration fail*****************************");
                Log.Error(Globals.LogTag,
                    "Failed to get unregister client, Error - " + (Tizen.Network.Connection.ConnectionError) ret);
                return;
            }

            Log.Error(Globals.LogTag, "Success to get unregister client");
            Console.WriteLine(
                "******************************Client Deregistration Success******************************");
        }

        /// <summary>
        /// Uses the same first-in, last-out counting as ClientRegistrationStateEventArgs: native
        /// registration on the first add, native unregistration when the list becomes empty.
        /// </summary>
        internal event EventHandler<DNSLookupStateChangedEventArgs> DNSLookupStateEventArgs
        {
            add
            {
                if (EvDNSLookupStateEventArgs == null)
                {
                    Log.Error(Globals.LogTag, " Registering Callback ");
                    RegisterDNSLookupStateChangedEventCb();
                }
                else
                {
                    Log.Error(Globals.LogTag, "[Error] Callback already registered please deregister before registering new callback");
                }
                EvDNSLookupStateEventArgs += value;
            }
            remove
            {
                EvDNSLookupStateEventArgs -= value;
                if (EvDNSLookupStateEventArgs == null)
                {
                    Log.Error(Globals.LogTag, " Deregistering Callback ");
                    UnregisterDNSLookupStateChangedEventCb();
                }
                else
                    Log.Error(Globals.LogTag,"Multiple registrations happened will deregister when all callbacks are deregistered");
            }
        }

        private void RegisterDNSLookupStateChangedEventCb()
        {
            PriviledgeChecker priviledgeChecker = new PriviledgeChecker(false);
            CallTracker callTracker = new CallTracker(System.Reflection.MethodBase.GetCurrentMethod().Name);
            // The native callback delivers error before result, and DNSLookupStateChangedEventArgs
            // is built with the same (error, result) order.
            EvDNSLookupStateEventCb = new Interop.Vdcapi.DNSLookupStateChangedCallback((error, result, userData) =>
            {
                if (EvDNSLookupStateEventArgs != null)
                {
                    int res = result;
                    int err = error;
                    Log.Error(Globals.LogTag, "EvDNSLookupStateEventCb Callback received " + res.ToString() + err.ToString());
                    EvDNSLookupStateEventArgs(null,
                        new DNSLookupStateChangedEventArgs(error, result));
                }
            });
            // Failure is logged with the enum name and does not throw, so the add accessor still
            // subscribes the handler.
            var ret = Interop.Vdcapi.SetDNSLookupStateChangedCallback(Tizen.Network.Connection.ConnectionManager.GetConnectionHandle(),
                EvDNSLookupStateEventCb, IntPtr.Zero);
            if (ret != (int) Tizen.Network.Connection.ConnectionError.None)
            {
                Console.WriteLine("******************************DNS Lookup fail*****************************");
                Log.Error(Globals.LogTag, "Failed to get DNS Lookup, Error - " + (Tizen.Network.Connection.ConnectionError) ret);
                return;
            }
            Log.Error(Globals.LogTag, "Success to get DNS Lookup");
            Console.WriteLine("******************************DNS Lookup Success******************************");
        }

        private void UnregisterDNSLookupStateChangedEventCb()
        {
            PriviledgeChecker priviledgeChecker = new PriviledgeChecker(false);
            CallTracker callTracker =
                new CallTracker(System.Reflection.MethodBase.GetCurrentMethod().Name);
            var ret = Interop.Vdcapi.UnsetDNSLookupStateChangedCallback(Tizen.Network.Connection.ConnectionManager.GetConnectionHandle());
            if (ret != (int)Tizen.Network.Connection.ConnectionError.None)
            {
                Console.WriteLine(
                        "******************************DNS Lookup Deregistration fail*****************************");
                Log.Error(Globals.LogTag,
                    "Failed to unregister DNS Lookup, Error - " + (Tizen.Network.Connection.ConnectionError) ret);
                return;
            }

            Log.Error(Globals.LogTag, "Success to unregister DNS Lookup");
            Console.WriteLine(
                "******************************DNS Lookup Deregistration Success******************************");
        }

        /// <summary>
        /// Differs from the other events: RegisterIsOnlineAsyncStateChangedEventCb runs on every
        /// add, not only the first. Each add therefore builds a new delegate, replaces the field
        /// and installs it natively again, while all handlers stay in the one list.
        /// </summary>
        internal event EventHandler<IsOnlineAsyncStateChangedEventArgs> IsOnlineAsyncStateEventArgs
        {
            add
            {
                if (EvIsOnlineAsyncStateEventArgs == null)
                {
                    Log.Error(Globals.LogTag, " Registering Callback ()");
                }
                else
                {
                    Log.Error(Globals.LogTag, "Callback already registered please deregister before registering new callback but still registering callback");
                }
                // Runs on both branches above, so a second add re-registers natively instead of
                // only logging.
                RegisterIsOnlineAsyncStateChangedEventCb();
                EvIsOnlineAsyncStateEventArgs += value;
            }
            remove
            {
                // Removing from an empty list does nothing here, unlike the other events.
                // Unregister is called only when a real removal empties the list.
                if (EvIsOnlineAsyncStateEventArgs == null)
                {
                    Log.Error(Globals.LogTag ,"No callback already registered ignoring deregistration ()");
                }
                else
                {
                    EvIsOnlineAsyncStateEventArgs -= value;
                    if (EvIsOnlineAsyncStateEventArgs == null)
                    {
                        Log.Error(Globals.LogTag, " Deregistering Callback ()");
                        UnregisterIsOnlineAsyncStateChangedEventCb();
                    }
                    else
                        Log.Error(Globals.LogTag, "Multiple registrations happened ");
                }
            }
        }

        private void RegisterIsOnlineAsyncStateChangedEventCb()
        {
            PriviledgeChecker priviledgeChecker = new PriviledgeChecker(false);
            CallTracker callTracker =
                new CallTracker(System.Reflection.MethodBase.GetCurrentMethod().Name);
            // The callback carries only a result code. It is passed unconverted to
            // IsOnlineAsyncStateChangedEventArgs.
            EvIsOnlineAsyncStateEventCb = new Interop.Vdcapi.IsOnlineAsyncStateChangedCallback((result, userData) =>
            {
                if (EvIsOnlineAsyncStateEventArgs != null)
                {
                    int res = result;
                    Log.Error(Globals.LogTag, "EvIsOnlineAsyncStateEventCb Callback received " + res.ToString());
                    EvIsOnlineAsyncStateEventArgs(null,
                        new IsOnlineAsyncStateChangedEventArgs(result));
                }
            });
            var ret = Interop.Vdcapi.SetIsOnlineAsyncStateChangedCallback(Tizen.Network.Connection.ConnectionManager.GetConnectionHandle(),
                EvIsOnlineAsyncStateEventCb, IntPtr.Zero);
            // Failure handling goes to WifiAPIsImpl.ReturnCheckForRegistration instead of the
            // inline logging used by the first two Register methods.
            WifiAPIsImpl.ReturnCheckForRegistration(ret);
        }

        private void UnregisterIsOnlineAsyncStateChangedEventCb()
        {
            PriviledgeChecker priviledgeChecker = new PriviledgeChecker(false);
            CallTracker callTracker =
                new CallTracker(System.Reflection.MethodBase.GetCurrentMethod().Name);
            var ret = Interop.Vdcapi.UnsetIsOnlineAsyncStateChangedCallback(Tizen.Network.Connection.ConnectionManager.GetConnectionHandle());
            // The Unset return code is handed to WifiAPIsImpl.ReturnCheckForDeregistration and not
            // examined here.
            WifiAPIsImpl.ReturnCheckForDeregistration(ret);
        }

        /// <summary>
        /// Counts subscribers the same way as the DNS lookup event. Native registration happens
        /// once, on the first add, and native unregistration when the list becomes empty.
        /// </summary>
        internal event EventHandler<IsOnlineIPV6AsyncStateChangedEventArgs> IsOnlineIPV6AsyncStateEventArgs
        {
            add
            {
                if (EvIsOnlineIPV6AsyncStateEventArgs == null)
                {
                    Log.Error(Globals.LogTag, " Registering Callback ");
                    RegisterIsOnlineIPV6AsyncStateChangedEventCb();
                }
                else
                {
                    Log.Error(Globals.LogTag, "[Error] Callback already registered please deregister before registering new callback");
                }
                EvIsOnlineIPV6AsyncStateEventArgs += value;
            }
            remove
            {
                EvIsOnlineIPV6AsyncStateEventArgs -= value;
                if (EvIsOnlineIPV6AsyncStateEventArgs == null)
                {
                    Log.Error(Globals.LogTag, " Deregistering Callback ");
                    UnregisterIsOnlineIPV6AsyncStateChangedEventCb();
                }
                else
                    Log.Error(Globals.LogTag,"Multiple registrations happened will deregister when all callbacks are deregistered");
            }
        }

        private void RegisterIsOnlineIPV6AsyncStateChangedEventCb()
        {
            PriviledgeChecker priviledgeChecker = new PriviledgeChecker(false);
            CallTracker callTracker =
                new CallTracker(System.Reflection.MethodBase.GetCurrentMethod().Name);
            // This is the IPv6 counterpart of the IsOnline callback, with the same single result
            // code and the same null re-check at call time.
            EvIsOnlineIPV6AsyncStateEventCb = new Interop.Vdcapi.IsOnlineIPV6AsyncStateChangedCallback((result, userData) =>
            {
                if (EvIsOnlineIPV6AsyncStateEventArgs != null)
                {
                    int res = result;
                    Log.Error(Globals.LogTag, "EvIsOnlineIPV6AsyncStateEventCb Callback received " + res.ToString());
                    EvIsOnlineIPV6AsyncStateEventArgs(null,
                        new IsOnlineIPV6AsyncStateChangedEventArgs(result));
                }
            });
            var ret = Interop.Vdcapi.SetIsOnlineIPV6AsyncStateChangedCallback(Tizen.Network.Connection.ConnectionManager.GetConnectionHandle(),
                EvIsOnlineIPV6AsyncStateEventCb, IntPtr.Zero);
            WifiAPIsImpl.ReturnCheckForRegistration(ret);
        }

        private void UnregisterIsOnlineIPV6AsyncStateChangedEventCb()
        {
            PriviledgeChecker priviledgeChecker = new PriviledgeChecker(false);
            CallTracker callTracker =
                new CallTracker(System.Reflection.MethodBase.GetCurrentMethod().Name);
            var ret = Interop.Vdcapi.UnsetIsOnlineIPV6AsyncStateChangedCallback(Tizen.Network.Connection.ConnectionManager.GetConnectionHandle());
            WifiAPIsImpl.ReturnCheckForDeregistration(ret);
        }

        /// <summary>
        /// Same first-add and last-remove counting as the other events. The probe target, though,
        /// is fixed inside RegisterTcpSynStateChangedEventCb, not given by the subscriber.
        /// </summary>
        internal event EventHandler<TcpSynStateChangedEventArgs> TcpSynStateEventArgs
        {
            add
            {
                if (EvTcpSynStateEventArgs == null)
                {
                    Log.Error(Globals.LogTag, " Registering Callback ");
                    RegisterTcpSynStateChangedEventCb();
                }
                else
                {
                    Log.Error(Globals.LogTag, "[Error] Callback already registered please deregister before registering new callback");
                }
                EvTcpSynStateEventArgs += value;
            }
            remove
            {
                EvTcpSynStateEventArgs -= value;
                if (EvTcpSynStateEventArgs == null)
                {
                    Log.Error(Globals.LogTag, " Deregistering Callback ");
                    UnregisterTcpSynStateChangedEventCb();
                }
                else
                    Log.Error(Globals.LogTag,"Multiple registrations happened will deregister when all callbacks are deregistered");
            }
        }

        private void RegisterTcpSynStateChangedEventCb()
        {
            PriviledgeChecker priviledgeChecker = new PriviledgeChecker(false);
            CallTracker callTracker = 
                new CallTracker(System.Reflection.MethodBase.GetCurrentMethod().Name);
            // The lambda captures this local, so all callbacks share one variable, and each
            // callback overwrites it with the latest userData before raising the event.
            TcpSynUserData tempUserData = null;
            EvTcpSynStateEventCb = new Interop.Vdcapi.TcpSynStateChangedCallback((result, userData) =>
            {
                if (EvTcpSynStateEventArgs != null)
                {
                    int res = result;
                    // The callback's userData is already a TcpSynUserData and is passed through to
                    // the event args as received.
                    tempUserData = userData;
                    Log.Error(Globals.LogTag, "EvTcpSynStateEventCb Callback received " + res.ToString());
                    EvTcpSynStateEventArgs(null,
                        new TcpSynStateChangedEventArgs(result, tempUserData));
                }
            });
            // The target is hard-coded: a fixed host name, 10 as the seconds argument and port 80.
            // Subscribers cannot change them.
            var ip = "www.google.com";
            int second = 10;
            int port = 80;
                      
            // The handle, the target values and the callback go to native code in one call, with
            // IntPtr.Zero as the user-data pointer.
            var ret = Interop.Vdcapi.SetTcpSynStateChangedCallback(Tizen.Network.Connection.ConnectionManager.GetConnectionHandle(),
                ip, second, port, EvTcpSynStateEventCb, IntPtr.Zero);
            WifiAPIsImpl.ReturnCheckForRegistration(ret);
        }

        private void UnregisterTcpSynStateChangedEventCb()
        {
            PriviledgeChecker priviledgeChecker = new PriviledgeChecker(false);
            CallTracker callTracker =
                new CallTracker(System.Reflection.MethodBase.GetCurrentMethod().Name);
            var ret = Interop.Vdcapi.UnsetTcpSynStateChangedCallback(Tizen.Network.Connection.ConnectionManager.GetConnectionHandle());
            WifiAPIsImpl.ReturnCheckForDeregistration(ret);
        }

        /// <summary>
        /// The parameter order differs. Callers pass (dNS, addressFamily), but the native function
        /// receives the handle, then addressFamily, then dNS.
        /// </summary>
        internal int NetworkChangeDNS(string dNS, int addressFamily)
        {
            return Interop.Vdcapi.NetworkChangeDNS(Tizen.Network.Connection.ConnectionManager.GetConnectionHandle(), addressFamily, dNS);
        }

        internal int RestoreDNSServer()
        {
            return Interop.Vdcapi.RestoreDNSServer(Tizen.Network.Connection.ConnectionManager.GetConnectionHandle());
        }

        /// <summary>
        /// The native status code is returned. The check's outcome is written back through the ref
        /// result, so the caller must pass an int that is already assigned.
        /// </summary>
        internal int CheckHTTP( string url, string keyword, string requestHeader, ref int result)
        {
            return Interop.Vdcapi.CheckHTTP(Tizen.Network.Connection.ConnectionManager.GetConnectionHandle(), url, keyword, requestHeader, ref result);
        }

        internal int SetArpIntervalForCheckGateway(int arpInterval)
        {
            return Interop.Vdcapi.SetArpIntervalForCheckGateway(Tizen.Network.Connection.ConnectionManager.GetConnectionHandle(), arpInterval);
        }

        /// <summary>
        /// The interval is written back through the ref parameter. The returned int is the native
        /// status, not the interval.
        /// </summary>
        internal int GetArpIntervalForCheckGateway(ref int arpInterval)
        {
            return Interop.Vdcapi.GetArpIntervalForCheckGateway(Tizen.Network.Connection.ConnectionManager.GetConnectionHandle(), ref arpInterval);
        }

        internal int SetVendorName(string vendor)
        {

            return Interop.Vdcapi.SetVendorName(Tizen.Network.Connection.ConnectionManager.GetConnectionHandle(), vendor);
        }

        /// <summary>
        /// data is filled through out marshaling by the native call. The trailing false argument is
        /// fixed here and is not exposed to callers.
        /// </summary>
        internal int GetVendorName(out string data)
        {
            return Interop.Vdcapi.GetVendorName(Tizen.Network.Connection.ConnectionManager.GetConnectionHandle(), out data, false);

        }

        /// <summary>
        /// From here down, the wrappers take no connection handle and pass their arguments straight
        /// to Interop.Vdcapi.
        /// </summary>
        internal int SetVDPrint(bool flag)
        {
            return Interop.Vdcapi.SetVDPrint(flag);
        }

        internal int UtilSetSTSMode(bool mode)
        {
            return Interop.Vdcapi.UtilSetSTSMode(mode);
        }

        internal int UtilSetWakeOnMobileMode(bool mode)
        {
            return Interop.Vdcapi.UtilSetWakeOnMobileMode(mode);
        }

        internal int UtilSetNTPTimeServer(string address)
        {
            return Interop.Vdcapi.UtilSetNTPTimeServer(address);
        }

        internal int UtilSetUseNTP(bool use)
        {
            return Interop.Vdcapi.UtilSetUseNTP(use);
        }

        /// <summary>
        /// The mode is returned through the ref parameter, and the method's own return value is the
        /// native status code.
        /// </summary>
        internal int UtilGetWakeOnMobileMode(ref int mode)
        {
            return Interop.Vdcapi.UtilGetWakeOnMobileMode(ref mode);
        }

        internal int UtilRunEUWirelessRegulationTestMode(string options)
        {
            return Interop.Vdcapi.UtilRunEUWirelessRegulationTestMode(options);
        }
        internal int UtilResetNetworkSettingInfo()
        {
            return Interop.Vdcapi.UtilResetNetworkSettingInfo();
        }

        internal int UtilSetWowFilterSourceIP(string ip)
        {
            return Interop.Vdcapi.UtilSetWowFilterSourceIP(ip);
        }

        /// <summary>
        /// Takes no arguments; the native function's status is returned unchanged, as with
        /// RestoreNetworkInfo below.
        /// </summary>
        internal int SaveNetworkInfo()
        {
            return Interop.Vdcapi.SaveNetworkInfo();
        }

        internal int RestoreNetworkInfo()
        {
            return Interop.Vdcapi.RestoreNetworkInfo();
        }

        /// <summary>
        /// data is an out string filled by native marshaling. The returned int is the status code.
        /// </summary>
        internal int GetNetworkType(out string data)
        {
            return Interop.Vdcapi.GetNetworkType(out data);

        }

        /// <summary>
        /// Accessor for the shared static instance. Subscriptions made through it share one set of
        /// native registrations and one set of delegate fields.
        /// </summary>
        internal static NetworkAPIsImpl Instance => _instance;

        /// <summary>
        /// The finalizer passes false. After Dispose() runs, GC.SuppressFinalize keeps this from
        /// running.
        /// </summary>
        ~NetworkAPIsImpl()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Follows the usual dispose pattern. The disposed flag makes repeat calls return early. No
        /// native callback is unset here, so registrations end only through the events' remove
        /// accessors.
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

            disposed = true;
        }
    }
}
