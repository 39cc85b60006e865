namespace Tizen.TV.Service.IoT.Client
{
    using System;

    /// <summary>
    /// Device status
    /// </summary>
    public enum DeviceStatus
    {
        /// <summary>
        /// Members have implicit values starting at 0. Adding one in the middle shifts the values
        /// of the ones after it.
        /// </summary>
        CONNECTED,
        DISCONNECTED,
        INACTIVE,
        UNKNOWN
    }

    /// <summary>
    /// Notifications available Type
    /// </summary>
    public enum NotificationType
    {
        /// <summary>
        /// NONE stands for a device that sends no security notification. It is last, so new types
        /// go before it to keep the existing values.
        /// </summary>
        MOTION,
        SOUND,
        BELL,
        HUMAN,
        NONE
    }

    /// <summary>
    /// Each device supports resource which is nothing but a device function
    /// It should be be a light device or air-conditioner device
    /// We can control the device by using this resource
    /// </summary>
    public interface IResource
    {
        /// <summary>
        /// URI of resource
        /// </summary>
        /// <value></value>
        string URI {get;}

        /// <summary>
        /// Notification if requested
        /// </summary>
        /// <value></value>
        string Notification {get;}

        /// <summary>
        /// Each resource has properties. Enumerate this properties
        /// </summary>
        /// <value></value>
        System.Collections.Generic.IEnumerable<IProperty> Properties {get;}
    }

    /// <summary>
    /// Each resource supports varierdt properties. 
    /// This are property-value pair. 
    /// </summary>
    public interface IProperty
    {
        /// <summary>
        /// Name of the property.
        /// </summary>
        /// <value></value>
        string Name {get;}

        /// <summary>
        /// Type of Property
        /// </summary>
        /// <value></value>
        PropertyType Type {get;}

        /// <summary>
        /// Is this observable
        /// </summary>
        /// <value></value>
        bool IsObservable {get;}

    }

    /// <summary>
    /// Resource notification interface
    /// </summary>
    public interface INotification
    {
        /// <summary>
        /// Notification type
        /// </summary>
        /// <value></value>
        NotificationType Type {get;}

        /// <summary>
        /// Register App
        /// </summary>
        /// <param name="appId"></param>
        void RegisterApp(string appId);
        
        /// <summary>
        /// Unregister app
        /// </summary>
        /// <param name="appId"></param>
        void UnregisterApp(string appId);

        /// <summary>
        /// Is already registered or not
        /// </summary>
        /// <param name="appId"></param>
        /// <returns></returns>
        bool IsRegistered(string appId);
    }

    /// <summary>
    /// Interface IDevice class
    /// </summary>
    public interface IDevice : IBase
    {
        /// <summary>
        /// Device Type; 
        /// </summary>
        /// <value></value>
        string DeviceType {get;}

        /// <summary>
        /// Card favourite color
        /// </summary>
        /// <value></value>
        int CardColor {get;}
        
        /// <summary>
        /// Place in cloud where device is placed; Living room/master bed room
        /// If mobile is elarn like place, then we can get that place
        /// </summary>
        /// <value></value>
        IPlace Place {get;}

        /// <summary>
        /// Device group that can be default or custom created
        /// </summary>
        /// <value></value>
        IGroup Group {get;}

        /// <summary>
        /// Notifications send by device for security appliances
        /// </summary>
        /// <value></value>
        System.Collections.Generic.IEnumerable<INotification> Notifications {get;}

        /// <summary>
        /// Device Status
        /// </summary>
        /// <value></value>
        DeviceStatus Status {get;}

        /// <summary>
        /// Device Resources
        /// </summary>
        /// <value></value>
        System.Collections.Generic.IEnumerable<IResource> Resources {get;}

        /// <summary>
        /// Subscribe to resources so that we have receive observe event from device
        /// </summary>
        /// <param name="uris"></param>
        void Subscribe(string[] uris);

        /// <summary>
        /// Unsubscribe for the resource/URIs
        /// </summary>
        /// <param name="uris"></param>
        void Unsubscribe(string[] uris);

        /// <summary>
        /// Set value of resource property 
        /// </summary>
        /// <param name="uri"></param>
        /// <param name="property"></param>
        /// <param name="value"></param>
        void SetValue(string uri, string property, string value);

        /// <summary>
        /// setting the property value along with property type
        /// This is supported only in web TH SD while other SmartThing devices also supported
        /// </summary>
        /// <param name="uri"></param>
        /// <param name="property"></param>
        /// <param name="value"></param>
        /// <param name="type"></param>
        void SetValue(string uri, string property, string value, PropertyType type);

        /// <summary>
        /// Get the property value of device
        /// </summary>
        /// <param name="uri"></param>
        /// <param name="property"></param>
        /// <returns>Value of property</returns>
        string GetValue(string uri, string property);

        /// <summary>
        /// Request refresh of resource value
        /// </summary>
        /// <param name="uri"></param>
        void RequestValueRefresh(string uri);

        /// <summary>
        /// Resource refresh.
        /// </summary>
        void RefreshAllValues();


        /// <summary>
        /// This is unhandled even for device
        /// </summary>
        /// <param name="appid"></param>
        /// <param name="bundles"></param>
        /// <param name="condition"></param>
        void SetAppLaunchCondition(string appid, System.Tuple<string, string>[] bundles, Condition condition);

        /// <summary>
        /// This is unhandled even for device
        /// </summary>
        /// <param name="appid"></param>
        /// <param name="condition"></param>
        void UnsetAppLaunchCondition(string appid, Condition condition);

        /// <summary>
        /// This is unhandled even for device
        /// </summary>
        /// <param name="appid"></param>
        /// <param name="condition"></param>
        /// <returns></returns>
        bool IsConditionRegistered(string appid, Condition condition);

        /// <summary>
        /// Event related to property update of device resource
        /// </summary>
        event EventHandler<PropertyEventArgs> OnPropertyUpdate;

        /// <summary>
        /// Device status information event
        /// </summary>
        event EventHandler<DeviceStatusEventArgs> OnStatusUpdate;
    }


}
