/*
 * Keeps a cached copy of the device's connection state and type. The constructor fills it from
 * ConnectionManager.CurrentConnection, and the ConnectionTypeChanged event keeps it updated. If
 * the event subscription fails, every State or Type call re-reads the current connection and
 * retries the subscription, so the cache is kept current by polling instead. FSNetworkUtil can
 * also overwrite the cache through UpdateConnectionInfo.
 */
using System;
using Tizen.Network.Connection;

namespace Tizen.TV.Service.CoBA.Common
{
    public class FSNetwork: Singleton<FSNetwork>
    {
        /// <summary>
        /// These defaults remain if the first read of the current connection throws.
        /// </summary>
        private ConnectionState state = ConnectionState.Deactivated;
        private ConnectionType type = ConnectionType.Disconnected;
        private bool networkEventRegistered = false;

        private FSNetwork()
        {
            if (RegisterNetworkEvent())
            {
                networkEventRegistered = true;
            }
            else
            {
                FSLogger.ErrorC("Failed to register ConnectionTypeChanged");
            }
            // Seeds the cache; until the first event arrives, this read is the only source of the
            // values.
            GetConnetionStatus();
        }

        /// <summary>
        /// Unsubscribes on finalization only if the subscription succeeded.
        /// </summary>
        ~FSNetwork()
        {
            if (networkEventRegistered)
            {
                UnregisterNetworkEvent();
            }
        }

        private bool RegisterNetworkEvent()
        {
            bool succeeded = false;
            try
            {
                ConnectionManager.ConnectionTypeChanged += OnConnectionTypeChanged;
                succeeded = true;
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
            return succeeded;
        }

        private bool UnregisterNetworkEvent()
        {
            bool succeeded = false;
            try
            {
                ConnectionManager.ConnectionTypeChanged -= OnConnectionTypeChanged;
                succeeded = true;
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
            return succeeded;
        }

        public ConnectionState State()
        {
            // Without a working subscription the cache would never change, so it is refreshed on
            // each call.
            if (!networkEventRegistered)
            {
                GetConnetionStatus();
            }
            FSLogger.DebugC("State:%s1", FSLogger.GetEnumName(state));
            return state;
        }
        public ConnectionType Type()
        {
            if (!networkEventRegistered)
            {
                GetConnetionStatus();
            }
            FSLogger.DebugC("Type:%s1", FSLogger.GetEnumName(type));
            return type;
        }

        public void OnConnectionTypeChanged(object sender, ConnectionTypeEventArgs e)
        {
            type = e.ConnectionType;
            // The state is derived from the type alone: any type other than Disconnected counts as
            // Connected, so WiFi gives Connected.
            if (e.ConnectionType != ConnectionType.Disconnected)
            {
                state = ConnectionState.Connected;
            }
            else
            {
                state = ConnectionState.Disconnected;
            }
            FSLogger.ErrorC("OnConnectionTypeChanged State:%s1, type:%s2", FSLogger.GetEnumName(state), FSLogger.GetEnumName(type));
        }

        /// <summary>
        /// Lets a forced direct query in FSNetworkUtil write its fresh values back into the cache.
        /// </summary>
        internal void UpdateConnectionInfo(ConnectionState state, ConnectionType type)
        {
            this.state = state;
            this.type = type;
        }

        private void GetConnetionStatus()
        {
            try
            {
                ConnectionItem connectionItem = ConnectionManager.CurrentConnection;
                state = connectionItem.State;
                type = connectionItem.Type;
                FSLogger.ErrorC("FSNetwork State:%s1, type:%s2", FSLogger.GetEnumName(state), FSLogger.GetEnumName(type));
                // Retries the subscription after a successful read; if CurrentConnection throws,
                // the cached values and the flag are left as they were.
                if (!networkEventRegistered)
                {
                    networkEventRegistered = RegisterNetworkEvent();
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
        }
    }
}
