/*
 * Describes one notification kind (motion, sound, bell or human) for a single device and turns it
 * into JSON requests that set, unset or query an app launch condition through ClientService. The
 * set request carries the fixed AppId, a bundle of key/data pairs and a condition. The unset and
 * query requests carry the same AppId and condition but no bundle. The condition nests the device
 * Id, the resource URL and one read-only property, and that property changes with Type. Equality
 * and hashing use only Type.
 */
using System;
using Tizen.TV.Service.IoT.Client.Json;

namespace Tizen.TV.Service.IoT.Client
{
    internal class Notification : IEquatable<Notification>, INotification
    {
        /// <summary>
        /// The only object locked by the Type property; it is created in the constructor.
        /// </summary>
        private readonly object Sync;
        private NotificationType _Type = NotificationType.NONE;
        private string DeviceId = String.Empty;
        private string AppId = "com.quavilor.tv.iot-service-notification";
        private string NotificationResourceUrl = "";

        internal Notification(string deviceId, NotificationType type, string url)
        {
            // Must be set before Type is assigned on the next lines, because the Type setter locks
            // Sync, and locking a null reference throws ArgumentNullException.
            Sync = new object();
            this.DeviceId = deviceId;
            this.Type = type;
            this.NotificationResourceUrl = url;
        }

        ~Notification()
        {
            Log.Debug(Constant.tag, "delete Notification"+this._Type.ToString());
        }

        public NotificationType Type
        {
            get
            {
                lock (Sync)
                {
                    return _Type;
                }
            }
            set
            {
                lock (Sync)
                {
                    _Type = value;
                }
            }
        }

        /// <summary>
        /// Matches Equals: both use only _Type, so two notifications for different devices but the
        /// same type are equal and hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return _Type.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            Notification tmp = obj as Notification;
            if (tmp == null)
            {
                return false;
            }

            return Equals(tmp);
        }

        public bool Equals(Notification other)
        {
            if (other == null)
            {
                return false;
            }
            return _Type.Equals(other._Type);
        }

        /// <summary>
        /// The request is built only from this instance's fields (AppId, DeviceId, Type, URL), and
        /// the appId argument is not read. Failure surfaces as a ClientException from
        /// ClientService.
        /// </summary>
        public void RegisterApp(string appId)
        {
            string param = CreateSetAppLaunchConditionRequestForm();
            Log.Info(Constant.tag, "SetAppLaunchCondition:"+param);
            ClientService.SetAppLaunchCondition(param);
        }
        public void UnregisterApp(string appId)
        {
            string param = CreateUnsetAppLaunchConditionRequestForm();
            Log.Info(Constant.tag, "UnsetAppLaunchCondition:" + param);
            ClientService.UnsetAppLaunchCondition(param);
        }
        /// <summary>
        /// Sends the same condition that RegisterApp sends, so the answer is about this device,
        /// type and URL together.
        /// </summary>
        public bool IsRegistered(string appId)
        {
            string param = CreateIsConditionRegisteredRequestForm();
            Log.Info(Constant.tag, "IsConditionRegistered:" + param);
            Boolean isRegistered = false;
            ClientService.IsConditionRegistered(param, out isRegistered);
            return isRegistered;
        }

        private string BuildParam(string appId)
        {
            JObject notification = new JObject();
            notification.Add("AppId", appId);
            notification.Add("DeviceId", DeviceId);
            notification.Add("Type", Type.ToString());

            JObject root = new JObject();
            root.Add("NotificationParam", notification);

            return root.ToString();
        }
        private JArray GetBundles()
        {
            JArray bundles = new JArray();

            JObject service = new JObject();
            service.Add("key", "ServiceId");
            service.Add("data", "VideoNotification");
            bundles.Add(service);

            JObject type = new JObject();
            type.Add("key", "Type");
            type.Add("data", this.Type.ToString());
            bundles.Add(type);

            JObject id = new JObject();
            id.Add("key", "Id");
            id.Add("data", this.DeviceId);
            bundles.Add(id);

            return bundles;
        }

        /// <summary>
        /// Always returns a single-element array. For example, BELL gives
        /// [{"Attributes":"RO","Name":"button","Type":"String","Value":"pushed"}], while MOTION and
        /// SOUND share a Boolean true "value".
        /// </summary>
        private JArray GetProperty()
        {
            JArray propertyList = new JArray();

            JObject propertyRO = new JObject();
            propertyRO.Add("Attributes", "RO");

            // A Type with no case here, such as NONE, leaves the property with only its
            // "Attributes" entry.
            switch (Type)
            {
                case NotificationType.MOTION:
                case NotificationType.SOUND:
                    propertyRO.Add("Name", "value");
                    propertyRO.Add("Type", "Boolean");
                    propertyRO.Add("Value", true);
                    break;
                case NotificationType.BELL:
                    propertyRO.Add("Name", "button");
                    propertyRO.Add("Type", "String");
                    propertyRO.Add("Value", "pushed");
                    break;
                case NotificationType.HUMAN:
                    propertyRO.Add("Name", "value");
                    propertyRO.Add("Type", "String");
                    propertyRO.Add("Value", "human");
                    break;
            }

            propertyList.Add(propertyRO);

            return propertyList;
        }

        private JObject GetResoureData()
        {
            JObject data = new JObject();
            data.Add("URI", NotificationResourceUrl);
            data.Add("Properties", GetProperty());

            return data;
        }

        /// <summary>
        /// Shape: {"DeviceId":..., "Resource":{"URI":url, "Properties":[...]}}. All three request
        /// forms embed this same block, so set, unset and query all refer to one condition.
        /// </summary>
        private JObject GetCondition()
        {
            JObject condition = new JObject();
            condition.Add("DeviceId", DeviceId);
            condition.Add("Resource", GetResoureData());

            return condition;
        }

        /// <summary>
        /// Produces {"SetAppLaunchCondition":{"AppId":..., "Bundle":[ServiceId, Type, Id pairs],
        /// "Condition":{...}}}. Any JsonException raised while building is wrapped in a
        /// ClientException, so callers see one exception type.
        /// </summary>
        private string CreateSetAppLaunchConditionRequestForm()
        {
            JObject root = null;
            try
            {
                JObject request = new JObject();
                request.Add("AppId", this.AppId);
                request.Add("Bundle", GetBundles());
                request.Add("Condition", GetCondition());

                root = new JObject();
                root.Add("SetAppLaunchCondition", request);
            }
            catch(JsonException e)
            {
                throw new ClientException("Fail to make the SetAppLaunchCondition request form", e);
            }
            return root.ToString();
        }
        /// <summary>
        /// Same as the set form but without the Bundle, under the key "UnsetAppLaunchCondition".
        /// </summary>
        private string CreateUnsetAppLaunchConditionRequestForm()
        {
            JObject root = null;
            try
            {
                JObject request = new JObject();
                request.Add("AppId", this.AppId);
                request.Add("Condition", GetCondition());

                root = new JObject();
                root.Add("UnsetAppLaunchCondition", request);
            }
            catch (JsonException e)
            {
                throw new ClientException("Fail to make the UnsetAppLaunchCondition request form", e);
            }
            return root.ToString();
        }
        private string CreateIsConditionRegisteredRequestForm()
        {
            JObject root = null;
            try
            {
                JObject request = new JObject();
                request.Add("AppId", this.AppId);
                request.Add("Condition", GetCondition());

                root = new JObject();
                root.Add("IsConditionRegistered", request);
            }
            catch (JsonException e)
            {
                throw new ClientException("Fail to make the UnsetAppLaunchCondition request form", e);
            }
            return root.ToString();
        }
    }
}
