/*
 * Keeps an in-memory model of places, groups, devices and modes (an InstanceManager) built from a
 * JSON dump that ClientService returns, and keeps it current from JSON events delivered to
 * OnEvent. Init starts the service and subscribes the callback, and Deinit reverses this and drops
 * the model. Places and Devices build the model on first use when no successful build has happened
 * yet, while the other queries read whatever model is present. Each incoming event is routed by
 * its top-level key to a handler that updates the matching objects and calls their Notify methods.
 * Client events also rebuild the model and are forwarded to OnClientUpdate subscribers. Sync
 * guards the init flag and model swaps, but the query and event paths read Instance without it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using Tizen.TV.Service.IoT.Client.Json;

namespace Tizen.TV.Service.IoT.Client
{
    /// <summary>
    /// IoT client to access places, groups, devices and modes.
    /// </summary>
    internal class IoTClient : IClient
    {
        /// <summary>
        /// Lock object taken by SSOUid, Init, Deinit, ManageInstance, CheckInitialized and
        /// RemoveAllClientEventHandler.
        /// </summary>
        private readonly object Sync;
        /// <summary>
        /// The current model. ManageInstance replaces it or merges into it, and Deinit sets it to
        /// null until Init creates a new one.
        /// </summary>
        private InstanceManager Instance;
        /// <summary>
        /// The same delegate instance is passed to both SubscribeClientEvent and
        /// UnsubscribeClientEvent.
        /// </summary>
        private SESClient.EventCallback EventCB;
        /// <summary>
        /// True only after ManageInstance has accepted a successful build, and reset to false by
        /// Deinit. It decides whether Places and Devices build the model first, and whether a new
        /// build replaces Instance or is merged into it.
        /// </summary>
        private bool IsInitialized;
        /// <summary>
        /// Only written to the log by the constructor.
        /// </summary>
        private string CodeVersion = "SES CLIENT";
        /// <summary>
        /// Event type for client.
        /// </summary>
        private enum EventType
        {
            /// <summary>
            /// Client event type.
            /// </summary>
            ClientEvent,
            /// <summary>
            /// Device state event type.
            /// </summary>
            DeviceStateEvent,
            /// <summary>
            /// Property update event type.
            /// </summary>
            PropertyUpdateEvent,
            /// <summary>
            /// Mode execution result type.
            /// </summary>
            ModeExecutionResult,
            /// <summary>
            /// profile update event type.
            /// </summary>
            ProfileUpdateEvent,
            /// <summary>
            /// resource update event
            /// </summary>
            ResourceUpdate,
            /// <summary>
            /// Unknown event type.
            /// </summary>
            Unknown,
        }
        /// <summary>
        /// Constructor of IoTClient class.
        /// </summary>
        internal IoTClient()
        {
            Log.Debug(Constant.tag, "IoTClient >>>>  " + CodeVersion);
            Sync = new object();
            IsInitialized = false;
            // Starts with an empty manager, so queries made before any build read an empty model
            // rather than null.
            Instance = new InstanceManager();
            // Binds the native event callback to OnEvent once, for the lifetime of the object.
            EventCB = new SESClient.EventCallback(OnEvent);
        }
        /// <summary>
        /// Destructor of IoTClient class.
        /// </summary>
        ~IoTClient()
        {
            Log.Debug(Constant.tag, "IoTClient >>>>  Destroy");
            // Deinit sets Instance to null, so an object that was already deinitialized explicitly
            // is not deinitialized again by the finalizer.
            if (Instance != null)
            {
                Deinit();
            }
        }

        /// <inheritdoc />
        public string SSOUid
        {
            get
            {
                // Reads the signed-in SSO user id from the service while holding the lock.
                lock (Sync)
                {
                    string uid;
                    ClientService.GetConnectedSsoUid(out uid);
                    return uid;
                }
            }
        }

        /// <inheritdoc />
        public void Init()
        {
            lock (Sync)
            {
                // Order matters. The service is initialized first, Instance is recreated if Deinit
                // cleared it, and then events are subscribed. IsInitialized stays false, so the
                // next Places or Devices call builds the model.
                ClientService.InitClient();
                if (Instance == null)
                {
                    Instance = new InstanceManager();
                }
                ClientService.SubscribeClientEvent(EventCB, IntPtr.Zero);
            }
        }

        /// <inheritdoc />
        public void Deinit()
        {
            lock (Sync)
            {
                // Undoes Init in reverse order. Afterwards Instance is null, so Modes, the Find
                // methods and ConnectedDeviceTypes must not be called until Init runs again.
                ClientService.UnsubscribeClientEvent(EventCB);
                ClientService.DeinitClient();
                Instance = null;
                IsInitialized = false;
            }
            Log.Info(Constant.tag, "Deinit of Client objectsss!!!");
        }

        /// <inheritdoc />
        public IEnumerable<IPlace> Places(OrderingOption option)
        {
            Log.Debug(Constant.tag, "IoTClient >>>>  {Places}");
            // If the build is skipped because the server is not connected, the existing model is
            // returned unchanged and the build is retried on the next call.
            if (!CheckInitialized())
            {
                BuildNewPlaceMap();
            }
            return Instance.GetPlaces(option);
        }

        /// <inheritdoc />
        public IEnumerable<IDevice> Devices(OrderingOption option, string filterType="no filtering")
        {
            Log.Debug(Constant.tag, "IoTClient >>>  {Devices}");
            //if user call GetDevice() of manager class before intance initialized, new instance is created.
            if (!CheckInitialized())
            {
                BuildNewPlaceMap();
            }
            Log.Debug(Constant.tag, string.Format("Getdevices Instance hash is : ${0}", Instance.GetHashCode()));
            // Copies the result into a new list, so filtering never changes the manager's own
            // collection.
            List<IDevice> list = new List<IDevice>(Instance.GetDevices(option));
            // "no filtering" is the default that turns the filter off. Any other value keeps only
            // devices whose DeviceType contains it as a case-sensitive substring. For example,
            // "light" keeps a type "oic.d.light", but "Light" does not match it.
            if (filterType != "no filtering")
            {
                list.RemoveAll(x => !x.DeviceType.Contains(filterType));
            }
            Log.Debug(Constant.tag, string.Format("IoTClient >>>  {0} End", list.Count));
            return list;
        }
        /// <inheritdoc />
        public IEnumerable<IMode> Modes(OrderingOption option)
        {
            // Unlike Places and Devices, this never triggers a build, so it can return an empty
            // set before the first successful build.
            return Instance.GetModes(option);
        }

        /// <inheritdoc />
        public ClientStatus GetClientStatus()
        {
            Stopwatch sw = Stopwatch.StartNew();
            ClientStatus status = ClientStatus.NetworkDisable;
            // The status comes back through the out parameter. The elapsed time of the call is
            // logged.
            ClientService.GetClientStatus(out status);
            Log.Error(Constant.tag, $"clientStatus {status}");
            Log.Info(Constant.tag, "1. GetClientStatus() : " + sw.ElapsedMilliseconds);
            sw.Stop();
            return status;
        }

        /// <inheritdoc />
        public bool GetConnectionStatus()
        {
            bool status = false;
            ClientService.GetConnectionStatus(out status);
            return status;
        }

        /// <inheritdoc />
        public IPlace FindPlace(string placeId)
        {
            // FindPlace returns an object even for an unknown id. IsValidObject decides between
            // returning it and throwing a ClientException that names the id. FindGroup, FindDevice
            // and FindMode below follow the same pattern.
            Place place = Instance.FindPlace(placeId);

            if (place.IsValidObject())
            {
                return place;
            }
            throw new ClientException("Place ID[" + placeId + "] is Invalid.");
        }

        /// <inheritdoc />
        public IGroup FindGroup(string groupId)
        {
            Group group = Instance.FindGroup(groupId);

            if (group.IsValidObject())
            {
                return group;
            }
            throw new ClientException("Group ID[" + groupId + "] is Invalid.");
        }

        /// <inheritdoc />
        public IDevice FindDevice(string deviceId)
        {
            Device device = Instance.FindDevice(deviceId);

            if (device.IsValidObject())
            {
                return device;
            }
            throw new ClientException("Device ID[" + deviceId + "] is Invalid.");
        }

        /// <inheritdoc />
        public IMode FindMode(string modeId)
        {
            Mode mode = Instance.FindMode(modeId);

            if (mode.IsValidObject())
            {
                return mode;
            }
            throw new ClientException("Mode ID[" + modeId + "] is Invalid.");
        }

        /// <inheritdoc />
        public IEnumerable<string> ConnectedDeviceTypes
        {
            get
            {
                // Reads from the current model without triggering a build.
                return Instance.GetConnectedDeviceTypes();
            }
        }

        /// <inheritdoc />
        public string GetUIMetadata(string mnmn, string vid)
        {
            Stopwatch sw = Stopwatch.StartNew();
            string UIMeta = string.Empty;
            // Fetches the UI metadata string for the given mnmn and vid through the out parameter
            // and logs how long the call took.
            ClientService.GetUiMeta(mnmn, vid, out UIMeta);
            Log.Info(Constant.tag, "1. GetUIMetadata() : " + sw.ElapsedMilliseconds);
            sw.Stop();
            return UIMeta;
        }

        /// <inheritdoc />
        public void RequestAccessoryList()
        {
            ClientService.RequestAccessoryList();
        }

        /// <inheritdoc />
        public void BuildNewPlaceMap()
        {
            try
            {
                // Without a server connection, nothing is built and IsInitialized is left
                // unchanged, so callers keep getting the previous model.
                if (!SESClient.ClientIsConnect)
                {
                    Log.Error(Constant.tag,"Client is not connect to server , please wait .... ");
                    return;
                }
                Stopwatch sw0 = Stopwatch.StartNew();
                Log.Debug(Constant.tag, "BuildNewPlaceMap!! >>>>>>>>>>>>>>>>>> ");
                InstanceManager tempInst = null;
                string placesDumpString;
                // The whole client state arrives as a single dump string, which PlaceBuilder
                // parses into a new, separate InstanceManager.
                ClientService.GetClientInfo(out placesDumpString);
                Log.Debug(Constant.tag, "1. GetClientInfo() : " + sw0.ElapsedMilliseconds);
                var temp = sw0.ElapsedMilliseconds;
                PlaceBuilder builder = new PlaceBuilder();
                Log.Debug(Constant.tag, "2. new PlaceBuilder() : " + (sw0.ElapsedMilliseconds - temp));
                temp = sw0.ElapsedMilliseconds;
                tempInst = builder.Build(placesDumpString);
                Log.Debug(Constant.tag, "3. builder.Build() : " + (sw0.ElapsedMilliseconds - temp));

                // A build that reports an error is thrown away, and the current Instance stays as
                // it was.
                if (!tempInst.Error())
                {
                    Log.Debug(Constant.tag, "BuildNewPlaceMap :: ManageInstance =============");
                    ManageInstance(tempInst);
                }
                tempInst = null;
                builder = null;
                sw0.Stop();
                Log.Debug(Constant.tag, "BuildNewPlaceMap=================END");
                Log.Debug(Constant.tag, string.Format("current instance hash is : ${0}", Instance.GetHashCode()));
            }
            catch (Exception e)
            {
                Log.Error(Constant.tag, e.StackTrace);
                // On any exception, an empty manager is passed to ApplyChanges on the current
                // Instance. The Instance reference itself is kept.
                InstanceManager temp = new InstanceManager();
                Instance.ApplyChanges(temp);
            }
        }

        /// <summary>
        /// The first accepted build becomes Instance directly. Later builds go through ApplyChanges
        /// on the existing manager, so the Instance reference stays the same. A ClientException
        /// from ApplyChanges is only logged.
        /// </summary>
        private void ManageInstance(InstanceManager newInstance)
        {
            try
            {
                lock (Sync)
                {
                    if (IsInitialized)
                    {
                        Log.Debug(Constant.tag, "ManageInstance :: ApplyChanges ================");
                        Instance.ApplyChanges(newInstance);
                    }
                    else
                    {
                        Instance = newInstance;
                    }
                    IsInitialized = true;
                }
            }
            catch (ClientException ce)
            {
                Log.Error(Constant.tag, ce.StackTrace);
            }
        }

        /// <summary>
        /// Event payloads are a JSON object whose top-level key names the event type. For example,
        /// {"DeviceStateEvent":{"DeviceId":"d1","State":"..."}} is routed to
        /// OnDeviceStatusEventHandler. The value under that key is re-serialized and parsed as its
        /// own JObject for the handler. ClientException, JsonException and NullReferenceException
        /// are logged here, and other exceptions leave this method.
        /// </summary>
        private void OnEvent(string eventDetails, System.IntPtr userData)
        {
            try
            {
                using (JsonTextReader reader = new JsonTextReader(new StringReader(eventDetails)))
                {
                    JObject jsonStream = (JObject)JToken.ReadFrom(reader);
                    EventType type = WhichType(jsonStream);
                    Log.Debug(Constant.tag, "================== OnEvent ==============  type :" + type.ToString());
                    switch (type)
                    {
                        case EventType.ClientEvent:
                            OnClientEventHandler(JObject.Parse(jsonStream[type.ToString()].ToString()));
                            break;
                        case EventType.DeviceStateEvent:
                            OnDeviceStatusEventHandler(JObject.Parse(jsonStream[type.ToString()].ToString()));
                            break;
                        case EventType.PropertyUpdateEvent:
                            OnPropertyUpdateEventHandler(JObject.Parse(jsonStream[type.ToString()].ToString()));
                            break;
                        case EventType.ModeExecutionResult:
                            OnModeExecutionResultHandler(JObject.Parse(jsonStream[type.ToString()].ToString()));
                            break;
                        case EventType.ProfileUpdateEvent:
                            OnProfileUpdateEventHandler(JObject.Parse(jsonStream[type.ToString()].ToString()));
                            break;
                        case EventType.ResourceUpdate:
                            OnResourceUpdateHandler(JObject.Parse(jsonStream[type.ToString()].ToString()));
                            break;
                        case EventType.Unknown:
                            Log.Error(Constant.tag, "Unknown Event Type");
                            break;
                    }
                }
                Log.Debug(Constant.tag, "================== OnEvent ==============  END");
            }
            catch (ClientException ce)
            {
                Log.Error(Constant.tag, ce.StackTrace);
            }
            catch (JsonException je)
            {
                Log.Error(Constant.tag, je.StackTrace);
            }
            catch (NullReferenceException ne)
            {
                Log.Error(Constant.tag, ne.StackTrace);
            }
        }

        /// <summary>
        /// Checks the enum names in declaration order and returns the first one present as a
        /// non-null key. If a payload carries several keys, the earliest declared type wins, for
        /// example ClientEvent over ResourceUpdate. A payload with no matching key gives Unknown.
        /// </summary>
        private EventType WhichType(JObject jsonObject)
        {
            try
            {
                foreach (EventType type in Enum.GetValues(typeof(EventType)))
                {
                    if (type == EventType.Unknown)
                    {
                        continue;
                    }
                    if (!JToken.IsNull(jsonObject[type.ToString()]))
                    {
                        return type;
                    }
                }
            }
            catch (JsonException je)
            {
                Log.Error(Constant.tag, je.StackTrace);
            }
            return EventType.Unknown;
        }

        private void SendClientEvent(ClientEventArgs args)
        {
            // The handler is copied to a local before the null check, so a concurrent unsubscribe
            // cannot clear it between the check and the call. With no subscribers, this throws a
            // ClientException.
            EventHandler<ClientEventArgs> handler = ClientEvent;
            if (handler == null)
            {
                throw new ClientException("There is no registered handler for client event");
            }
            Log.Info(Constant.tag, "Send Client Event....type : " + args.Type.ToString());
            handler(this, args);
        }

        /// <inheritdoc />
        public void OnClientEventHandler(JObject eventDetails)
        {
            // MaxEvent is the marker for "no type parsed". If Enum.Parse throws, type keeps this
            // value and the finally block forwards nothing.
            ClientEventType type = ClientEventType.MaxEvent;
            try
            {
                Log.Error(Constant.tag, "Event type : " + eventDetails["Type"].ToString());
                /* Update client data */
                type = (ClientEventType)Enum.Parse(typeof(ClientEventType), eventDetails["Type"].ToString());
                Log.Info(Constant.tag, "Event type : " + type.ToString());
                switch (type)
                {
                    // Changes to the mode, device or place lists and connection status changes all
                    // rebuild the whole model. The remaining types are only forwarded to
                    // subscribers.
                    case ClientEventType.ModeListChanged:
                    case ClientEventType.DeviceListChanged:
                    case ClientEventType.PlaceListChanged:
                        BuildNewPlaceMap();
                        break;
                    case ClientEventType.ConnectionStatusChanged:
                        BuildNewPlaceMap();
                        break;
                    case ClientEventType.AccessaryListResult:
                        break;
                    case ClientEventType.ConnectionFailEvent:
                        break;
                    case ClientEventType.MaxEvent:
                        break;
                }
            }
            catch (ClientException ce)
            {
                Log.Error(Constant.tag, ce.StackTrace);
            }
            finally
            {
                // The event is forwarded even after a rebuild, using the "Description" field. If
                // nobody is subscribed, SendClientEvent throws a ClientException from this finally
                // block, and OnEvent's catch logs it.
                if (type != ClientEventType.MaxEvent)
                {
                    SendClientEvent(new ClientEventArgs(type, eventDetails["Description"].ToString()));
                }
                else
                {
                    Log.Debug(Constant.tag, "there is no register client event callback >>>>> ");
                }
            }
        }

        /// <summary>
        /// An id that is not in the model is ignored silently. The State string must name a
        /// DeviceStatus member. Status is written and Notify is called only when the state actually
        /// changes. A false result from Notify becomes a logged ClientException.
        /// </summary>
        private void OnDeviceStatusEventHandler(JObject eventDetails)
        {
            try
            {
                Device device = Instance.FindDevice(eventDetails["DeviceId"].ToString());

                if (device.IsValidObject())
                {
                    DeviceStatus status = (DeviceStatus)Enum.Parse(typeof(DeviceStatus), eventDetails["State"].ToString());
                    if (device.Status != status)
                    {
                        device.Status = status;
                        if (!device.Notify(status))
                        {
                            throw new ClientException("There is no device to notify");
                        }
                    }
                }
            }
            catch (ClientException ce)
            {
                Log.Error(Constant.tag, ce.StackTrace);
            }
        }

        /// <summary>
        /// The "URI" inside the Resource object selects which of the device's resources to rebuild
        /// from the payload. Notify then receives that URI so listeners can tell which property
        /// changed. The device is not checked with IsValidObject here.
        /// </summary>
        private void OnPropertyUpdateEventHandler(JObject eventDetails)
        {
            try
            {
                Device device = Instance.FindDevice(eventDetails["DeviceId"].ToString());
                JObject resourceObject = JObject.Parse(eventDetails["Resource"].ToString());
                string uri = resourceObject["URI"].ToString();
                Log.Debug(Constant.tag, "device $" + device.Nickname + " property change , url : $" + uri);
                Log.Debug(Constant.tag, "resourceObject is $" + resourceObject.ToString().Replace("\n", " "));
                Resource resource = device.FindResource(uri, false);
                resource.BuildDetailInfo(resourceObject);
                device.Notify(uri);
            }
            catch (ClientException ce)
            {
                Log.Error(Constant.tag, ce.StackTrace);
            }
            catch (JsonException je)
            {
                Log.Error(Constant.tag, je.StackTrace);
            }
        }

        /// <summary>
        /// Maps the type string "Device", "Mode", "Place" or "Group" to the matching finder. For
        /// example, ("Group", "g1") calls FindGroup("g1"). An unrecognised type leaves the result
        /// null, and both that case and an invalid object raise a ClientException.
        /// </summary>
        private Base GetBaseObject(string type, string id)
        {
            Base btype = null;
            switch (type)
            {
                case "Device":
                    btype = Instance.FindDevice(id);
                    break;
                case "Mode":
                    btype = Instance.FindMode(id);
                    break;
                case "Place":
                    btype = Instance.FindPlace(id);
                    break;
                case "Group":
                    btype = Instance.FindGroup(id);
                    break;
            }
            if ((btype == null) || (!btype.IsValidObject()))
            {
                throw new ClientException("failed to find a proper object: " + type + " & " + id);
            }
            return btype;
        }

        /// <summary>
        /// Each property present in Properties is applied in the order Name, Nickname, Icon, Color.
        /// attributeName ends up as the last one applied, so a payload with both Name and Icon
        /// sends one ProfileNotify with "Icon". When none of them is present, ProfileNotify gets an
        /// empty attribute name.
        /// </summary>
        private void OnProfileUpdateEventHandler(JObject eventDetails)
        {
            try
            {
                string attributeName = string.Empty;
                Base baseObject = GetBaseObject(eventDetails["Type"].ToString(), eventDetails["Id"].ToString());
                JObject properties = JObject.Parse(eventDetails["Properties"].ToString());
                if (!JToken.IsNull(properties["Name"]))
                {
                    baseObject.Name = properties["Name"].ToString();
                    attributeName = "Name";
                }
                if (!JToken.IsNull(properties["Nickname"]))
                {
                    baseObject.Nickname = properties["Nickname"].ToString();
                    attributeName = "Nickname";
                }
                if (!JToken.IsNull(properties["Icon"]))
                {
                    baseObject.Icon = properties["Icon"].ToString();
                    attributeName = "Icon";
                }
                if (!JToken.IsNull(properties["Color"]))
                {
                    // Color is stored only on devices. An empty value becomes 0, and "255" parses
                    // to 255 using invariant culture. A non-numeric value throws FormatException,
                    // which is logged, and ProfileNotify is skipped even though earlier properties
                    // were already set.
                    string color = properties["Color"].ToString();
                    Device dev = baseObject as Device;
                    if(dev != null)
                        dev.CardColor = string.IsNullOrEmpty(color) ? 0 : int.Parse(color, CultureInfo.InvariantCulture);
                    attributeName = "Color";
                }
                baseObject.ProfileNotify(eventDetails["Type"].ToString(), attributeName);
            }
            catch (ClientException ce)
            {
                Log.Error(Constant.tag, ce.StackTrace);
            }
            catch (JsonException je)
            {
                Log.Error(Constant.tag, je.StackTrace);
            }
            catch (FormatException fe)
            {
                Log.Info(Constant.tag, fe.Message);
            }
        }

        /// <inheritdoc />
        public void OnModeExecutionResultHandler(JObject eventDetails)
        {
            // An empty Result counts as false. Otherwise bool.Parse accepts "true" or "false" in
            // any letter case. Only failed device ids that the mode itself can resolve to a valid
            // device are reported. Notify always receives a list, which is empty when
            // FailedDevices is absent. The mode is not checked with IsValidObject.
            try
            {
                Mode mode = Instance.FindMode(eventDetails["ModeId"].ToString());
                string status = eventDetails["Result"].ToString();
                bool executionStatus = string.IsNullOrEmpty(status) ? false : bool.Parse(status);
                List<IDevice> failList = new List<IDevice>();
                if (!JToken.IsNull(eventDetails["FailedDevices"]))
                {

                    JArray devices = JArray.Parse(eventDetails["FailedDevices"].ToString());
                    foreach (JObject token in devices)
                    {
                        if (!JToken.IsNull(token["Id"]))
                        {
                            Device dev = mode.FindDevice(token["Id"].ToString());
                            if (dev.IsValidObject())
                            {
                                failList.Add(dev);
                            }
                        }
                    }
                }
                mode.Notify(executionStatus, failList);
            }
            catch (ClientException ce)
            {
                Log.Error(Constant.tag, ce.StackTrace);
            }
            catch (JsonException je)
            {
                Log.Error(Constant.tag, je.StackTrace);
            }
        }

        /// <summary>
        /// Refreshes a known device from a full description. For an unknown id, the exception
        /// message masks the last dash-separated segment character by character. For example,
        /// "ab-cd-1234" becomes "ab-cd-****", and an id with no dash, such as "abc", becomes "***".
        /// </summary>
        private void OnResourceUpdateHandler(JObject eventDetails)
        {
            try
            {
                Device device = Instance.FindDevice(eventDetails["Id"].ToString());
                Device tempDevice;
                if (!device.IsValidObject())
                {
                    string[] str=eventDetails["Id"].ToString().Split('-');
                    string tempStr=string.Empty;
                    for (int j = 0; j < str.Length - 1; j++)
                    {
                        tempStr = tempStr + str[j] + "-";
                    }
                    tempStr += new String('*', str[str.Length - 1].Length);
                    throw new ClientException("Unkonwn device : " + tempStr);
                }
                // Found Device
                tempDevice = new Device();
                tempDevice.BuildDetailInfo(eventDetails, false);
                JArray tempResources = JArray.Parse(eventDetails["Resources"].ToString());
                foreach (JObject tempToken in tempResources)
                {
                    Resource tempResource = new Resource();
                    tempResource.BuildDetailInfo(tempToken);
                    tempDevice.AddResource(tempResource);
                }
                Log.Info(Constant.tag, tempDevice.SecuredId + " will be updated by ResourceUpdate Event");
                device.ApplyChanges(tempDevice);
                device.Notify(eventDetails["State"].ToString());
            }
            catch (ClientException ce)
            {
                Log.Error(Constant.tag, ce.StackTrace);
            }
            catch (JsonException je)
            {
                Log.Error(Constant.tag, je.StackTrace);
            }
        }


        /// <summary>
        /// Private backing event for the explicit IClient.OnClientUpdate, whose add and remove
        /// accessors log each subscription change and forward it here.
        /// </summary>
        private event EventHandler<ClientEventArgs> ClientEvent;
        event EventHandler<ClientEventArgs> IClient.OnClientUpdate
        {
            add
            {
                Log.Info(Constant.tag, "+IClient.OnClientUpdate");
                ClientEvent += value;
            }
            remove
            {
                Log.Info(Constant.tag, "-IClient.OnClientUpdate");
                ClientEvent -= value;
            }
        }
        /// <inheritdoc />
        public void RemoveAllClientEventHandler()
        {
            try
            {
                lock (Sync)
                {
                    // GetInvocationList returns a separate array, so handlers can be removed while
                    // looping over it. With no subscribers, ClientEvent is null and the
                    // NullReferenceException is caught and logged.
                    Delegate[] delegates = ClientEvent.GetInvocationList();
                    foreach (EventHandler<ClientEventArgs> thisDelegate in delegates)
                    {
                        ClientEvent -= thisDelegate;
                    }
                }
            }
            catch (NullReferenceException e)
            {
                Log.Info(Constant.tag, "No handler in ClientEvent " + e.Message);
            }
        }

        private bool CheckInitialized()
        {
            // Reads the flag under the same lock that ManageInstance and Deinit use to write it.
            lock (Sync)
            {
                return IsInitialized;
            }
        }
    }
}
