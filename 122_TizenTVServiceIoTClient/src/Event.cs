using System;
using System.Collections.Generic;

namespace Tizen.TV.Service.IoT.Client
{
    /// <summary>
    /// Event argument for delegate <see cref="DeviceStatusEventHandler"/>
    /// </summary>
    public class DeviceStatusEventArgs : EventArgs
    {
        /// <summary>
        /// State of device
        /// </summary>
        public readonly DeviceStatus State;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceStatusEventArgs"/> class
        /// </summary>
        /// <param name="state">State of a device</param>
        /// <remarks>
        /// This event is called when a device is online or offline.
        /// </remarks>
        public DeviceStatusEventArgs(DeviceStatus state)
        {
            // State is readonly, so a handler cannot change what other handlers receive.
            this.State = state;
        }
    }

    /// <summary>
    /// Event argument for delegate <see cref="PropertyValueEventHandler"/>.
    /// </summary>
    /// <remarks>
    /// This event is called when a value of property resource is changed.
    /// </remarks>
    public class PropertyEventArgs : EventArgs
    {
        /// <summary>
        /// URI of this property resource
        /// </summary>
        public readonly string URI;

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyEventArgs"/> class.
        /// </summary>
        /// <param name="uri">URI of property</param>
        /// <remarks>
        /// This event is called when a value of property resource is changed.
        /// </remarks>
        public PropertyEventArgs(string uri)
        {
            // URI names the property resource whose value changed.
            this.URI = uri;
        }
    }

    /// <summary>
    /// Event argument for delegate <see cref="ClientEventHandler"/>.
    /// </summary>
    public class ClientEventArgs : EventArgs
    {
        /// <summary>
        /// State of this plug-in
        /// </summary>
        public readonly ClientEventType Type;

        /// <summary>
        /// Description
        /// </summary>
        public readonly string Description;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientEventArgs"/> class.
        /// </summary>
        /// <param name="type"><see cref="ClientEventType"/></param>
        /// <param name="description">Description</param>
        public ClientEventArgs(ClientEventType type, string description)
        {
            // The event type and its description are fixed at construction.
            this.Type = type;
            this.Description = description;
        }
    }

    /// <summary>
    /// Event argument for delegate <see cref="BasicInformationEventHandler"/>
    /// </summary>
    /// <remarks>
    /// This event is called when the list of device, place, mode or deviceType is changed.
    /// </remarks>
    public class BasicInformationEventArgs : EventArgs
    {
        /// <summary>
        /// Type of changes
        /// </summary>
        public readonly System.String Type;

        /// <summary>
        /// Changed property
        /// </summary>
        public readonly System.String ChangedProperty;

        /// <summary>
        /// Initializes a new instance of the <see cref="BasicInformationEventArgs"/> class
        /// </summary>
        /// <param name="type">Type is fixed to one of "base","place","device","mode","deviceType"</param>
        /// <param name="changedProperty">name of changed property</param>
        public BasicInformationEventArgs(System.String type, System.String changedProperty)
        {
            // Type is expected to be one of "base", "place", "device", "mode" or "deviceType".
            this.Type = type;
            this.ChangedProperty = changedProperty;
        }
    }

    /// <summary>
    /// Event argument for delegate <see cref="ExecutionEventHandler"/>
    /// </summary>
    public class ModeExecutionEventArgs : EventArgs
    {
        /// <summary>
        /// The execution is succeeded or not
        /// </summary>
        public readonly bool IsSuccess;

        /// <summary>
        /// If execution is failed for some devices, they can be get by <see cref="IDevice"/> object
        /// </summary>
        public readonly IEnumerable<IDevice> FailedDevices;


        /// <summary>
        /// Initializes a new instance of the <see cref="ModeExecutionEventArgs"/> class.
        /// </summary>
        /// <param name="isSuccess"><see cref="IsSuccess"/></param>
        /// <param name="failedDevices"><see cref="FailedDevices"/></param>
        /// <remarks>
        /// This event is called when IModeElement.Execute(...) is finished.
        /// </remarks>
        public ModeExecutionEventArgs(bool isSuccess, IEnumerable<IDevice> failedDevices)
        {
            // The failed devices are stored as given, without being copied.
            this.IsSuccess = isSuccess;
            this.FailedDevices = failedDevices;
        }
    }

}
