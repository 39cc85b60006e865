/*
 * Models one IoT device on the client side. It holds the device's resources and notification
 * types, and keeps its type, status, place, group and card color under the Sync lock. Caller
 * requests become JSON commands sent through ClientService. Each command method validates its
 * arguments, looks the target resource up by URI with FindResource, builds a nested JObject whose
 * outer key names the command, and passes the serialized string to the matching ClientService
 * call. In the other direction, BuildDetailInfo fills fields from a device JSON object,
 * ApplyChanges merges another Device with the same Id, and Notify raises the property or status
 * events to handlers attached through IDevice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.TV.Service.IoT.Client.Json;
using System.Globalization;

namespace Tizen.TV.Service.IoT.Client
{
    /// <summary>
    /// Device class
    /// </summary>
    internal class Device : Base, IDevice
    {
        /// <summary>
        /// Resources belonging to the device, matched by exact URI in FindResource; AddResource
        /// skips adding an instance the list already contains.
        /// </summary>
        private ThreadSafeList<Resource> _Resources;
        /// <summary>
        /// Holds at most one Notification per NotificationType, created by AddResource from the
        /// first resource that declares that type.
        /// </summary>
        private ThreadSafeList<Notification> _Notifications;

        private string _DeviceType;
        private DeviceStatus _Status;
        /// <summary>
        /// Card color as an integer; 0 until BuildDetailInfo reads a color, and 0 again when the
        /// color string is empty.
        /// </summary>
        private int _CardColor;

        private IPlace _Place;
        private IGroup _Group;

        /// <summary>
        /// Starts with no resources or notifications, an empty device type, UNKNOWN status, no
        /// place or group and card color 0; BuildDetailInfo and AddResource fill these in later.
        /// </summary>
        internal Device()
        {
            Log.Debug(Constant.tag, "create Device");

            _Resources = new ThreadSafeList<Resource>();
            _Notifications = new ThreadSafeList<Notification>();

            _DeviceType = string.Empty;
            _Status = DeviceStatus.UNKNOWN;

            _Place = null;
            _Group = null;
            _CardColor = 0;
        }

        ~Device()
        {
            Log.Debug(Constant.tag, "delete Device");

            _Resources.Clear();
            _Resources = null;
            _Notifications.Clear();
            _Notifications = null;

            lock (Sync)
            {
                _Place = null;
                _Group = null;
                _DeviceType = null;
            }
        }

        /// <summary>
        /// DeviceType interface for property DeviceType
        /// </summary>
        public string DeviceType
        {
            get
            {
                // Each scalar property below reads and writes its field under the Sync lock, the
                // same lock the handler-removal methods take.
                lock (Sync)
                {
                    return _DeviceType;
                }
            }

            set
            {
                lock (Sync)
                {
                    _DeviceType = value;
                }
            }
        }

        /// <summary>
        /// Status interface for property Status
        /// </summary>
        public DeviceStatus Status
        {
            get
            {
                lock (Sync)
                {
                    return _Status;
                }
            }

            set
            {
                lock (Sync)
                {
                    _Status = value;
                }
            }
        }

        /// <summary>
        /// Place interface for property Place
        /// </summary>
        public IPlace Place
        {
            get
            {
                lock (Sync)
                {
                    return _Place;
                }
            }

            set
            {
                lock (Sync)
                {
                    _Place = value;
                }
            }
        }

        /// <summary>
        /// Group interface for property Group
        /// </summary>
        public IGroup Group
        {
            get
            {
                lock (Sync)
                {
                    return _Group;
                }
            }

            set
            {
                lock (Sync)
                {
                    _Group = value;
                }
            }
        }

        /// <summary>
        /// Card color of device
        /// </summary>
        public int CardColor
        {
            get
            {
                lock (Sync)
                {
                    return _CardColor;
                }
            }

            set
            {
                lock (Sync)
                {
                    _CardColor = value;
                }
            }
        }

        /// <summary>
        /// Resources interface for property Resources
        /// </summary>
        public IEnumerable<IResource> Resources
        {
            get
            {
                // Returns the list object itself, so an enumerator sees resources added later by
                // AddResource or ApplyChanges; this getter takes no Sync lock.
                return _Resources;
            }
        }

        /// <summary>
        /// Notifications interface for property Notifications
        /// </summary>
        public IEnumerable<INotification> Notifications
        {
            get
            {
                // Returns the notification list itself, without the Sync lock, like Resources.
                return _Notifications;
            }
        }

        /// <summary>
        /// Subscribe event of device
        /// </summary>
        /// <param name="uris">The uri</param>
        public void Subscribe(string[] uris)
        {
            // A null array and a zero-length array are both rejected with ArgumentNullException
            // before anything is sent.
            if (uris == null || uris.Count() == 0)
            {
                throw new ArgumentNullException("can not subscribe empty uris");
            }

            // The request has the shape { Subscribe: { DeviceId: Id, URI: [uris...] } }, using the
            // key strings from URINames.
            JObject jsonObject = new JObject();
            jsonObject.Add(URINames.Subscribe, CreateSubscribeRequestForm(uris));

            ClientService.Subscribe(jsonObject.ToString());

            // The flags are set only after ClientService.Subscribe returns, so an exception during
            // the send leaves them unchanged; URIs with no matching resource are skipped.
            MarkIsSubscribedFlag(uris, true);
        }

        /// <summary>
        /// Unsubscribe event of device
        /// </summary>
        /// <param name="uris">The uri</param>
        public void Unsubscribe(string[] uris)
        {
            if (uris == null || uris.Count() == 0)
            {
                throw new ArgumentNullException("can not unsubscribe empty uris");
            }

            JObject jsonObject = new JObject();
            // Same request body as Subscribe, placed under the URINames.Unsubscribe key.
            jsonObject.Add(URINames.Unsubscribe, CreateSubscribeRequestForm(uris));

            ClientService.Unsubscribe(jsonObject.ToString());

            // Clears IsSubscribed on each listed resource the device already holds.
            MarkIsSubscribedFlag(uris, false);
        }

        /// <summary>
        /// SetValue of device
        /// </summary>
        /// <param name="uri">The uri</param>
        /// <param name="propertyName">The property name</param>
        /// <param name="value">the property value</param>
        public void SetValue(string uri, string propertyName, string value)
        {
            if (uri == null || propertyName == null || value == null)
            {
                throw new ArgumentException("check arguments(one of those is null) uri : " + uri + ", property : " + propertyName + ", value : " + value);
            }

            // Passing true makes FindResource return new Resource(uri) instead of an empty
            // Resource when the URI is not in the list; whether that object passes IsValidObject
            // is decided by Resource.
            Resource resource = FindResource(uri, true);

            if (!resource.IsValidObject())
            {
                throw new ClientException("SetValue Could NOT find resource : " + uri);
            }

            // The resource serializes itself with the new value through
            // GetJsonObject(propertyName, value, true), and the result is wrapped as {
            // SetPropertyValue: { Resource, DeviceId } }.
            JObject jsonObject = CreateSetValueRequestForm(resource, propertyName, value);

            Log.Info(Constant.tag, "json: " + jsonObject.ToString());

            ClientService.SetValue(jsonObject.ToString());
        }

        /// <summary>
        /// SetValue of device without resource interface
        /// </summary>
        /// <param name="uri">The uri</param>
        /// <param name="propertyName">The property name</param>
        /// <param name="value">the property value</param>
        /// <param name="type">the property type</param>
        public void SetValue(string uri, string propertyName, string value, PropertyType type)
        {
            // This overload never looks in _Resources, so it also works for URIs the device has
            // not loaded; the caller supplies the property type instead.
            if (uri == null || propertyName == null || value == null)
            {
                throw new ArgumentException("check arguments(one of those is null) uri : " + uri + ", property : " + propertyName + ", value : " + value);
            }

            try
            {
                JObject jOValue = new JObject();
                jOValue.Add(PropertyNames.Name, propertyName);
                jOValue.Add(PropertyNames.Type, type.ToString());
                // The attributes field is fixed to "R" for every request built by this overload.
                jOValue.Add(PropertyNames.Attributes, "R");
                // AddValue converts the text to the JSON kind selected by type; for example,
                // Integer with "42" adds the number 42, and Boolean with "true" adds true.
                AddValue(jOValue, type, value);

                JArray jAProperties = new JArray();
                jAProperties.Add(jOValue);

                JObject jOResource = new JObject();
                jOResource.Add(URINames.URI, uri);
                jOResource.Add(URINames.Properties, jAProperties);

                // Final shape: { SetPropertyValue: { Resource: { URI, Properties: [ { Name, Type,
                // Attributes, Value } ] }, DeviceId } }.
                JObject jORequest = new JObject();
                jORequest.Add(URINames.Resource, jOResource);
                jORequest.Add(URINames.DeviceId, Id);

                JObject jSetValue = new JObject();
                jSetValue.Add(URINames.SetPropertyValue, jORequest);

                Log.Info(Constant.tag, "Json : " + jSetValue.ToString());

                ClientService.SetValue(jSetValue.ToString());
            }
            catch (JsonException e)
            {
                // JSON-building errors are logged and rethrown as ClientException naming the URI;
                // a FormatException from the number or bool parsing in AddValue is not caught here
                // and reaches the caller unchanged.
                Log.Info(Constant.tag, e.StackTrace);
                throw new ClientException("Fail to Send SetValue Command" + uri);
            }
        }

        /// <summary>
        /// GetValue of device
        /// </summary>
        /// <param name="uri">The uri</param>
        /// <param name="propertyName">The property name</param>
        public string GetValue(string uri, string propertyName)
        {
            if (uri == null || propertyName == null)
            {
                throw new ArgumentException("check arguments(one of those is null) uri : " + uri + ", property : " + propertyName);
            }

            // The value is read from the locally held Resource and no request is sent, so it
            // reflects the last data stored on that resource, for example by
            // RefreshAllValues(uri).
            Resource resource = FindResource(uri);

            if (!resource.IsValidObject())
            {
                throw new ClientException("GetValue Could NOT find resource : " + uri);
            }

            // As with FindResource, the result is checked with IsValidObject rather than compared
            // to null.
            Property property = resource.FindProperty(propertyName, false);

            if (!property.IsValidObject())
            {
                throw new ClientException("GetValue Could NOT find property in resource : " + uri + " [" + propertyName + "]");
            }

            return property.Value;
        }

        /// <summary>
        /// RequestValueRefresh of device
        /// </summary>
        /// <param name="uri">The uri</param>
        public void RequestValueRefresh(string uri)
        {
            if (uri == null)
            {
                throw new ArgumentException("RequestValueRefresh param uri Could NOT be null !!!");
            }

            Resource resource = FindResource(uri);

            if (!resource.IsValidObject())
            {
                throw new ClientException("RequestValueRefresh Could NOT find resource : " + uri);
            }

            // Builds { RequestPropertyValue: { Resource, DeviceId } } from the resource's own JSON
            // and sends it; this method does not change any held value itself.
            JObject jsonObject = CreateRefreshRequestForm(resource);

            ClientService.RequestValueRefresh(jsonObject.ToString());
        }

        /// <summary>
        /// RefreshAllValues of device
        /// </summary>
        public void RefreshAllValues()
        {
        }

        /// <summary>
        /// SetAppLaunchCondition of device
        /// </summary>
        /// <param name="appid">The appid</param>
        /// <param name="bundles">The bundle for appid</param>
        /// <param name="condition">The condition with uri, property, and value</param>
        public void SetAppLaunchCondition(string appid, Tuple<string, string>[] bundles, Condition condition)
        {
            if (appid == null || bundles == null || condition == null)
            {
                throw new ArgumentException(string.Format("SetAppLaunchCondition check arguments(one of those is null) appid : {0} bundles : {1} condition : {2}" , appid, bundles, condition));
            }

            // condition.uri selects the resource; condition.property and condition.value become
            // part of the condition JSON.
            Log.Info(Constant.tag, "Given arguments : " + appid + " : " + condition.uri + ", " + condition.property + ", " + condition.value);

            Resource resource = FindResource(condition.uri);

            if (!resource.IsValidObject())
            {
                throw new ClientException("SetAppLaunchCondition Could NOT find resource : " + condition.uri);
            }

            // Request shape: { SetAppLaunchCondition: { AppId, Bundle: [ { key, data }... ],
            // Condition: { DeviceId, Resource } } }.
            JObject jsonObject = CreateSetAppLaunchConditionRequestForm(appid, bundles, resource, condition);

            ClientService.SetAppLaunchCondition(jsonObject.ToString());
        }

        /// <summary>
        /// UnsetAppLaunchCondition of device
        /// </summary>
        /// <param name="appid">The appid</param>
        /// <param name="condition">The condition with uri, property, and value</param>
        public void UnsetAppLaunchCondition(string appid, Condition condition)
        {
            if (appid == null || condition == null)
            {
                throw new ArgumentException(string.Format("check arguments(one of appid or condition is null) , appid : {0} condition : {1}", appid, condition));
            }

            Log.Info(Constant.tag, "Given arguments : " + appid + " : " + condition.uri + ", " + condition.property + ", " + condition.value);

            // Unsetting also requires the resource to be present locally, as when the condition
            // was set.
            Resource resource = FindResource(condition.uri);

            if (!resource.IsValidObject())
            {
                throw new ClientException("UnsetAppLaunchCondition Could NOT find resource : " + condition.uri);
            }

            // Same structure as the set request without the bundle array, under
            // URINames.UnsetAppLaunchCondition.
            JObject jsonObject = CreateUnsetAppLaunchConditionRequestForm(appid, resource, condition);

            ClientService.UnsetAppLaunchCondition(jsonObject.ToString());
        }

        /// <summary>
        /// IsConditionRegistered of device
        /// </summary>
        /// <param name="appid">The appid</param>
        /// <param name="condition">The condition with uri, property, and value</param>
        public bool IsConditionRegistered(string appid, Condition condition)
        {
            if (appid == null || condition == null)
            {
                throw new ArgumentException(string.Format("check arguments(one of appid or condition is null) , appid : {0} condition : {1}", appid, condition));
            }

            Log.Info(Constant.tag, "Given arguments : " + appid + " : " + condition.uri + ", " + condition.property + ", " + condition.value);

            Resource resource = FindResource(condition.uri);

            if (!resource.IsValidObject())
            {
                throw new ClientException("IsConditionRegistered Could NOT find resource : " + condition.uri);
            }

            JObject jsonObject = CreateIsConditionRegisteredRequestForm(appid, resource, condition);

            // Starts false; the value written by ClientService.IsConditionRegistered through its
            // out parameter is returned as is.
            bool result = false;

            ClientService.IsConditionRegistered(jsonObject.ToString(), out result);

            return result;
        }

        /// <summary>
        /// Backing delegate for IDevice.OnPropertyUpdate. The interface event is implemented
        /// explicitly, so handlers attach only through an IDevice reference. Notify(string) raises
        /// it.
        /// </summary>
        private event EventHandler<PropertyEventArgs> PropertyUpdateEvent;
        event EventHandler<PropertyEventArgs> IDevice.OnPropertyUpdate
        {
            add
            {
                PropertyUpdateEvent += value;
            }

            remove
            {
                PropertyUpdateEvent -= value;
            }
        }

        /// <summary>
        /// Backing delegate for IDevice.OnStatusUpdate, raised by Notify(DeviceStatus).
        /// </summary>
        private event EventHandler<DeviceStatusEventArgs> StatusUpdateEvent;
        event EventHandler<DeviceStatusEventArgs> IDevice.OnStatusUpdate
        {
            add
            {
                StatusUpdateEvent += value;
            }

            remove
            {
                StatusUpdateEvent -= value;
            }
        }

        /// <summary>
        /// Removes the all property update event handler.
        /// </summary>
        public void RemoveAllPropertyUpdateEventHandler()
        {
            try
            {
                lock (Sync)
                {
                    // With no handlers attached, the event field is null and GetInvocationList
                    // throws NullReferenceException, which the catch below turns into a log line.
                    // The array is a snapshot, so removing handlers while looping over it is
                    // allowed.
                    Delegate[] delegates = this.PropertyUpdateEvent.GetInvocationList();
                    foreach (EventHandler<PropertyEventArgs> handler in delegates)
                    {
                        this.PropertyUpdateEvent -= handler;
                    }
                }
            }
            catch (NullReferenceException e)
            {
                Log.Info(Constant.tag, "No handler in PropertyUpdateEvent " + e.Message);
            }
        }

        /// <summary>
        /// Removes the all status update event handler.
        /// </summary>
        public void RemoveAllStatusUpdateEventHandler()
        {
            try
            {
                lock (Sync)
                {
                    // Same approach as RemoveAllPropertyUpdateEventHandler, applied to the status
                    // event.
                    Delegate[] delegates = this.StatusUpdateEvent.GetInvocationList();
                    foreach (EventHandler<DeviceStatusEventArgs> handler in delegates)
                    {
                        this.StatusUpdateEvent -= handler;
                    }
                }
            }
            catch (NullReferenceException e)
            {
                Log.Info(Constant.tag, "No handler in StatusUpdateEvent " + e.Message);
            }
        }

        /// <summary>
        /// Merges data from another Device describing the same device. On an Id mismatch it logs
        /// both SecuredId values and changes nothing. Otherwise it takes Base fields, Status and
        /// resources from other.
        /// </summary>
        public void ApplyChanges(Device other)
        {
            if (Id != other.Id)
            {
                Log.Error(Constant.tag, "different device:" + SecuredId + ", " + other.SecuredId);
                return;
            }

            base.ApplyChanges(other);

            this.Status = other.Status;

            // Resources are matched by URI. A known one applies the incoming one's changes. An
            // unknown one is added as the same instance from other, which also registers its
            // notification type. Resources absent from other are kept.
            foreach (Resource or in other._Resources)
            {
                Resource tr = FindResource(or.URI);
                if (tr.IsValidObject())
                {
                    tr.ApplyChanges(or);
                }
                else
                {
                    AddResource(or);
                }
            }
        }

        /// <summary>
        /// Adds a resource and, unless its Notification text equals NotificationNames.NONE, makes
        /// sure a Notification exists for that type.
        /// </summary>
        public void AddResource(Resource resource)
        {
            // Skips the add when the list already contains this resource; the notification step
            // below runs either way.
            if (!_Resources.Contains(resource))
            {
                _Resources.Add(resource);
            }

            if (resource.Notification == NotificationNames.NONE)
            {
                return;
            }

            try
            {
                // The notification text must parse as a NotificationType member. A value that does
                // not parse is dropped by the empty catch, and the resource stays added without a
                // notification.
                NotificationType ntype = (NotificationType)Enum.Parse(typeof(NotificationType), resource.Notification);
                // Only the first resource seen for a type creates the Notification and supplies
                // its URI. For example, two resources declaring the same type yield one
                // Notification that points at the first resource's URI.
                Notification n = _Notifications.Find(x => x.Type == ntype);

                if (n == null)
                {
                    _Notifications.Add(new Notification(Id, ntype, resource.URI));
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Fills device fields from a device JSON object. Each field is set only when its key is
        /// present and not null, so absent keys keep earlier values. One try block covers every
        /// field in order, so a FormatException at Score leaves Status, CardColor and Index unset.
        /// </summary>
        public void BuildDetailInfo(JObject jsonObject, bool isCachedData)
        {
            try
            {
                if (!JToken.IsNull(jsonObject[DeviceNames.Name]))
                {
                    Name = jsonObject[DeviceNames.Name].ToString();
                }

                if (!JToken.IsNull(jsonObject[DeviceNames.Nickname]))
                {
                    Nickname = jsonObject[DeviceNames.Nickname].ToString();
                }

                if (!JToken.IsNull(jsonObject[DeviceNames.DeviceType]))
                {
                    DeviceType = jsonObject[DeviceNames.DeviceType].ToString();
                }

                if (!JToken.IsNull(jsonObject[DeviceNames.Id]))
                {
                    Id = jsonObject[DeviceNames.Id].ToString();
                }

                if (!JToken.IsNull(jsonObject[DeviceNames.Score]))
                {
                    // Score and Index below are parsed as uint with the invariant culture; "-1" or
                    // a value above 4294967295 throws OverflowException, which the catches below
                    // do not handle.
                    Score = uint.Parse(jsonObject[DeviceNames.Score].ToString(), CultureInfo.InvariantCulture);
                }

                if (!JToken.IsNull(jsonObject[DeviceNames.State]))
                {
                    // For cached data the stored state is ignored and Status becomes UNKNOWN; only
                    // live data is parsed into a status.
                    if (isCachedData)
                    {
                        Status = DeviceStatus.UNKNOWN;
                    }
                    else
                    {
                        // Enum.Parse here is case-sensitive and throws ArgumentException for a
                        // name that is not a DeviceStatus member; that exception is not caught
                        // below and reaches the caller.
                        Status = (DeviceStatus)(Enum.Parse(typeof(DeviceStatus), jsonObject[DeviceNames.State].ToString()));
                    }
                }

                if (!JToken.IsNull(jsonObject[DeviceNames.Color]))
                {
                    string color = jsonObject[DeviceNames.Color].ToString();
                    CultureInfo hex = CultureInfo.CreateSpecificCulture("en-US");
                    // int.Parse with a format provider uses NumberStyles.Integer, so only decimal
                    // digits with an optional sign are accepted. For example, "16711680" gives
                    // 16711680, and an empty string gives 0. Text with letters throws
                    // FormatException, which the catch logs, and Index is then left unset.
                    this.CardColor = !string.IsNullOrEmpty(color) ? int.Parse(color, hex) : 0;
                }

                if (!JToken.IsNull(jsonObject[DeviceNames.Index]))
                {
                    Index = uint.Parse(jsonObject[DeviceNames.Index].ToString(), CultureInfo.InvariantCulture);

                    Log.Debug(Constant.tag, " -- Device [" + Name + "/" + Nickname + "/" + Index.ToString() + "]");
                }
            }
            catch (JsonException e)
            {
                Log.Info(Constant.tag, e.StackTrace);
            }
            catch (FormatException fe)
            {
                Log.Info(Constant.tag, fe.Message);
            }
        }

        /// <summary>
        /// Updates only resources the device already holds; URIs whose lookup fails IsValidObject
        /// are skipped.
        /// </summary>
        private void MarkIsSubscribedFlag(string[] uris, bool isSubscribed)
        {
            foreach (string uri in uris)
            {
                Resource resource = FindResource(uri);

                if (resource.IsValidObject())
                {
                    resource.IsSubscribed = isSubscribed;
                }
            }
        }

        /// <summary>
        /// Builds the body { DeviceId: Id, URI: [uris...] } shared by Subscribe and Unsubscribe,
        /// which wrap it under their own key; JSON errors become ClientException.
        /// </summary>
        private JObject CreateSubscribeRequestForm(string[] uris)
        {
            JObject jsonObject = null;

            try
            {
                jsonObject = new JObject();

                jsonObject.Add(URINames.DeviceId, Id);

                JArray jsonURIArray = new JArray();

                foreach (string uri in uris)
                {
                    jsonURIArray.Add(uri);
                }

                jsonObject.Add(URINames.URI, jsonURIArray);
            }
            catch (JsonException e)
            {
                throw new ClientException("Fail to CreateSubscribeRequestForm", e);
            }

            return jsonObject;
        }

        /// <summary>
        /// Wraps the resource's JSON from GetJsonObject(true), together with the device Id, under
        /// URINames.GetPropertyValue; RefreshAllValues(uri) uses it for its read.
        /// </summary>
        private JObject CreateGetValueRequestForm(Resource resource)
        {
            JObject jsonObject = null;

            try
            {
                JObject jsonObject1 = resource.GetJsonObject(true);

                JObject jsonObject2 = new JObject();
                jsonObject2.Add(URINames.Resource, jsonObject1);
                jsonObject2.Add(URINames.DeviceId, Id);

                jsonObject = new JObject();
                jsonObject.Add(URINames.GetPropertyValue, jsonObject2);
            }
            catch (JsonException e)
            {
                throw new ClientException("Fail to make the get value request form", e);
            }

            return jsonObject;
        }

        /// <summary>
        /// Same wrapping as the get-value form, under URINames.RequestPropertyValue; used by
        /// RequestValueRefresh.
        /// </summary>
        private JObject CreateRefreshRequestForm(Resource resource)
        {
            JObject jsonObject = null;

            try
            {
                JObject jsonObject1 = resource.GetJsonObject(true);

                JObject jsonObject2 = new JObject();
                jsonObject2.Add(URINames.Resource, jsonObject1);
                jsonObject2.Add(URINames.DeviceId, Id);

                jsonObject = new JObject();
                jsonObject.Add(URINames.RequestPropertyValue, jsonObject2);
            }
            catch (JsonException e)
            {
                throw new ClientException("Fail to make the resource refresh request form", e);
            }

            return jsonObject;
        }

        /// <summary>
        /// Wraps the JSON the resource produces for one property and its new value; errors are
        /// logged before being rethrown as ClientException.
        /// </summary>
        private JObject CreateSetValueRequestForm(Resource resource, string propertyName, string propertyValue)
        {
            JObject jsonObject = null;

            try
            {
                JObject jsonObject1 = resource.GetJsonObject(propertyName, propertyValue, true);

                JObject jsonObject2 = new JObject();
                jsonObject2.Add(URINames.Resource, jsonObject1);
                jsonObject2.Add(URINames.DeviceId, Id);

                jsonObject = new JObject();
                jsonObject.Add(URINames.SetPropertyValue, jsonObject2);
            }
            catch (JsonException e)
            {
                Log.Error(Constant.tag, e.Message);
                throw new ClientException("Fail to make the set value request form", e);
            }

            return jsonObject;
        }

        private JObject CreateSetAppLaunchConditionRequestForm(string appid, Tuple<string, string>[] bundles, Resource resource, Condition condition)
        {
            JObject jsonObject = null;

            try
            {
                // jsonObject bundle
                JArray jsonBundle = new JArray();

                // Each tuple becomes one bundle entry, Item1 as "key" and Item2 as "data"; for
                // example, ("mode", "on") becomes { "key": "mode", "data": "on" }. An empty
                // bundles array yields an empty JSON array.
                foreach (var bundle in bundles)
                {
                    JObject bundleObj = new JObject();
                    bundleObj.Add("key", bundle.Item1);
                    bundleObj.Add("data", bundle.Item2);

                    jsonBundle.Add(bundleObj);
                }

                // jsonObject condition
                JObject jsonCondition = new JObject();
                // Unlike CreateSetValueRequestForm, the flag passed to GetJsonObject is false here
                // and in the two condition forms below.
                JObject jsonResource = resource.GetJsonObject(condition.property, condition.value, false);

                jsonCondition.Add(URINames.DeviceId, Id);
                jsonCondition.Add(URINames.Resource, jsonResource);

                // Whole json
                JObject jsonData = new JObject();
                jsonData.Add(URINames.AppId, appid);
                jsonData.Add(URINames.Bundle, jsonBundle);
                jsonData.Add(URINames.Condition, jsonCondition);

                jsonObject = new JObject();
                jsonObject.Add(URINames.SetAppLaunchCondition, jsonData);
            }
            catch (JsonException e)
            {
                throw new ClientException("Fail to make the SetAppLaunchCondition request form", e);
            }

            return jsonObject;
        }

        private JObject CreateUnsetAppLaunchConditionRequestForm(string appid, Resource resource, Condition condition)
        {
            JObject jsonObject = null;

            try
            {
                JObject jsonCondition = new JObject();

                JObject jsonResource = resource.GetJsonObject(condition.property, condition.value, false);

                jsonCondition.Add(URINames.DeviceId, Id);
                jsonCondition.Add(URINames.Resource, jsonResource);

                JObject jsonData = new JObject();
                jsonData.Add(URINames.AppId, appid);
                jsonData.Add(URINames.Condition, jsonCondition);

                jsonObject = new JObject();
                jsonObject.Add(URINames.UnsetAppLaunchCondition, jsonData);
            }
            catch (JsonException e)
            {
                throw new ClientException("Fail to make the UnsetAppLaunchCondition request form", e);
            }

            return jsonObject;
        }

        /// <summary>
        /// Identical to the unset form except for the outer key, URINames.IsConditionRegistered.
        /// </summary>
        private JObject CreateIsConditionRegisteredRequestForm(string appid, Resource resource, Condition condition)
        {
            JObject jsonObject = null;

            try
            {
                JObject jsonCondition = new JObject();

                JObject jsonResource = resource.GetJsonObject(condition.property, condition.value, false);

                jsonCondition.Add(URINames.DeviceId, Id);
                jsonCondition.Add(URINames.Resource, jsonResource);

                JObject jsonData = new JObject();
                jsonData.Add(URINames.AppId, appid);
                jsonData.Add(URINames.Condition, jsonCondition);

                jsonObject = new JObject();
                jsonObject.Add(URINames.IsConditionRegistered, jsonData);
            }
            catch (JsonException e)
            {
                throw new ClientException("Fail to make the UnsetAppLaunchCondition request form", e);
            }

            return jsonObject;
        }

        /// <summary>
        /// Applies a GetPropertyValue reply. It is ignored unless its DeviceId equals this device's
        /// Id. The URI inside the reply picks the resource whose BuildDetailInfo reads the new
        /// data.
        /// </summary>
        private void UpdateValue(JObject updatedJsonObject)
        {
            try
            {
                if (!JToken.IsNull(updatedJsonObject[URINames.GetPropertyValue]))
                {
                    JObject getPropertyValue = JObject.Parse(updatedJsonObject[URINames.GetPropertyValue].ToString());

                    if (getPropertyValue[URINames.DeviceId].ToString() == Id)
                    {
                        JObject jsonObjectResource = JObject.Parse(getPropertyValue[URINames.Resource].ToString());

                        // For an unknown URI, FindResource returns a new Resource that is not
                        // stored in _Resources, so the data goes to an object the device does not
                        // keep.
                        Resource resource = FindResource(jsonObjectResource[URINames.URI].ToString());

                        resource.BuildDetailInfo(jsonObjectResource);
                    }
                }
            }
            catch (JsonException e)
            {
                throw new ClientException("Fail to UpdateValue", e);
            }
        }

        /// <summary>
        /// Linear search by exact URI that never returns null. For an unknown URI it returns a new,
        /// unlisted Resource: new Resource(uri) when is_for_setvalue is true, otherwise new
        /// Resource(). Callers tell these apart with IsValidObject.
        /// </summary>
        public Resource FindResource(string uri, bool is_for_setvalue = false)
        {
            Resource resource = _Resources.Find(x => x.URI == uri);

            if (resource == null)
                resource = (is_for_setvalue ? new Resource(uri) : new Resource());

            return resource;
        }

        /// <summary>
        /// Performs a synchronous round trip for one resource. It builds the GetPropertyValue
        /// request, receives the reply JSON from ClientService.GetValue, parses it and applies it
        /// with UpdateValue.
        /// </summary>
        public void RefreshAllValues(string uri)
        {
            try
            {
                Resource resource = FindResource(uri);

                JObject requestForm = CreateGetValueRequestForm(resource);
                string updatedJson = GetUpdatedJson(requestForm.ToString());

                using (var reader = new JsonTextReader(new System.IO.StringReader(updatedJson)))
                {
                    // The reply must be a JSON object at the top level, since the token read is
                    // cast to JObject.
                    UpdateValue((JObject)JToken.ReadFrom(reader));
                }
            }
            catch (JsonException e)
            {
                throw new ClientException("Failed to update values of " + uri, e);
            }
            catch (ArgumentNullException e)
            {
                // ArgumentNullException, which new StringReader throws when the reply string is
                // null, is wrapped as ClientException too.
                throw new ClientException("Failed to update values due to invalid resource URI ", e);
            }
            catch(ClientException e)
            {
                // ClientExceptions from the request form or UpdateValue are wrapped once more so
                // the message names the URI.
                throw new ClientException("Failed to update values of " + uri, e);
            }
        }

        private string GetUpdatedJson(string requestForm)
        {
            string updatedJson;
            // The reply text comes back through the out parameter; calling ToString on a string
            // returns the same text.
            ClientService.GetValue(requestForm.ToString(), out updatedJson);
            return updatedJson;
        }

        /// <summary>
        /// Raises the property update for a URI and returns false only when no handler is attached.
        /// An unknown URI is logged instead of raised, yet the method still returns true.
        /// </summary>
        public bool Notify(string uri)
        {
            // Copying the delegate first means a handler removed on another thread after the null
            // check cannot make the call go to null.
            var handler = PropertyUpdateEvent;
            if (handler != null)
            {
                Resource resource = FindResource(uri);

                if (resource.IsValidObject())
                {
                    handler(this, new PropertyEventArgs(uri));
                }
                else
                {
                    Log.Debug(Constant.tag, uri + " has not been subscribed in this client");
                }
            }
            else
            {
                Log.Info(Constant.tag, "No handler to notify");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Raises the status event with the given status without changing the Status property;
        /// returns whether any handler was attached.
        /// </summary>
        public bool Notify(DeviceStatus status)
        {
            var handler = StatusUpdateEvent;
            if (handler != null)
            {
                handler(this, new DeviceStatusEventArgs(status));

                return true;
            }
            else
            {
                Log.Info(Constant.tag, "No handler to notify");
                return false;
            }
        }

        /// <summary>
        /// Adds the Value field converted from text by type: Boolean via bool.Parse, Integer via
        /// int.Parse, Float and Double both as double, and String unchanged. A type not listed in
        /// the switch adds no Value at all.
        /// </summary>
        private void AddValue(JObject objectJson, PropertyType type, string value)
        {
            switch (type)
            {
                case PropertyType.Boolean:
                    objectJson.Add(PropertyNames.Value, bool.Parse(value));
                    break;

                case PropertyType.Integer:
                    objectJson.Add(PropertyNames.Value, int.Parse(value, CultureInfo.InvariantCulture));
                    break;

                case PropertyType.String:
                    objectJson.Add(PropertyNames.Value, value);
                    break;

                case PropertyType.Float:
                    objectJson.Add(PropertyNames.Value, double.Parse(value, CultureInfo.InvariantCulture));
                    break;

                case PropertyType.Double:
                    objectJson.Add(PropertyNames.Value, double.Parse(value, CultureInfo.InvariantCulture));
                    break;

                case PropertyType.IntegerArray:
                case PropertyType.DoubleArray:
                case PropertyType.BooleanArray:
                case PropertyType.StringArray:
                case PropertyType.ObjectArray:
                case PropertyType.FloatArray:
                case PropertyType.Object:
                case PropertyType.Array:
                    {
                        // All array types and Object are read as a JSON array; for example,
                        // "[1,2,3]" becomes a three-element JArray.
                        JArray array = OpenBuildString(value);
                        objectJson.Add(PropertyNames.Value, array);
                        break;
                    }
            }
        }

        /// <summary>
        /// Parses the text into a JArray with JsonTextReader. Malformed JSON becomes a
        /// ClientException carrying the text. Valid JSON whose top level is not an array fails the
        /// cast to JArray instead.
        /// </summary>
        private JArray OpenBuildString(string placeJson)
        {
            JArray obj = null;

            try
            {
                using (var reader = new JsonTextReader(new System.IO.StringReader(placeJson)))
                {
                    obj = (JArray)JArray.ReadFrom(reader);
                }
            }
            catch (JsonException e)
            {
                throw new ClientException("open error: " + placeJson, e);
            }

            return obj;
        }
    }
}
