using System;
using System.Collections.Generic;

namespace Tizen.TV.Service.IoT.Client
{
    /// <summary>
	/// Client event types to UI
	/// </summary>
	public enum ClientEventType
    {
        /// <summary>
        /// The numeric values are explicit, so reordering members does not change values already
        /// sent or stored.
        /// </summary>
        ModeListChanged = 0,
        DeviceListChanged = 1,
        PlaceListChanged = 2,
        ConnectionStatusChanged = 3,
        AccessaryListResult = 4,
		ConnectionFailEvent = 5,
		/// <summary>
		/// MaxEvent counts the real events and is one past the last one. Keep it last when adding
		/// events.
		/// </summary>
		MaxEvent = 6
	}
    /// <summary>
    /// Client is a main library interface 
    /// It has complete library context at any point.
    /// </summary>
    public interface IClient
    {
        /// <summary>
        /// Enumerate list of place
        /// </summary>
        /// <param name="option"></param>
        /// <returns> List of place  </returns>
        IEnumerable<IPlace> Places(OrderingOption option);

        /// <summary>
        /// Enumerate list of device
        /// </summary>
        /// <param name="option">Sort option</param>
        /// <param name="filterType">For filtered devices from connected devices </param>
        /// <returns></returns>
        IEnumerable<IDevice> Devices(OrderingOption option, string filterType = "no filtering");

        /// <summary>
        /// Modes
        /// </summary>
        /// <param name="option"></param> Sort options
        /// <returns></returns> List of mode
        IEnumerable<IMode> Modes(OrderingOption option);

        /// <summary>
        /// Current status of Client
        /// </summary>
        /// <returns></returns>
        ClientStatus GetClientStatus();

        /// <summary>
        /// Find the place by id
        /// </summary>
        /// <param name="placeid"></param>
        /// <returns></returns>
        IPlace FindPlace(string placeid);

        /// <summary>
        /// Find the group by id
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        IGroup FindGroup(string groupId);

        /// <summary>
        /// Find the device by ID
        /// </summary>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        IDevice FindDevice(string deviceId);


        /// <summary>
        /// Find mode by mode ID
        /// </summary>
        /// <param name="modeId"></param>
        /// <returns></returns>
        IMode FindMode(string modeId);

        /// <summary>
        /// Connection status
        /// </summary>
        /// <returns></returns>
        bool GetConnectionStatus();

        /// <summary>
        /// User ID
        /// </summary>
        /// <value></value>
        string SSOUid {get;}

        /// <summary>
        /// Client event when somthing happens in the library 
        /// </summary>
        event EventHandler<ClientEventArgs> OnClientUpdate;

        /// <summary>
        /// IU mode resources
        /// </summary>
        /// <param name="mnmn"></param>
        /// <param name="vid"></param>
        /// <returns></returns>
        string GetUIMetadata(string mnmn, string vid);

        /// <summary>
        /// RequestAccessoryList
        /// </summary>
        void RequestAccessoryList();

        /// <summary>
        /// ConnectedDeviceTypes
        /// </summary>
        /// <value></value>
        IEnumerable<string> ConnectedDeviceTypes {get;}
    }
}
