/*
 * Event argument types for the SmartThings client. All of them are built only inside the assembly
 * through internal constructors and filled through internal setters, so public handlers can read
 * but not change them.
 */
using System;

namespace Quavilor.Tizen.SmartThings.Client
{
    public class SmartThingsClientEventArgs : EventArgs
    {
        internal SmartThingsClientEventArgs()
        {
        }
        public EventType EventType { get; internal set; }
        public NotificationType NotificationType { get; internal set; }
        public string Id { get; internal set; }
    }

    public class SubscribeEventArgs : EventArgs
    {
        internal SubscribeEventArgs()
        {
        }
        public string DeviceId { get; internal set; }
        public string ResourceUri { get; internal set; }
    }

    /// <summary>
    /// Carries every string SubscribeCallback delivers, with pluginCallbackName stored as
    /// CallbackName. The public SubscribeEventArgs exposes only DeviceId and ResourceUri.
    /// </summary>
    internal class InternalSubscribeEventArgs : EventArgs
    {
        internal InternalSubscribeEventArgs()
        {
        }
        internal string DeviceId { get; set; }
        internal string ResUri { get; set; }
        internal string RcsRep { get; set; }
        internal string RcsDataType { get; set; }
        internal string OcfErrorCode { get; set; }
        internal string CallbackName { get; set; }
    }

    /// <summary>
    /// This type and the group and scene types below do not derive from EventArgs, unlike the
    /// public types in this file.
    /// </summary>
    internal class DeviceInfoEventArgs
    {
        internal DeviceInfoEventArgs()
        {
        }
        public NotificationType NotificationType { get; internal set; }
        public string DeviceId { get; internal set; }
    }

    internal class GroupInfoEventArgs
    {
        internal GroupInfoEventArgs()
        {
        }
        public GroupType GroupType { get; internal set; }
        public NotificationType NotificationType { get; internal set; }
        public string GroupId { get; internal set; }
    }

    internal class SceneInfoEventArgs
    {
        internal SceneInfoEventArgs()
        {
        }
        public NotificationType NotificationType { get; internal set; }
        public string SceneId { get; internal set; }
    }

    public class ThirdPartyNotificationEventArgs : EventArgs
    {
        internal ThirdPartyNotificationEventArgs()
        {
        }
        public bool Result { get; internal set; }
    }

    /// <summary>
    /// Vid and UIMetadata match the pair of strings that UIMetadataUpdatedCallBack passes.
    /// </summary>
    public class UIMetadataEventArgs : EventArgs
    {
        internal UIMetadataEventArgs()
        {

        }
        public string Vid { get; internal set; }
        public string UIMetadata { get; internal set; }
    }
}
