/*
 * Defines the public contracts. IServer hands out IAccount and IChannel objects, and an IChannel
 * sends string data, reports the cloud connection state and raises events for incoming data and
 * connection changes.
 */
using System;

namespace Tizen.TV.Service.IoT.Server
{
    public interface IAccount
    {
        /// <summary>
        /// interface for Getting user id
        /// </summary>
        String Uid
        {
            get;
        }
    }

    public interface IChannel
    {
        void Send(string data);
        void GetCloudConnection(out bool is_connected);
        event EventHandler<ReceivedDataEventArgs> OnReceived;
        event EventHandler<ConnectionEventArgs> OnConnectionChanged;
    }

    public interface IServer
    {
        IChannel Channel(string appName);
        IAccount Account();
    }

}
