/*
 * Wraps one native data-channel registration for each app name. The constructor builds delegates
 * whose target is a WeakCallbacks helper holding the channel only weakly. It stores those
 * delegates in static dictionaries so they stay rooted while native code can call them, and then
 * registers them. The finalizer unregisters the app and drops the entries. Native callbacks pass
 * through the helper to private handlers that raise OnReceived and OnConnectionChanged. Send and
 * GetCloudConnection call straight through and turn a nonzero status into ServerException.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using static Interop;

namespace Tizen.TV.Service.IoT.Server
{
    /// <summary>
    /// ReceivedDataEventArgs class to provide callback with parameter
    /// </summary>
    public class ReceivedDataEventArgs : EventArgs
    {
        /// <summary>
        /// Payload string copied from the data field of the native struct.
        /// </summary>
        public readonly string Data;
        public ReceivedDataEventArgs(string data)
        {
            Data = data;
        }
    }
    /// <summary>
    /// ConnectionEventArgs class to provide callback with parameter
    /// </summary>
    public class ConnectionEventArgs : EventArgs
    {
        /// <summary>
        /// Connection state passed in by the native callback.
        /// </summary>
        public readonly bool Data;
        public ConnectionEventArgs(bool data)
        {
            Data = data;
        }
    }
    internal class Channel : IChannel
    {
        /// <summary>
        /// Name used to register, send and unregister; it identifies this channel to the native
        /// library.
        /// </summary>
        private string appName;
        internal Channel(string name)
        {
            Log.Info("IOT_CLIENT", "Channel created : " + name);
            appName = name;

            // The helper, not this channel, is the delegate target, so the static dictionaries
            // root only the helper and the channel itself can still be finalized.
            WeakCallbacks callbacks = new WeakCallbacks(this);
            dataCB = callbacks.OnRecievedData;
            // The static dictionary keeps this delegate reachable for as long as native code may
            // call it; deinit removes it.
            if (!recievedCbRef.TryAdd(dataCB, dataCB))
            {
                throw new ServerException("Fail to set dataCB");
            }

            connectionCB = callbacks.OnChangedConnection;
            if (!connectionCbRef.TryAdd(connectionCB, connectionCB))
            {
                throw new ServerException("Fail to set dataCB");
            }
            // Registration runs after both delegates are stored. If it throws, the finalizer still
            // runs for the allocated object, so deinit removes the stored delegates.
            init();
        }

        /// <summary>
        /// Runs only after the channel becomes unreachable, which the weak reference in
        /// WeakCallbacks allows even though the delegates stay rooted.
        /// </summary>
        ~Channel()
        {
            Log.Info("IOT_CLIENT", "Destructor!!!");
            deinit();
        }

        private void init()
        {
            // user_data is always zero because the delegate targets carry the context.
            if (LibIoTServer.RegisterApp(appName, dataCB, connectionCB, IntPtr.Zero) != 0)
            {
                throw new ServerException("Failed at LibIoTServer.RegisterApp");
            }
        }

        private void deinit()
        {
            // Unregistering comes before the delegates lose their root, so native code stops using
            // them first; the returned status is not checked.
            LibIoTServer.UnregisterApp(appName);

            // Delegate equality compares target and method, and each channel has its own helper,
            // so only this channel's entry is removed.
            if (recievedCbRef.ContainsKey(dataCB))
            {
                LibIoTServer.DataRecieved dataChecker;
                recievedCbRef.TryRemove(dataCB, out dataChecker);
            }

            if (connectionCbRef.ContainsKey(connectionCB))
            {
                LibIoTServer.CloudConnectionChanged connChecker;
                connectionCbRef.TryRemove(connectionCB, out connChecker);
            }

            dataCB = null;
            connectionCB = null;
        }

        public void Send(String data)
        {
            // Assigning the only field fully initializes the local struct, which C# requires
            // before it is passed.
            LibIoTServer.datachannel_data_s sData;

            sData.data = data;

            // A nonzero status raises ServerException, which also logs the message.
            if (LibIoTServer.Send(appName, sData) != 0)
            {
                throw new ServerException("Failed to send your data");
            }
        }

        /// <summary>
        /// Queries the library directly, with no app name, so the result is not specific to this
        /// channel.
        /// </summary>
        public void GetCloudConnection(out bool is_connected)
        {
            if (LibIoTServer.GetCloudConnection(out is_connected) != 0)
            {
                throw new ServerException("Failed to get CloudConnection");
            }
        }

        /// <summary>
        /// Kept in fields as well as the dictionaries so that deinit can remove the same instances.
        /// </summary>
        private LibIoTServer.DataRecieved dataCB;
        private LibIoTServer.CloudConnectionChanged connectionCB;
        /// <summary>
        /// Static maps used as sets, with each delegate as both key and value; they keep the
        /// delegates of all channels rooted.
        /// </summary>
        private static ConcurrentDictionary<
            LibIoTServer.DataRecieved,
            LibIoTServer.DataRecieved
        > recievedCbRef = new ConcurrentDictionary<
            LibIoTServer.DataRecieved,
            LibIoTServer.DataRecieved
        >();
        private static ConcurrentDictionary<
            LibIoTServer.CloudConnectionChanged,
            LibIoTServer.CloudConnectionChanged
        > connectionCbRef = new ConcurrentDictionary<
            LibIoTServer.CloudConnectionChanged,
            LibIoTServer.CloudConnectionChanged
        >();

        /// <summary>
        /// Delegate target that holds the channel weakly; after the channel is collected, data
        /// callbacks return false and connection callbacks do nothing.
        /// </summary>
        private sealed class WeakCallbacks
        {
            private readonly WeakReference<Channel> owner;

            internal WeakCallbacks(Channel channel)
            {
                owner = new WeakReference<Channel>(channel);
            }

            internal bool OnRecievedData(string app_name, LibIoTServer.datachannel_data_s data, IntPtr user_data)
            {
                Channel channel;
                // Short-circuits: when the channel is gone, its handler is not called and false is
                // returned.
                return owner.TryGetTarget(out channel) && channel.OnRecievedData(app_name, data, user_data);
            }

            internal void OnChangedConnection(bool connected, IntPtr user_data)
            {
                Channel channel;
                if (owner.TryGetTarget(out channel))
                {
                    channel.OnChangedConnection(connected, user_data);
                }
            }
        }


        /// <summary>
        /// Returns true only when a handler was subscribed and ran without throwing.
        /// </summary>
        bool OnRecievedData(string app_name, LibIoTServer.datachannel_data_s data, IntPtr user_data)
        {
            try
            {
                // Copying to a local stops a concurrent unsubscribe from nulling the event between
                // the check and the call.
                EventHandler<ReceivedDataEventArgs> recievedHandler = ReceivedDataEvent;
                if (recievedHandler == null)
                {
                    Log.Fatal("IOT_CLIENT", "There is no registered handler for receivedDataEvent");
                    return false;
                }

                ReceivedDataEventArgs e = new ReceivedDataEventArgs(data.data);
                recievedHandler(this, e);
            }
            catch (Exception ex)
            {
                // Handler exceptions are logged and reported as false instead of escaping into the
                // native caller.
                Log.Error("IOT_CLIENT", "Exception: " + ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Private backing event; the OnReceived accessors only forward add and remove to it.
        /// </summary>
        private event EventHandler<ReceivedDataEventArgs> ReceivedDataEvent;

        public event EventHandler<ReceivedDataEventArgs> OnReceived
        {
            add { ReceivedDataEvent += value; }
            remove { ReceivedDataEvent -= value; }
        }

        private event EventHandler<ConnectionEventArgs> ConnectionChangeEvent;

        public event EventHandler<ConnectionEventArgs> OnConnectionChanged
        {
            add { ConnectionChangeEvent += value; }
            remove { ConnectionChangeEvent -= value; }
        }

        /// <summary>
        /// Mirrors OnRecievedData but has no result to report, so a missing handler or an exception
        /// is only logged.
        /// </summary>
        private void OnChangedConnection(bool connected, IntPtr user_data)
        {
            try
            {
                EventHandler<ConnectionEventArgs> changeHandler = ConnectionChangeEvent;
                if (changeHandler == null)
                {
                    Log.Fatal("IOT_CLIENT", "There is no registered handler for OnChangedConnection");
                    return;
                }

                ConnectionEventArgs e = new ConnectionEventArgs(connected);
                changeHandler(this, e);
            }
            catch (Exception ex)
            {
                Log.Error("IOT_CLIENT", "Exception: " + ex.Message);
            }

            return;
        }

    }

}
