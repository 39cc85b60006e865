/*
 * Sends commands and events to a stub application over a custom IPC proxy, and connects to it only
 * when something needs to be sent. When the proxy is not connected yet, each send call starts a
 * background connection attempt and keeps what it can. It keeps a list of BPI events, only the
 * latest OnSelected bundle, and a list of component events reduced to command and UID. Once the
 * proxy reports Connected, those buffers are sent in that order and cleared. A state value under
 * stateLock moves from Disconnected to Connecting to Connected. The disconnect and reject handlers
 * set it back to Disconnected.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Common.CustomIPC;
using Tizen.TV.Service.CoBA.Common.CustomIPC.Proxy;
using Tizen.TV.System;

namespace Tizen.TV.Service.ViewPlugin.Common
{
    internal class IPC_Proxy
    {
        private Proxy proxy = null;
        /// <summary>
        /// A new connection attempt starts only from Disconnected. While the state is Connecting,
        /// callers buffer their data instead of starting a second attempt.
        /// </summary>
        private enum State { Disconnected, Connected, Connecting };
        private State state = State.Disconnected;
        /// <summary>
        /// Guards the state value, the OnSelected slot and the buffer flushes.
        /// </summary>
        private object stateLock = new object();
        private string port = "DGB_STUB";
        internal string stubAppID = null;
        private readonly double interval = 15000;

        private class StoredBPIEvent
        {
            public string type = "";
            public Bundle bundle = null;
            /// <summary>
            /// Wraps the caller's bundle handle in a new Bundle object instead of holding the
            /// caller's object. A null bundle leaves the field null.
            /// </summary>
            public StoredBPIEvent(string type, Bundle bundle)
            {
                this.type = type;
                if (bundle != null)
                {
                    this.bundle = new Bundle(bundle.SafeBundleHandle);
                }
            }
        }

        /// <summary>
        /// Holds only the command and UID. SendStoredCompEvents serializes these public fields with
        /// Newtonsoft, so the field names become the JSON keys.
        /// </summary>
        private class StoredCompEvent
        {
            public string type = "";
            public string UID = "";
            public StoredCompEvent(string type, string UID)
            {
                this.type = type;
                this.UID = UID;
            }
        }

        private List<StoredBPIEvent> storedBPIEvents = new List<StoredBPIEvent>();
        private List<StoredCompEvent> storedCompEvents = new List<StoredCompEvent>();
        /// <summary>
        /// Holds only the most recent OnSelected. Send disposes and replaces any earlier one.
        /// </summary>
        private Bundle storedOnSelected = null;
        /// <summary>
        /// Decremented on each failed connection attempt that throws. This class never restores it,
        /// so the count covers the whole life of the instance.
        /// </summary>
        private int connectRetry = 3;

        public IPC_Proxy(string stubAppID)
        {
            this.stubAppID = stubAppID;
        }

        /// <summary>
        /// The event belongs to the current stub unless stubAppID lacks "sidebar" and differs from
        /// IPCManager's stubAppID. For a stub that is not current, CheckAndTryConnect(false) only
        /// reports the state and starts no connection. When not connected, only OnBPIEvent from the
        /// current stub is buffered, and other events are dropped. Example: stubAppID "a",
        /// manager's "b", not connected: nothing is stored and no attempt starts.
        /// </summary>
        public void NotifyBPIEvent(IPCEvent ipcEvent, Bundle bundle)
        {
            FSLogger.DebugC("%s1, Event: %s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, stubAppID, FSLogger.GetEnumName(ipcEvent));
            bool isCurrentSE = true;

            if (!stubAppID.Contains("sidebar"))
            {
                if(Singleton<IPCManager>.GetInstance().stubAppID != stubAppID)
                {
                    isCurrentSE = false;
                    FSLogger.DebugC("current stub app : %s1 vs %s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, Singleton<IPCManager>.GetInstance().stubAppID, stubAppID);
                }
            }

            string type = ipcEvent.ToString();
            if (CheckAndTryConnect(isCurrentSE) == false)
            {
                if (ipcEvent == IPCEvent.OnBPIEvent && isCurrentSE)
                {
                    StoredBPIEvent storedBPIEvent = new StoredBPIEvent(type, bundle);
                    storedBPIEvents.Add(storedBPIEvent);
                }
            }

            else
                SendToBP(bundle, type);
        }

        /// <summary>
        /// Every call may start a connection. While not connected, only OnSelected is kept and
        /// other commands are dropped. Storing it reads bundle.SafeBundleHandle, so the bundle must
        /// not be null there. A connected OnSelected first sets CPU inheritance for the stub, as
        /// SendStoredOnSelected does.
        /// </summary>
        public void Send(string command, Bundle bundle)
        {
            FSLogger.DebugC("%s1, command: %s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, stubAppID, command);
            bool isOnSelected = (command == IPCEvent.OnSelected.ToString());
            if (CheckAndTryConnect(needConnect : true) == false)
            {
                if (isOnSelected)
                {
                    lock (stateLock)
                    {
                        storedOnSelected?.Dispose();
                        storedOnSelected = null;
                        storedOnSelected = new Bundle(bundle.SafeBundleHandle);
                    }
                }
            }
            else
            {
                if (isOnSelected)
                {
                    FSLogger.DebugC("ResourceSetCpuInheritance: %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, stubAppID);
                    Tizen.System.Resource.ResourceSetCpuInheritance(0, stubAppID, 500);
                }
                SendToBP(bundle, command);
            }


        }

        /// <summary>
        /// When not connected, only the command and the KEY_FIRST_PARAM value are kept, and the
        /// rest of the bundle is not stored. If the key is missing, UID stays null.
        /// </summary>
        public void SendThread(string command, Bundle bundle)
        {
            FSLogger.DebugC("%s1, command: %s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, stubAppID, command);
            if (CheckAndTryConnect(true) == false)
            {
                string UID;
                bundle.TryGetItem(CommonKey.KEY_FIRST_PARAM, out UID);
                StoredCompEvent storedCompEvent = new StoredCompEvent(command, UID);
                storedCompEvents.Add(storedCompEvent);
            }
            else
                SendToBP(bundle, command, true);
        }

        /// <summary>
        /// Makes up to two attempts and never lets an exception escape. In this class it is reached
        /// only after the state is Connected or from the OnConnected flush, and in both cases proxy
        /// has been set.
        /// </summary>
        internal void SendToBP(Bundle bundle, string command, bool thread = false)
        {
            int retry = 2;
            while (retry > 0)
            {
                var beforeSendTime = FSLogger.CurrentTime();
                try
                {
                    if (thread)
                    {
                        proxy.SendAsyncByThread(command, bundle);
                    }

                    else
                    {
                        proxy.SendAsync(command, bundle);
                    }
                    break;
                }
                catch (Exception)
                {
                    // A failure that took at least 10000000 CurrentTime units counts as a timeout
                    // and is retried, while a faster failure stops at once. Example: a slow
                    // failure takes retry from 2 to 1 and makes a second attempt. A second slow
                    // failure takes it to 0 and the loop ends.
                    if (!(FSLogger.CurrentTime() - beforeSendTime < 10000000L))
                    {
                        FSLogger.ErrorC("Timeout : %d1", retry);
                        retry--;
                        continue;
                    }

                    else
                    {
                        FSLogger.ErrorC("Send Error");
                        break;
                    }

                }
            }
        }

        /// <summary>
        /// Returns true only when already Connected, so even a call that starts an attempt returns
        /// false and its caller buffers. On a smart monitor, a vconf value of 0 returns false
        /// before the state is checked or an attempt is started.
        /// </summary>
        private bool CheckAndTryConnect(bool needConnect = true)
        {
            if (FSSystemProperty.IsSmartMonitor)
            {
                Tizen.TV.System.Vconf.GetInt("memory/eden/home_sidebar_ready", out int value);
                if (value == 0)
                    return false;
            }

            lock (stateLock)
            {
                FSLogger.DebugC("DGB IPCProxy connected: %s1, %s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, stubAppID, FSLogger.GetEnumName(state));
                if (state == State.Connecting)
                {
                    return false;
                }

                else if (state == State.Connected)
                {
                    return true;
                }
            }

            if (!needConnect)
            {
                return false;
            }


            // Runs the connection attempt in the background. The state is checked again under the
            // lock, so when two callers both saw Disconnected, only the first task proceeds and
            // the other returns.
            FSParallelThread.Task(
                    o =>
                    {
                        try
                        {
                            lock (stateLock)
                            {
                                if (state != State.Disconnected)
                                {
                                    return null;
                                }
                                state = State.Connecting;
                            }
                            // Detaches the handlers from the old proxy before replacing it, so its
                            // later events do not reach this instance.
                            Dispose(); // release previous proxy
                            proxy = new Proxy(stubAppID, port);

                            proxy.Connected += OnConnected;
                            proxy.Disconnected += OnDisconnected;
                            proxy.Rejected += OnRejected;
                            // The result arrives only through the handlers, and the state stays
                            // Connecting until one of them runs.
                            proxy.Connect();
                        }
                        catch (Exception)
                        {
                            // On a throw, the state goes back to Disconnected and the attempt is
                            // rescheduled while connectRetry stays positive. Starting from 3,
                            // failures leave 2, then 1 (both retried), then 0, so at most three
                            // attempts throw over the instance's life.
                            lock (stateLock)
                            {
                                state = State.Disconnected;
                            }
                            connectRetry--;
                            if (connectRetry > 0)
                            {
                                CheckAndTryConnect(true);
                            }
                        }
                        return null;
                    }, null, false, 5000);
            return false;
        }

        /// <summary>
        /// Sends the stored events in the order they arrived, through the non-thread path, then
        /// empties the list.
        /// </summary>
        private void SendStoredBPIEvents()
        {
            lock (stateLock)
            {
                // send storedBPIEvent no-thread
                foreach (StoredBPIEvent item in storedBPIEvents)
                {
                    SendToBP(item.bundle, item.type);
                }
                storedBPIEvents.Clear();
            }
        }



        /// <summary>
        /// Sends every stored component event as one "StoredCompEvents" message, with a JSON array
        /// under KEY_FIRST_PARAM. Example: two stored entries give one message whose array holds
        /// two objects with type and UID.
        /// </summary>
        private void SendStoredCompEvents()
        {
            lock (stateLock)
            {
                if (storedCompEvents != null && storedCompEvents.Count > 0)
                {
                    string jsonStoredCompEvents = JsonConvert.SerializeObject(storedCompEvents);
                    FSLogger.ErrorC("%s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, jsonStoredCompEvents);
                    Bundle bundle = new Bundle();
                    bundle.AddItem(CommonKey.KEY_FIRST_PARAM, jsonStoredCompEvents);
                    SendToBP(bundle, "StoredCompEvents");
                    storedCompEvents.Clear();
                }
            }
        }

        /// <summary>
        /// Does the same as Send's connected OnSelected path, then disposes the stored bundle and
        /// clears the slot.
        /// </summary>
        private void SendStoredOnSelected()
        {
            lock (stateLock)
            {
                if (storedOnSelected != null)
                {
                    FSLogger.DebugC("ResourceSetCpuInheritance: %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, stubAppID);
                    Tizen.System.Resource.ResourceSetCpuInheritance(0, stubAppID, 500);

                    SendToBP(storedOnSelected, IPCEvent.OnSelected.ToString());
                    storedOnSelected.Dispose();
                    storedOnSelected = null;
                }
            }
        }

        /// <summary>
        /// Sets the state to Connected before flushing, so sends that arrive meanwhile go out
        /// directly. The flush order is BPI events, then OnSelected, then component events.
        /// </summary>
        private void OnConnected(object sender, EventArgs e)
        {
            FSLogger.DebugC("DGP IPCProxy OnConnected %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, stubAppID);
            lock (stateLock)
            {
                state = State.Connected;
            }
            SendStoredBPIEvents();
            SendStoredOnSelected();
            SendStoredCompEvents();
        }

        /// <summary>
        /// Does not reconnect. The next Send, SendThread or current-stub NotifyBPIEvent starts a
        /// new attempt. It also clears CompEventHandler's entries for this stub.
        /// </summary>
        private void OnDisconnected(object sender, EventArgs e)
        {
            FSLogger.DebugC("DGP IPCProxy OnDisconnected %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, stubAppID);
            lock (stateLock)
            {
                state = State.Disconnected;
            }
            Singleton<CompEventHandler>.GetInstance().Clear(stubAppID);
        }

        /// <summary>
        /// Reconnects only if the proxy was not already Connected, for example when a pending
        /// attempt is rejected. This path does not decrement connectRetry.
        /// </summary>
        private void OnRejected(object sender, EventArgs e)
        {
            FSLogger.ErrorC("DGP IPCProxy OnRejected %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, stubAppID);
            bool needConnect = false;
            lock (stateLock)
            {
                needConnect = (state != State.Connected);
                state = State.Disconnected;
            }
            if (needConnect)
            {
                CheckAndTryConnect(true);
            }
        }

        /// <summary>
        /// Detaches the handlers before disposing the proxy. When proxy is null it only clears the
        /// field.
        /// </summary>
        private void Dispose()
        {
            if (proxy != null)
            {
                proxy.Connected -= OnConnected;
                proxy.Disconnected -= OnDisconnected;
                proxy.Rejected -= OnRejected;
                proxy.Dispose();
            }
            proxy = null;
        }
    }
}
