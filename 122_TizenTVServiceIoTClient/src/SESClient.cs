/*
 * Wraps the static SmartThings client for a host that speaks JSON strings. Request methods parse a
 * JSON argument, act on a device, scene or app-launch condition, and answer through out
 * parameters, while library events become JSON payloads pushed to one subscribed callback.
 * InitClient must run first: it hooks ConnectionChanged, creates the retry timer and starts
 * ConnectAsync. Connection events move agentConnectType between states, and a lost link arms a
 * one-shot ten-second timer that calls InitClient again. Shared static state is guarded by Sync,
 * public requests return false unless the agent is CONNECTED, and library events are handled on
 * fresh threads.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Quavilor.Tizen.SmartThings.Client;
using Tizen.TV.Service.IoT.Client.Json;
using System.Threading;


namespace Tizen.TV.Service.IoT.Client
{
    /// <summary>
    /// All members are static, so the state below is shared by every caller in the process; there
    /// is no instance to create.
    /// </summary>
    internal class SESClient
    {
        /// <summary>
        /// Guards isConnect, agentConnectType, ConnectionCbTimer, RemoteHandlers and eventHandler.
        /// Request methods hold it for their whole body, so they run one at a time.
        /// </summary>
        private static readonly object Sync = new object();

        /// <summary>
        /// Mirrors the cloud state. It is set true when the agent connects or when a sign-in change
        /// reports ClientState.Connected, and false on disconnect or any other sign-in state. It
        /// does not gate requests; agentConnectType does.
        /// </summary>
        private static bool isConnect = false;

        /// <summary>
        /// Reads under Sync, in step with the connection and sign-in handlers that write the flag.
        /// </summary>
        public static bool ClientIsConnect
        {
            get
            {
                lock (Sync)
                {
                    return isConnect;
                }
            }
        }

        /// <summary>
        /// Agent link state. InitClient sets CONNECTING before ConnectAsync, which blocks a second
        /// concurrent InitClient. Only the ConnectionChanged handler sets CONNECTED. DISCONNECT is
        /// set on loss, on connect failure or by DeinitClient.
        /// </summary>
        public enum ConnectionType
        {
            DISCONNECT = 0,
            CONNECTED = 1,
            CONNECTING = 2
        };

        /// <summary>
        /// Starts as DISCONNECT, so requests fail until the first ConnectionChanged reports
        /// Connected.
        /// </summary>
        private static SESClient.ConnectionType agentConnectType = ConnectionType.DISCONNECT;

        /// <summary>
        /// Gate used by the public request methods, each of which calls it while holding Sync. Only
        /// CONNECTED passes, so a request made while CONNECTING also returns false and logs the
        /// reconnect message.
        /// </summary>
        private static bool AgentClientEnable()
        {
            if (ConnectionType.CONNECTED != agentConnectType)
            {
                Log.Error(Constant.tag, "Agent >> Not Connected State, waiting reconnect!");
                return false;
            }
            return true;
        }

        /// <summary>
        /// One-shot retry timer, created by InitClient and disposed by DeinitClient. It is built
        /// without a due time, so it does nothing until HandleAgentDisconnection calls Change.
        /// While it is null, a disconnection schedules no retry.
        /// </summary>
        private static Timer ConnectionCbTimer = null;

        /// <summary>
        /// Runs the state change under Sync so it cannot interleave with InitClient's CONNECTING
        /// check or with a request in progress. Any status other than Connected, including
        /// Rejected, is treated as a disconnection.
        /// </summary>
        private static void SmartThingsClient_ConnectionChanged(object sender, ConnectionStatusEventArgs e)
        {
            Log.Debug(Constant.tag, ">>>>>>>>>>>>>>>> SmartThingsClient_ConnectionChanged  " + e.Status.ToString());
            lock (Sync)
            {
                if (e.Status != ConnectionStatus.Connected)
                {
                    HandleAgentDisconnection();
                    return;
                }

                HandleAgentConnected(e);
            }
        }

        /// <summary>
        /// Runs with Sync held. A due time of 10000 ms and a period of -1 make the timer fire once,
        /// ten seconds later, into DisconnectionHandler. Calling Change again before it fires
        /// restarts the ten seconds instead of queuing a second retry.
        /// </summary>
        private static void HandleAgentDisconnection()
        {
            try
            {
                Log.Error(Constant.tag, "SmartThings Client Agent Disconnected");

                agentConnectType = ConnectionType.DISCONNECT;
                isConnect = false;
                ConnectionCbTimer?.Change(10000, -1);
                Log.Info(Constant.tag, "10 sec delayed, will start Reinit");
            }
            catch (Exception ex)
            {
                Log.Error(Constant.tag, ex.StackTrace);
            }
        }

        /// <summary>
        /// Runs with Sync held. Each handler is removed before it is added, so repeated connects
        /// leave exactly one subscription instead of one per reconnect.
        /// </summary>
        private static void HandleAgentConnected(ConnectionStatusEventArgs e)
        {
            try
            {
                isConnect = true;
                agentConnectType = ConnectionType.CONNECTED;
                SmartThingsClient.SignInStatusChanged -= SmartThingsClient_SignInStatusChanged;
                SmartThingsClient.SignInStatusChanged += SmartThingsClient_SignInStatusChanged;
                SmartThingsClient.SmartThingsClientEvent -= SmartThingsClient_SmartThingsClientEvent;
                SmartThingsClient.SmartThingsClientEvent += SmartThingsClient_SmartThingsClientEvent;
                Log.Info(Constant.tag, "HandleAgentConnected  SmartThingsClientEvent Register >>");
                // The event goes out on a new thread. SendEventCallback needs Sync, so that thread
                // waits until the ConnectionChanged handler releases the lock. The host therefore
                // sees the notice only after the new state is in place, and host code does not run
                // on the library's event thread.
                new Thread(() => SendConnectionChangedEvent(e)).Start();
            }
            catch (Exception ex)
            { 
                Log.Error(Constant.tag, ex.StackTrace);
            }
        }

        /// <summary>
        /// Builds {"ClientEvent":{"Type":...,"Description":...}}. A Rejected status yields
        /// ConnectionFailEvent with an empty description. Any other status reports the client's
        /// current ClientState through GetCurrentState; for example, Connected gives
        /// "CloudConnected".
        /// </summary>
        private static void SendConnectionChangedEvent(ConnectionStatusEventArgs e)
        {
            Log.Info(Constant.tag, "SendConnectionChangedEvent");

            try
            {
                JObject event_detail = new JObject();
                JObject clientEvent = new JObject();
                if (e.Status == ConnectionStatus.Rejected)
                {
                    clientEvent.Add("Type", "ConnectionFailEvent");
                    clientEvent.Add("Description", "");
                    event_detail.Add("ClientEvent", clientEvent);
                }
                else
                {
                    clientEvent.Add("Type", "ConnectionStatusChanged");
                    string state = GetCurrentState(SmartThingsClient.ClientState);
                    clientEvent.Add("Description", state);
                    event_detail.Add("ClientEvent", clientEvent);
                }

                SendEventCallback("ConnectionChanged", event_detail.ToString());

            }
            catch (Exception ex)
            {
                Log.Error(Constant.tag, ex.StackTrace);
            }

        }

        /// <summary>
        /// Timer callback. It restarts the connection attempt through ConnectClient, which goes on
        /// to InitClient.
        /// </summary>
        private static void DisconnectionHandler(object state)
        {
            Log.Info(Constant.tag, "DisconnectionHandler Executed");

            ConnectClient();
        }

        /// <summary>
        /// Only logs and hands the event to a new thread, so the library's event thread returns at
        /// once and the JSON building and host callback happen elsewhere. Because each event gets
        /// its own thread, events may reach the host in a different order than the library raised
        /// them.
        /// </summary>
        private static void SmartThingsClient_SmartThingsClientEvent(object sender, SmartThingsClientEventArgs e)
        {
            Log.Debug(Constant.tag, "SmartThingsClient_SmartThingsClientEvent >>>>  "
                                    + e.EventType.ToString()
                                    + "  " + e.NotificationType.ToString()
                                    + "  " + e.Id);

            try
            {
                new Thread(() => HandleClientEvent(e)).Start();
            }
            catch(Exception ex)
            {
                Log.Error(Constant.tag, ex.StackTrace);
            }
        }

        /// <summary>
        /// Routing: DeviceState notifications for Group or Subgroup are dropped. An event with an
        /// Id concerns one item and goes to SendProfileUpdateEvent. An event with a null or empty
        /// Id concerns a whole list and goes to SendListChangedEvent.
        /// </summary>
        private static void HandleClientEvent(SmartThingsClientEventArgs e)
        {
            Log.Info(Constant.tag, "Called HandleClientEvent");

            if (e.NotificationType == Quavilor.Tizen.SmartThings.Client.NotificationType.DeviceState && (e.EventType == EventType.Group ||
                e.EventType == EventType.Subgroup))
            {
                Log.Debug(Constant.tag, "ingnore the default of others >>>> notitype : " + e.NotificationType.ToString()
                           + " eventtype : " + e.EventType.ToString());
                return;
            }

            if (!string.IsNullOrEmpty(e.Id))
            {
                SendProfileUpdateEvent(e);
                return;
            }
            else
            {
                SendListChangedEvent(e);
            }

        }


        /// <summary>
        /// Dispatches on EventType. For a Scene, SceneOrder and SceneAll notifications are
        /// announced as a mode-list change, and other scene notifications as a profile update of
        /// that one mode. Group and Subgroup send a place-list change, and other event types send
        /// nothing. The catch also covers failures inside the helpers, so an event whose data
        /// cannot be read is only logged.
        /// </summary>
        private static void SendProfileUpdateEvent(SmartThingsClientEventArgs e)
        {
            Log.Info(Constant.tag, "Called SendProfileUpdateEvent "
                        + e.EventType.ToString() + " " + e.NotificationType.ToString() + " " + e.Id);
            try
            {

                if (e.EventType == EventType.Device)
                {
                    SendDeviceProfileUpdateEvent(e);
                }

                else if (e.EventType == EventType.Scene)
                {
                    if(e.NotificationType == Quavilor.Tizen.SmartThings.Client.NotificationType.SceneOrder 
                        || e.NotificationType == Quavilor.Tizen.SmartThings.Client.NotificationType.SceneAll)
                    {
                        SendModeListChangedEvent(e);
                    }
                    else
                    {
                        SendSceneProfileUpdateEvent(e);
                    }

                }
                else if (e.EventType == EventType.Group ||
                            e.EventType == EventType.Subgroup)
                {
                    SendPlaceListChangedEvent(e);
                }

            }
            catch(Exception ex)
            {
                Log.Error(Constant.tag, ex.StackTrace);
            }

        }

        /// <summary>
        /// Maps the cloud state to the text used in DeviceStateEvent payloads; any state not listed
        /// falls back to UNKNOWN. ConvertDeviceToJdevice uses the numeric enum value instead.
        /// </summary>
        private static string GetDeviceStatus(CloudDeviceState state)
        {
            string strState = "UNKNOWN";
            switch (state)
            {
                case CloudDeviceState.Connected:
                    strState = "CONNECTED";
                    break;
                case CloudDeviceState.Disconnected:
                    strState = "DISCONNECTED";
                    break;
                case CloudDeviceState.Inactive:
                    strState = "INACTIVE";
                    break;
                default:
                    break;
            }

            return strState;
        }

        /// <summary>
        /// Sends two events for one device. The first is a DeviceStateEvent such as
        /// {"DeviceStateEvent":{"DeviceId":id,"State":"CONNECTED"}}. The second is a
        /// ProfileUpdateEvent whose detail holds Id, Properties (Name, Nickname, Color) and Type
        /// "Device". If the client no longer knows the device, neither is sent.
        /// </summary>
        private static void SendDeviceProfileUpdateEvent(SmartThingsClientEventArgs e)
        {
            JObject event_detail = new JObject();
            JObject eventDetail = new JObject();

            Log.Debug(Constant.tag, "id is : " + e.Id);

            eventDetail.Add("Id", e.Id);
            Quavilor.Tizen.SmartThings.Client.Device device = SmartThingsClient.GetDevice(e.Id);
            if(device == null)
            {
                Log.Error(Constant.tag, "device [" + e.Id + "] do not exist now!");
                return;
            }

            //增加DeviceStateEvent
            JObject statusEventDetail = new JObject();
            statusEventDetail.Add("DeviceId", e.Id);
            statusEventDetail.Add("State", GetDeviceStatus(device.CloudDeviceState));
            event_detail.Add("DeviceStateEvent", statusEventDetail);
            SendEventCallback("DeviceStateEvent", event_detail.ToString());

            JObject propertiesTridge = new JObject();
            propertiesTridge.Add("Name", device.Name);
            propertiesTridge.Add("Nickname", device.Nick);
            propertiesTridge.Add("Color", device.Color);
            eventDetail.Add("Properties", propertiesTridge);
            eventDetail.Add("Type", "Device");


            JObject profileUpdateEvent = new JObject();
            profileUpdateEvent.Add("ProfileUpdateEvent", eventDetail);
            SendEventCallback("ProfileUpdateEvent", profileUpdateEvent.ToString());

        }

        /// <summary>
        /// Turns one scene into a ProfileUpdateEvent with Type "Mode". The scene's Value is parsed
        /// as JSON: its "icon" key becomes Icon, and its "n" key fills both Name and Nickname. If
        /// the Value cannot be parsed or read, the exception reaches SendProfileUpdateEvent's catch
        /// and nothing is sent.
        /// </summary>
        private static void SendSceneProfileUpdateEvent(SmartThingsClientEventArgs e)
        {
            JObject event_detail = new JObject();
            JObject eventDetail = new JObject();

            Log.Debug(Constant.tag, "id is : " + e.Id);

            eventDetail.Add("Id", e.Id);
            Scene scene = SmartThingsClient.GetScene(e.Id);
            JObject properties = new JObject();
            JObject json = JObject.Parse(scene.Value);
            properties.Add("Icon", json["icon"].ToString());
            properties.Add("Name", json["n"].ToString());
            properties.Add("Nickname", json["n"].ToString());

            eventDetail.Add("Properties", properties);
            eventDetail.Add("Type", "Mode");


            JObject profileUpdateEvent = new JObject();
            profileUpdateEvent.Add("ProfileUpdateEvent", eventDetail);
            SendEventCallback("ProfileUpdateEvent", profileUpdateEvent.ToString());

        }

        /// <summary>
        /// Handles list-level events, which carry no Id. Group or Subgroup announce
        /// PlaceListChanged, Scene announces ModeListChanged and Device announces
        /// DeviceListChanged; other types send nothing. Exceptions from the helpers are logged
        /// here.
        /// </summary>
        private static void SendListChangedEvent(SmartThingsClientEventArgs e)
        {
            Log.Info(Constant.tag, "Called SendDeviceListChangedEvent");

            try
            {
                if (e.EventType == EventType.Group ||
                    e.EventType == EventType.Subgroup)
                {
                    SendPlaceListChangedEvent(e);
                }
                else if (e.EventType == EventType.Scene)
                {
                    SendModeListChangedEvent(e);
                }
                else if (e.EventType == EventType.Device)
                {
                    SendDeviceListChangedEvent(e);
                }

            }
            catch (Exception ex)
            {
                Log.Error(Constant.tag, ex.StackTrace);
            }


        }

        /// <summary>
        /// Sends {"ClientEvent":{"Type":"PlaceListChanged","Description":&lt;NotificationType
        /// name&gt;}}; it carries no place data, only the notification type name.
        /// </summary>
        private static void SendPlaceListChangedEvent(SmartThingsClientEventArgs e)
        {
            JObject event_detail = new JObject();
            JObject clientEvent = new JObject();
            clientEvent.Add("Type", "PlaceListChanged");
            clientEvent.Add("Description", e.NotificationType.ToString());
            event_detail.Add("ClientEvent", clientEvent);

            SendEventCallback("SmartThingsClientEvent", event_detail.ToString());

        }

        /// <summary>
        /// Same shape as the place-list event with Type ModeListChanged. The description is the
        /// NotificationType name, e.g. SceneOrder or SceneAll when reached from
        /// SendProfileUpdateEvent.
        /// </summary>
        private static void SendModeListChangedEvent(SmartThingsClientEventArgs e)
        {
            JObject event_detail = new JObject();
            JObject clientEvent = new JObject();
            clientEvent.Add("Type", "ModeListChanged");
            clientEvent.Add("Description", e.NotificationType.ToString());
            event_detail.Add("ClientEvent", clientEvent);

            SendEventCallback("SmartThingsClientEvent", event_detail.ToString());
        }

        /// <summary>
        /// For a DeviceState notification, first pushes one DeviceStateEvent per device whose cloud
        /// state is not Disconnected, then always sends the DeviceListChanged client event. With
        /// three devices, one of them disconnected, the host receives two DeviceStateEvent calls
        /// followed by one SmartThingsClientEvent.
        /// </summary>
        private static void SendDeviceListChangedEvent(SmartThingsClientEventArgs e)
        {
            JObject event_detail = new JObject();
            JObject clientEvent = new JObject();

            if(e.NotificationType == Quavilor.Tizen.SmartThings.Client.NotificationType.DeviceState)
            {            
                Log.Debug(Constant.tag, "device state update ENTER >>>>>>>>>>>>> ");

                IEnumerable<Quavilor.Tizen.SmartThings.Client.Device> devices = SmartThingsClient.GetDevices();
                foreach (Quavilor.Tizen.SmartThings.Client.Device device in devices)
                {
                    if (device.CloudDeviceState == CloudDeviceState.Disconnected) continue;

                    JObject statusEventDetail = new JObject();
                    statusEventDetail.Add("DeviceId", device.Id);
                    statusEventDetail.Add("State", GetDeviceStatus(device.CloudDeviceState));
                    event_detail.Add("DeviceStateEvent", statusEventDetail);
                    SendEventCallback("DeviceStateEvent", event_detail.ToString());
                    Log.Debug(Constant.tag, "send device state event >>>>> ");
                    // Clears the shared object after each send, so the next device's entry goes
                    // into an empty object. Each callback thus carries one device, and the closing
                    // ClientEvent payload holds no leftover state entry.
                    event_detail.RemoveAll();
                }

                Log.Debug(Constant.tag, "device state update END >>>>>>>>>>>>> ");
            }
            

            clientEvent.Add("Type", "DeviceListChanged");
            clientEvent.Add("Description", e.NotificationType.ToString());
            event_detail.Add("ClientEvent", clientEvent);

            SendEventCallback("SmartThingsClientEvent", event_detail.ToString());

        }

        /// <summary>
        /// InitClient is async void, so this returns once the connect attempt reaches its first
        /// await. Connect failures are handled inside InitClient, not here; only
        /// ThreadInterruptedException is caught.
        /// </summary>
        private static void ConnectClient()
        {
            try
            {
                InitClient();

            }
            catch (ThreadInterruptedException ex)
            {
                Log.Error(Constant.tag, "ThreadInterruptedException!  " + ex.Message);
            }

            Log.Debug(Constant.tag, "*************** SmartThingsClient ConnectAsync");
        }

        /// <summary>
        /// Hands off to a new thread like the other library events, so sign-in processing and the
        /// host callback run off the library's event thread.
        /// </summary>
        private static void SmartThingsClient_SignInStatusChanged(object sender, SignInStatusEventArgs e)
        {
            Log.Debug(Constant.tag, "SmartThingsClient_SignInStatusChanged >>>>  " + e.IsSignedIn.ToString());

            try
            {
                new Thread(() => HandleSignInStatusChanged(e)).Start();
            }
            catch (Exception ex)
            {
                Log.Error(Constant.tag, ex.StackTrace);
            }
        }

        /// <summary>
        /// Reports sign-in changes as a ConnectionStatusChanged client event. Reading ClientState
        /// can throw; that case is treated as NetworkDisabled, so the host still gets an event and
        /// isConnect becomes false. Only isConnect is updated; agentConnectType, which gates
        /// requests, is left as it is.
        /// </summary>
        private static void HandleSignInStatusChanged(SignInStatusEventArgs e)
        {
            JObject event_detail = new JObject();
            JObject clientEvent = new JObject();
            clientEvent.Add("Type", "ConnectionStatusChanged");

            ClientState currentState;
            try
            {
                Log.Debug(Constant.tag, "HandleSignInStatusChanged ============= START  connectstate : " + SmartThingsClient.ClientState.ToString());
                currentState = SmartThingsClient.ClientState;
            }
            catch (Exception ex)
            {
                Log.Debug(Constant.tag, string.Format("HandleSignInStatusChanged Error  : {0}", ex));
                currentState = ClientState.NetworkDisabled;
            }
            

            // Only Connected sets isConnect; the SSO sign-in and sign-out states both count as not
            // connected.
            lock (Sync)
            {
                if (currentState == ClientState.Connected)
                {
                    isConnect = true;

                }
                else
                {
                    isConnect = false;
                }
            }

            clientEvent.Add("Description", GetCurrentState(currentState));
            event_detail.Add("ClientEvent", clientEvent);

            SendEventCallback("HandleSignInStatusChanged", event_detail.ToString());

            Log.Debug(Constant.tag, "HandleSignInStatusChanged ============= END");
        }

        /// <summary>
        /// Turns a ClientState into the description text sent to the host. States not listed keep
        /// the initial NetworkDisabled value, so an unlisted state reads as no network.
        /// </summary>
        private static string GetCurrentState(ClientState currentState)
        {
            string state = "NetworkDisabled";

            switch (currentState)
            {
                case ClientState.Connected:
                    state = "CloudConnected";
                    break;
                case ClientState.NetworkDisabled:
                    state = "NetworkDisabled";
                    break;
                case ClientState.QuavilorAccountSignIn:
                    state = "SSOSignIn";
                    break;
                case ClientState.QuavilorAccountSignOut:
                    state = "SSOSignOut";
                    break;
            }

            return state;
        }

        /// <summary>
        /// Can be called repeatedly. Handler and timer setup are idempotent, and a call made while
        /// CONNECTED or CONNECTING returns without connecting again. Being async void, it returns
        /// to its caller at the await, and its own catch handles ConnectAsync failures.
        /// </summary>
        public static async void InitClient()
        {
            Log.Debug(Constant.tag, "*************** SmartThingsClient InitClient");

            lock (Sync)
            {
                Log.Info(Constant.tag, "Create SESClient");
                // Removing before adding keeps a single ConnectionChanged subscription however
                // often InitClient runs, including each timer-driven retry.
                Quavilor.Tizen.SmartThings.Client.SmartThingsClient.ConnectionChanged -= SmartThingsClient_ConnectionChanged;
                Quavilor.Tizen.SmartThings.Client.SmartThingsClient.ConnectionChanged += SmartThingsClient_ConnectionChanged;
               
                // The timer is created once and reused across retries; DeinitClient sets it back
                // to null.
                if (ConnectionCbTimer == null)
                    ConnectionCbTimer = new Timer(DisconnectionHandler);
            }


            try
            {
                Log.Debug(Constant.tag, "*************** SmartThingsClient Start Connect >>>");

                // The check and the set happen in one locked step, so two concurrent calls cannot
                // both pass and start two ConnectAsync attempts. The await sits outside the lock
                // because C# does not allow an await inside a lock body.
                lock (Sync)
                {
                    if (agentConnectType == ConnectionType.CONNECTED
                        || agentConnectType == ConnectionType.CONNECTING)
                    {
                        Log.Error(Constant.tag, "SESClient is already connected or connecting!");
                        return;
                    }

                    agentConnectType = ConnectionType.CONNECTING;
                }

                await SmartThingsClient.ConnectAsync();
            }
            catch (Exception ex)
            {
                // On failure, the state decides recovery. If ConnectionChanged already marked the
                // agent CONNECTED during the await, the client is disconnected and the state
                // reset. If the state is still CONNECTING, HandleAgentDisconnection resets it and
                // arms the ten-second retry, so a connect that keeps throwing is retried every ten
                // seconds until DeinitClient drops the timer.
                lock (Sync)
                {
                    Log.Error(Constant.tag, ex.StackTrace);
                    Log.Error(Constant.tag, "*************** SmartThingsClient Connect FAILED!");

                    if (agentConnectType == ConnectionType.CONNECTED)
                    {
                        try
                        {
                            SmartThingsClient.Disconnect();
                            agentConnectType = ConnectionType.DISCONNECT;
                        }
                        catch (Exception e)
                        {
                            Log.Error(Constant.tag, e.StackTrace);
                            Log.Error(Constant.tag, "*************** SmartThingsClient Disconnect FAILED!");
                        }
                    }
                    else if (agentConnectType == ConnectionType.CONNECTING)
                    {
                        HandleAgentDisconnection();
                    }

                }
            }
        }

        /// <summary>
        /// Detaches the event handlers and disconnects only when the agent is CONNECTED; in any
        /// other state it only drops the timer. The ConnectionChanged subscription stays in place,
        /// and with the timer null a later disconnection no longer schedules a retry.
        /// </summary>
        public static void DeinitClient()
        {
            Log.Info(Constant.tag, "DeinitClient()");

            lock (Sync)
            {
                try
                {
                    if (agentConnectType == ConnectionType.CONNECTED)
                    {
                        SmartThingsClient.SignInStatusChanged -= SmartThingsClient_SignInStatusChanged;
                        SmartThingsClient.SmartThingsClientEvent -= SmartThingsClient_SmartThingsClientEvent;
                        SmartThingsClient.Disconnect();
                        agentConnectType = ConnectionType.DISCONNECT;
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(Constant.tag, ex.StackTrace);
                    Log.Error(Constant.tag, "*************** SmartThingsClient Disconnect FAILED!");
                }

                // Disposed while still holding Sync, so a disconnection handler cannot rearm the
                // timer between the dispose and the null assignment.
                ConnectionCbTimer?.Dispose();
                ConnectionCbTimer = null;
            }
        }

        /// <summary>
        /// Builds a full snapshot as JSON. Places come from GetGroups; each place gets a
        /// DefaultGroup of its own devices followed by one group per subgroup, and modes are
        /// attached to their place. Returns false, leaving client_info empty, when the agent is not
        /// CONNECTED, when the client lists no devices, or when building throws. A failed places,
        /// scenes or subgroups query only yields an empty list.
        /// </summary>
        public static bool GetClientInfo(out string client_info)
        {
            client_info = "";

            lock (Sync)
            {
                if (!AgentClientEnable()) return false;

                try
                {
                    JClient client = new JClient();
                    client.IsCachedData = false;

                    var places = GetPlacesFromClient();
                    var devices = GetDevicesFromClient();

                    // No devices means no snapshot: the host gets false rather than a tree of
                    // empty groups. A failed device query also ends up here, since it returns an
                    // empty list.
                    if(devices.Count() == 0)
                    {
                        Log.Error(Constant.tag, "Device count is 0!  Ignore this event!");
                        return false;
                    }

                    // Indexes devices by Id for BuildDevice. When an Id appears twice, the first
                    // device seen is kept and later ones are skipped.
                    Dictionary<string, Quavilor.Tizen.SmartThings.Client.Device> deviceMap = new Dictionary<string, Quavilor.Tizen.SmartThings.Client.Device>(devices.Count());
                    Log.Debug(Constant.tag, "total device count : " + devices.Count().ToString());
                    foreach (Quavilor.Tizen.SmartThings.Client.Device device in devices)
                    {
                        if (!deviceMap.ContainsKey(device.Id))
                            deviceMap.Add(device.Id, device);
                    }

                    IEnumerable<Scene> modes = null;
                    modes = GetScenesFromClient();

                    var jPlaces = new List<JPlace>(places.Count());

                    // Places are numbered from 0 in the order GetGroups returns them.
                    int placeIndex = 0;
                    foreach (var place in places)
                    {
                        Log.Debug(Constant.tag, "Place  name : " + place.Name);
                        JPlace jPlace = ConvertGroupToJplace(place, placeIndex++);

                        jPlace.Groups = new List<JGroup>();
                        int groupIndex = 0;
                        // Devices listed on the place itself go into a synthetic first group whose
                        // Id is the place Id plus "_0"; for example, place "P7" gives "P7_0". The
                        // group is added only when the list is non-empty, so subgroups are
                        // numbered from 1 when it exists and from 0 when it does not.
                        if (place.DeviceList != null && place.DeviceList.Count > 0)
                        {
                            JGroup defaultJGroup = new JGroup();
                            defaultJGroup.Index = groupIndex++;
                            defaultJGroup.Id = place.Id + "_0";
                            defaultJGroup.Name = "DefaultGroup";
                            defaultJGroup.Devices = new List<JDevice>();

                            int deviceIndex = 0;
                            Log.Debug(Constant.tag, string.Format("place {0} unassigned device count : {1}", place.Name, place.DeviceList.Count));
                            foreach (var deviceId in place.DeviceList)
                            {
                                // deviceIndex is incremented even when BuildDevice returns null,
                                // so skipped devices leave gaps. For example, ids A, B and C with
                                // B unknown give indexes 0 and 2.
                                var jDevice = BuildDevice(deviceMap, deviceId, deviceIndex++);
                                if (jDevice != null)
                                {
                                    defaultJGroup.Devices.Add(jDevice);
                                }
                            }

                            jPlace.Groups.Add(defaultJGroup);
                        }

                        IEnumerable<Subgroup> subGroups = GetSubgroupFromClient(place.Id);
                        if (subGroups != null)
                        {
                            foreach (Subgroup group in subGroups)
                            {
                                // A subgroup with a null device list is skipped and takes no
                                // index; an empty list still produces a group with no devices.
                                if (group.DeviceList == null) continue;

                                JGroup jGroup = ConvertSubgroupToJgroup(group, groupIndex++);

                                jGroup.Devices = new List<JDevice>();

                                int deviceIndex = 0;
                                foreach (string deviceId in group.DeviceList)
                                {
                                    var jDevice = BuildDevice(deviceMap, deviceId, deviceIndex++);
                                    if (jDevice != null)
                                    {
                                        jGroup.Devices.Add(jDevice);
                                    }
                                }

                                jPlace.Groups.Add(jGroup);
                            }
                        }

                        jPlaces.Add(jPlace);
                    }

                    // Each mode goes to the place whose Id equals the mode's gid. The Modes list
                    // is created on first use, so it stays null for a place with no modes. A mode
                    // whose gid matches no place, or that BuildMode rejects, is left out.
                    if (modes != null)
                    {
                        foreach (Scene mode in modes)
                        {
                            string placeId = "";
                            var jMode = BuildMode(mode, out placeId);
                            if (jMode == null) continue;

                            foreach (var jPlace in jPlaces)
                            {
                                if (jPlace.Id.Equals(placeId))
                                {
                                    if (jPlace.Modes == null)
                                    {
                                        jPlace.Modes = new List<JMode>();
                                    }

                                    jPlace.Modes.Add(jMode);
                                    break;
                                }
                            }
                        }
                    }

                    client.Places = jPlaces;

                    // Serializes the JClient tree; the property names of the nested private
                    // classes become the JSON keys.
                    client_info = JObject.FromObject(client).ToString();

                    return true;
                }
                catch(Exception ex)
                {
                    Log.Error(Constant.tag, ex.StackTrace);
                    return false;
                }
            }
        }

        /// <summary>
        /// The four Get*FromClient helpers turn a throwing library query into an empty list plus a
        /// log line, so GetClientInfo keeps building with whatever else is available.
        /// </summary>
        private static IEnumerable<Quavilor.Tizen.SmartThings.Client.Group> GetPlacesFromClient()
        {
            IEnumerable<Quavilor.Tizen.SmartThings.Client.Group> places;
            try
            {
                places = SmartThingsClient.GetGroups();
            }
            catch(Exception e)
            {
                places = new List<Quavilor.Tizen.SmartThings.Client.Group>();
                Log.Error(Constant.tag, "From client do not get any groups(places)!");
            }

            return places;
        }

        private static IEnumerable<Quavilor.Tizen.SmartThings.Client.Device> GetDevicesFromClient()
        {
            IEnumerable<Quavilor.Tizen.SmartThings.Client.Device> devices;
            try
            {
                devices = SmartThingsClient.GetDevices();
            }
            catch (Exception e)
            {
                devices = new List<Quavilor.Tizen.SmartThings.Client.Device>();
                Log.Error(Constant.tag, "From client do not get any devices!");
            }

            return devices;
        }

        private static IEnumerable<Scene> GetScenesFromClient()
        {
            IEnumerable<Scene> scenes;
            try
            {
                scenes = SmartThingsClient.GetScenes();
            }
            catch (Exception e)
            {
                scenes = new List<Scene>();
                Log.Error(Constant.tag, "From client do not get any scenes!");
            }

            return scenes;
        }

        /// <summary>
        /// Queried once per place; a failure for one place yields no subgroups for that place only.
        /// </summary>
        private static IEnumerable<Subgroup> GetSubgroupFromClient(string placeId)
        {
            IEnumerable<Subgroup> subgroups;
            try
            {
                subgroups = SmartThingsClient.GetSubgroups(placeId);
            }
            catch (Exception e)
            {
                subgroups = new List<Subgroup>();
                Log.Error(Constant.tag, "From client do not get any subgroups!");
            }

            return subgroups;
        }

        /// <summary>
        /// Looks the device up in the snapshot map first. A missing key throws, is logged, and
        /// falls back to a live GetDevice call, so a device listed by a place but absent from
        /// GetDevices can still appear. Returns null when neither source knows the id, and the
        /// caller then skips that device.
        /// </summary>
        private static JDevice BuildDevice(Dictionary<string, Quavilor.Tizen.SmartThings.Client.Device> deviceMap, string deviceId, int deviceIndex)
        {
            Quavilor.Tizen.SmartThings.Client.Device device = null;
            try
            {
                device = deviceMap[deviceId];
            }
            catch (Exception e)
            {
                Log.Error(Constant.tag, e.Message);
            }

            if (device == null)
            {
                try
                {
                    device = SmartThingsClient.GetDevice(deviceId);
                }
                catch (Exception e)
                {
                    Log.Error(Constant.tag, e.Message);
                }

                if (device == null)
                {
                    Log.Debug(Constant.tag, "device id : " + deviceId + " is null");
                    return null;
                }
            }

            Log.Debug(Constant.tag, device.Nick + " state : " + device.CloudDeviceState.ToString());
            JDevice jDevice = ConvertDeviceToJdevice(device, deviceIndex);

            // Each resource with a URI becomes a JResource; those without one are dropped.
            // Notification defaults to NONE and is tagged from the URI below.
            jDevice.Resources = new List<JResource>();
            foreach (Quavilor.Tizen.SmartThings.Client.Resource resource in device.Resources)
            {
                if (resource.Uri == null)
                {
                    Log.Error(Constant.tag, "Resource URL is not avaliable!");
                    continue;
                }

                JResource jResource = new JResource();
                jResource.URI = resource.Uri;
                jResource.Properties = new List<JProperties>();
                jResource.Notification = "NONE";

                // The /oic/p resource gets two extra properties, vid and mnmn, taken from the
                // device's VendorId and ManufactureName. Other URIs are checked with Contains in
                // this order, and the first match wins. GetUriByType maps the same tags back to
                // the same path fragments, so both lists must change together.
                if (resource.Uri.Equals("/oic/p"))
                {
                    JProperties tmpProp = new JProperties();
                    tmpProp.Name = "vid";
                    tmpProp.Value = device.VendorId;
                    tmpProp.Type = 2;
                    jResource.Properties.Add(tmpProp);

                    JProperties tmpProp_two = new JProperties();
                    tmpProp_two.Name = "mnmn";
                    tmpProp_two.Value = device.ManufactureName;
                    tmpProp_two.Type = 2;
                    jResource.Properties.Add(tmpProp_two);
                }
                else if (resource.Uri.Contains("/capability/motionSensor"))
                {
                    jResource.Notification = "MOTION";
                }
                else if (resource.Uri.Contains("/capability/soundSensor"))
                {
                    jResource.Notification = "SOUND";
                }
                else if (resource.Uri.Contains("/capability/button"))
                {
                    jResource.Notification = "BELL";
                }
                else if (resource.Uri.Contains("/capability/objectDetection"))
                {
                    jResource.Notification = "HUMAN";
                }

                jDevice.Resources.Add(jResource);
            }

            return jDevice;
        }

        //根据smartThings server端规范，构建mode的描述信息
        private static JMode BuildMode(Scene mode, out string placeId)
        {
            // Parses a scene's Value into a JMode and reports the mode's place through placeId,
            // which stays empty whenever null is returned. The icon and actions keys must both be
            // present and non-null, and type must be Mode. A scene of any other type yields null.
            placeId = "";
            try
            {
                JObject jRes = JObject.Parse(mode.Value);
                if ((!jRes.TryGetValue("icon", out JToken icon))
                    || (!jRes.TryGetValue("actions", out JToken actions)))
                {
                    Log.Error(Constant.tag, "*** BuildMode Failed, Error Data from SmartThings Server Side!");
                    return null;
                }

                if (JToken.IsNull(icon) || JToken.IsNull(actions))
                {
                    Log.Error(Constant.tag, "*** BuildMode Failed, Mandatory parameters can not be empty!");
                    return null;
                }
                
                if(jRes["type"].ToString().Equals("Mode"))
                {
                    JMode temp = new JMode();
                    temp.Id = mode.Id;
                    temp.Icon = icon.ToString();
                    // idx is read as text and then converted, so both 3 and "3" give Index 3; a
                    // non-numeric value throws, and the mode is dropped.
                    temp.Index = System.Convert.ToInt32(jRes["idx"].ToString());
                    temp.Name = jRes["n"].ToString();
                    temp.Nickname = temp.Name;
                    temp.Score = 0;
                    temp.Relate_Devices = new List<JDevice>();

                    // Only actions that carry a did become related devices, and those JDevice
                    // entries hold just the Id. Each action item must be a JSON object; otherwise
                    // the cast in the loop throws and the mode is dropped.
                    JArray jArray = JArray.Parse(actions.ToString());
                    foreach (JObject item in jArray)
                    {
                        if(!JToken.IsNull(item["did"]))
                        {
                            JDevice jDevice = new JDevice();
                            jDevice.Id = item["did"].ToString();
                            temp.Relate_Devices.Add(jDevice);
                        }

                    }

                    placeId = jRes["gid"].ToString();

                    return temp;
                }
                else
                {
                    return null;
                }


            }
            catch(Exception e)
            {
                Log.Error(Constant.tag, e.ToString());
                return null;
            }
        }


        /// <summary>
        /// Scene result handler attached by SetValue's ExecuteMode branch. It logs and moves the
        /// work to a new thread, like the other library events.
        /// </summary>
        private static void Mode_SceneResultChanged(object sender, SceneResultEventArgs e)
        {
            try
            {
                Log.Debug(Constant.tag, "Mode_SceneResultChanged ===================== START");
                Log.Debug(Constant.tag, "e.ResourceRepresentation : " + e.ResourceRepresentation.Replace("\n", " "));
                if (sender != null)
                {
                    Log.Debug(Constant.tag, "sender : " + sender?.ToString());
                }
                else
                {
                    Log.Debug(Constant.tag, "sender is null");
                }

                new Thread(() => HandleModeResultChanged(e)).Start();
            }
            catch (Exception ex)
            {
                Log.Error(Constant.tag, ex.StackTrace);
            }
        }

        /// <summary>
        /// Reports a scene run as ModeExecutionResult, with Result true only when the result text
        /// is exactly Success. The details array is sent whole as FailedDevices. Entries with a
        /// nonzero resultcode gain an Id field holding the did of the scene action with the same
        /// id. For example, detail {"id":"a2","resultcode":"5"} and action {"id":"a2","did":"D9"}
        /// give that entry "Id":"D9".
        /// </summary>
        private static void HandleModeResultChanged(SceneResultEventArgs e)
        {
            try
            {
                Log.Debug(Constant.tag, "HandleModeResultChanged ===================== START");
                Scene scene = SmartThingsClient.GetScene(e.SceneId);

                JObject json = JObject.Parse(e.ResourceRepresentation);
                JObject events = new JObject();
                JObject eventdetail = new JObject();
                eventdetail.Add("ModeId", e.SceneId);

                if ("Success".Equals(json["result"].ToString()))
                {
                    eventdetail.Add("Result", true);
                }
                else
                {
                    eventdetail.Add("Result", false);
                }

                JArray resultObject = json["details"] as JArray;
                JArray actionObject = JObject.Parse(scene.Value)["actions"] as JArray;
                // If either array is missing, nothing is sent, so the host gets no result for that
                // run.
                if (JToken.IsNull(resultObject) || JToken.IsNull(actionObject))
                {
                    Log.Error(Constant.tag, "Result obj is not found or actionObject is null!");
                    return;
                }

                foreach (JObject item in resultObject)
                {
                    if (item["resultcode"].ToString().Equals("0"))
                    {
                        continue;
                    }

                    foreach (JObject obj in actionObject)
                    {
                        if (obj["id"].ToString().Equals(item["id"].ToString()))
                        {
                            item.Add("Id", obj["did"]);
                            break;
                        }
                    }

                }

                eventdetail.Add("FailedDevices", resultObject);
                events.Add("ModeExecutionResult", eventdetail);

                SendEventCallback("ModeExecutionResult", events.ToString());


            }
            catch (Exception ex)
            {
                Log.Error(Constant.tag, ex.StackTrace);
            }
        }

        /// <summary>
        /// The return value says whether the agent could be asked; is_connected says whether the
        /// cloud client is Connected. A false return with is_connected false means the agent is not
        /// CONNECTED or reading the state threw.
        /// </summary>
        public static bool GetConnectionStatus(out bool is_connected)
        {
            Log.Debug(Constant.tag, "SESClient GetConnectionStatus =================");
            is_connected = false;
            try
            {
                lock (Sync)
                {
                    if (!AgentClientEnable()) return false;


                    is_connected = (SmartThingsClient.ClientState == ClientState.Connected) ? true : false;
                }

                Log.Debug(Constant.tag, "GetConnectionStatus ========== ClientState" + SmartThingsClient.ClientState.ToString());
            }
            catch (Exception ex)
            {
                Log.Error(Constant.tag, ex.StackTrace);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Expects {"GetPropertyValue":{"DeviceId":...,"Resource":...}}, where Resource is parsed
        /// as JSON into a Resource and only its Uri is used. value receives the Representation held
        /// for the device resource with that URI. With no match, value stays empty and the method
        /// still returns true. RequestValue queries the device instead and reports back through an
        /// event.
        /// </summary>
        public static bool GetValue(string properties, out string value)
        {
            Log.Debug(Constant.tag, "SESClient GetValue =================");

            lock (Sync)
            {
                value = "";

                if (!AgentClientEnable()) return false;

                try
                {
                    JObject jProperties = JObject.Parse(properties);
                    JObject getPropertyValue = JObject.Parse(jProperties.GetValue("GetPropertyValue").ToString());
                    string deviceId = getPropertyValue.GetValue("DeviceId").ToString();
                    string uri = getPropertyValue.GetValue("Resource").ToString();

                    Quavilor.Tizen.SmartThings.Client.Resource resource = JObject.Parse(uri).ToObject<Quavilor.Tizen.SmartThings.Client.Resource>();

                    Quavilor.Tizen.SmartThings.Client.Device device = SmartThingsClient.GetDevice(deviceId);
                    if (device == null)
                    {
                        Log.Error(Constant.tag, "device [" + deviceId + "] do not exist now!");
                        return false;
                    }

                    // The loop does not stop at a match, so if two resources share the URI, the
                    // last one wins.
                    foreach (Quavilor.Tizen.SmartThings.Client.Resource item in device.Resources)
                    {
                        if (item.Uri != null && item.Uri.Equals(resource.Uri))
                        {
                            value = item.Representation;
                        }
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    Log.Error(Constant.tag, ex.StackTrace);
                    return false;
                }
            }
        }

        /// <summary>
        /// Asks a device for the current value of one resource, using the URI from Resource.URI in
        /// the request JSON. Returns true once the request is issued. The value arrives later
        /// through RemoteRepresentationChanged and reaches the host as a PropertyUpdateEvent built
        /// by HandleRemoteRepresentationChanged.
        /// </summary>
        public static bool RequestValue(string properties)
        {
            lock (Sync)
            {
                if (!AgentClientEnable()) return false;

                try
                {
                    Log.Debug(Constant.tag, "SESClient RequestValue ================== START");
                    Log.Debug(Constant.tag, "properties : " + properties.Replace("\n", " "));
                    JObject jProperties = JObject.Parse(properties);

                    JObject requestPropertyValue = JObject.Parse(jProperties.GetValue("RequestPropertyValue").ToString());

                    string deviceId = requestPropertyValue.GetValue("DeviceId").ToString();
                    string uri = JObject.Parse(requestPropertyValue.GetValue("Resource").ToString()).GetValue("URI").ToString();

                    Quavilor.Tizen.SmartThings.Client.Device device = SmartThingsClient.GetDevice(deviceId);

                    if (device != null)
                    {
                        // One handler per device Id is kept in RemoteHandlers so the same delegate
                        // can be removed and re-added. A fresh lambda on each call would not match
                        // the earlier one on removal, so repeated requests would stack handlers
                        // and send duplicate events.
                        if (RemoteHandlers.ContainsKey(device.Id))
                        {
                            Log.Debug(Constant.tag, "RemoteHandlers.ContainsKey(device.Id) true");
                            device.RemoteRepresentationChanged -= RemoteHandlers[device.Id];
                            device.RemoteRepresentationChanged += RemoteHandlers[device.Id];
                        }
                        else
                        {
                            Log.Debug(Constant.tag, "RemoteHandlers.ContainsKey(device.Id) false");
                            // The lambda captures the deviceId of the request that created it;
                            // later requests for the same device reuse it.
                            EventHandler<RemoteRepresentationEventArgs> handler = (object sender, RemoteRepresentationEventArgs e) =>
                            {
                                HandleRemoteRepresentationChanged(deviceId, sender, e);
                            };
                            RemoteHandlers.Add(device.Id, handler);
                            device.RemoteRepresentationChanged -= RemoteHandlers[device.Id];
                            device.RemoteRepresentationChanged += RemoteHandlers[device.Id];
                        }
                        device.GetRemoteRepresentation(uri, null, null);

                        Log.Debug(Constant.tag, "SESClient RequestValue ================== END");
                        return true;
                    }
                    else
                    {
                        Log.Error(Constant.tag, "device is NULL !!!");
                        return false;
                    }

                }
                catch (Exception ex)
                {
                    Log.Error(Constant.tag, ex.StackTrace);
                    return false;
                }

            }
        }

        /// <summary>
        /// Maps a device Id to the handler RequestValue attached to that device; it is touched only
        /// by RequestValue, under Sync.
        /// </summary>
        static Dictionary<string, EventHandler<RemoteRepresentationEventArgs>> RemoteHandlers = new Dictionary<string, EventHandler<RemoteRepresentationEventArgs>>();

        /// <summary>
        /// Converts a remote read into a PropertyUpdateEvent. ResourceDataType lists the property
        /// names; for each one, ResourceRepresentation must hold an array of objects, and each
        /// object is flattened to a list of Name/Value pairs with values as text. For example,
        /// {"items":[{"a":1}]} gives Value [[{"Name":"a","Value":"1"}]]. If any listed property is
        /// missing or is not an array, the whole event is dropped.
        /// </summary>
        private static void HandleRemoteRepresentationChanged(string deviceId, object sender, RemoteRepresentationEventArgs e)
        {

            Log.Debug(Constant.tag, "Device_RemoteRepresentationChanged---------------START-----------------");

            Log.Debug(Constant.tag, JObject.FromObject(e).ToString().Replace("\n", " "));

            try
            {

                JArray resource_info = new JArray();

                JObject types = JObject.Parse(e.ResourceDataType);

                JObject rep = JObject.Parse(e.ResourceRepresentation);

                foreach (JProperty jProperty in types.Properties())
                {
                    JObject tppProp = new JObject();
                    tppProp.Add("Name", jProperty.Name);

                    JArray value_pay = rep[jProperty.Name] as JArray;
                    if (JToken.IsNull(value_pay))
                    {
                        Log.Error(Constant.tag, jProperty.Name + " do not found!");
                        return;
                    }

                    JArray value = new JArray();
                    foreach (JObject obj in value_pay)
                    {
                        JArray newObj = new JArray();
                        foreach (JProperty metaTmp in obj.Properties())
                        {
                            JObject oneObj = new JObject();
                            string metaTmpKey = metaTmp.Name;

                            string metaTmpValue = metaTmp.Value.ToString();

                            oneObj.Add("Name", metaTmpKey);
                            oneObj.Add("Value", metaTmpValue);
                            newObj.Add(oneObj);
                        }
                        value.Add(newObj);
                    }

                    tppProp.Add("Value", value);

                    tppProp.Add("Type", jProperty.Value);
                    tppProp.Add("Attributes", null);

                    resource_info.Add(tppProp);
                }

                Log.Debug(Constant.tag, "remote before resourceInfo object");
                JObject resourceInfo = new JObject();
                resourceInfo.Add("URI", e.ResourceUri);
                resourceInfo.Add("Notification", "");
                resourceInfo.Add("Properties", resource_info);
                Log.Debug(Constant.tag, "remote before propertyUpdate object");

                JObject propertyUpdate = new JObject();
                propertyUpdate.Add("DeviceId", deviceId);
                propertyUpdate.Add("Resource", resourceInfo);

                Log.Debug(Constant.tag, "remote before eventdetail object");

                JObject events = new JObject();
                events.Add("PropertyUpdateEvent", propertyUpdate);
                SendEventCallback("Device_RemoteRepresentationChanged", events.ToString());

                Log.Debug(Constant.tag, "Device_RemoteRepresentationChanged---------------END-----------------");

            }
            catch (Exception ex)
            {
                Log.Error(Constant.tag, ex.StackTrace);
            }
        }

        /// <summary>
        /// Handles two request shapes. With an ExecuteMode key, it runs the scene named by ModeId
        /// and returns true at once; the outcome arrives later through Mode_SceneResultChanged.
        /// Otherwise it expects SetPropertyValue with a DeviceId and a Resource holding a URI and a
        /// Properties array, and writes only the first property.
        /// </summary>
        public static bool SetValue(string properties)
        {
            lock (Sync)
            {
                try
                {
                    if (!AgentClientEnable()) return false;

                    JObject jProperties = JObject.Parse(properties);

                    string deviceId;

                    if (!JToken.IsNull(jProperties["ExecuteMode"]))
                    {
                        Log.Debug(Constant.tag, "ExecuteMode ： " + jProperties.ToString());
                        string sceneId = jProperties["ExecuteMode"]["ModeId"].ToString();

                        Scene scene = SmartThingsClient.GetScene(sceneId);
                        // Removed, then added, so running the same scene again leaves a single
                        // result handler on it.
                        scene.SceneResultChanged -= Mode_SceneResultChanged;
                        scene.SceneResultChanged += Mode_SceneResultChanged;
                        scene.DoScene();

                        return true;
                    }

                    JObject setPropertyValue = JObject.Parse(jProperties.GetValue("SetPropertyValue").ToString());
                    deviceId = setPropertyValue["DeviceId"].ToString();
                    JObject resource = JObject.Parse(setPropertyValue["Resource"].ToString());

                    JArray resource_array = JArray.Parse(resource["Properties"].ToString());

                    if (JToken.IsNull(resource_array[0]))
                    {
                        return false;
                    }

                    JObject resourceProperty = JObject.Parse(resource_array[0].ToString());

                    Quavilor.Tizen.SmartThings.Client.Device device = SmartThingsClient.GetDevice(deviceId);
                    if (device == null)
                    {
                        Log.Error(Constant.tag, "device [" + deviceId + "] do not exist now!");
                        return false;
                    }
                    JObject obj = new JObject();
                    // The write payload is a one-key object named after the property, and the
                    // value keeps its JSON type. For example, [{"Name":"power","Value":"on"}]
                    // sends {"power":"on"} to the resource URI.
                    obj.Add(resourceProperty["Name"].ToString(), resourceProperty["Value"]);

                    string tmpRepresentation = obj.ToString();

                    Log.Debug(Constant.tag, "SetValue  : " + tmpRepresentation.ToString() + "  Url : " + resource["URI"]?.ToString());

                    // Returns true once the write is issued; no confirmation is awaited here.
                    device.SetRemoteRepresentation(tmpRepresentation, resource["URI"].ToString(), null, null);

                    return true;
                }
                catch (Exception ex)
                {
                    Log.Error(Constant.tag, ex.StackTrace);
                    return false;
                }

            }
        }

        private static void Device_RemoteRepresentationChanged(object sender, RemoteRepresentationEventArgs e)
        {
            Log.Debug(Constant.tag, "Device_RemoteRepresentationChanged---------------START-----------------");

            Log.Debug(Constant.tag, JObject.FromObject(e).ToString().Replace("\n", " "));

            try
            {
                Quavilor.Tizen.SmartThings.Client.Device device = sender as Quavilor.Tizen.SmartThings.Client.Device;
                if (sender == null)
                {
                    Log.Debug(Constant.tag, "sender is null;");
                }

                JArray target = new JArray();

                JObject types = JObject.Parse(e.ResourceDataType);

                JObject rep = JObject.Parse(e.ResourceRepresentation);

                foreach (JProperty jProperty in types.Properties())
                {
                    Log.Debug(Constant.tag, "remote property name : " + jProperty.Name + " value : " + rep[jProperty.Name]?.ToString());

                    JObject properties = new JObject();
                    properties.Add("Name", jProperty.Name);
                    properties.Add("Value", rep[jProperty.Name]);
                    properties.Add("Type", jProperty.Value);
                    properties.Add("Attributes", null);
                    target.Add(properties);
                }

                Log.Debug(Constant.tag, "remote before resourceInfo object");
                JObject resourceInfo = new JObject();
                resourceInfo.Add("URI", e.ResourceUri);
                resourceInfo.Add("Notification", "");
                resourceInfo.Add("Properties", target);
                Log.Debug(Constant.tag, "remote before propertyUpdate object");

                JObject propertyUpdate = new JObject();
                propertyUpdate.Add("DeviceId", device.Id);
                propertyUpdate.Add("Resource", resourceInfo);

                Log.Debug(Constant.tag, "remote before eventdetail object");

                JObject events = new JObject();
                events.Add("PropertyUpdateEvent", propertyUpdate);
                SendEventCallback("Device_RemoteRepresentationChanged", events.ToString());

                Log.Debug(Constant.tag, "Device_RemoteRepresentationChanged---------------END-----------------");

            }
            catch (Exception ex)
            {
                Log.Error(Constant.tag, ex.StackTrace);
            }
        }

        /// <summary>
        /// If the response JSON has an object under "data", only that object is returned; otherwise
        /// the raw response text is returned as it is. A response that is not JSON throws, and
        /// false is returned while ui_meta still holds the raw text.
        /// </summary>
        public static bool GetUiMeta(string mnmn, string vid, out string ui_meta)
        {
            Log.Debug(Constant.tag, "SESClient GetUiMeta =================");
            ui_meta = "";

            lock (Sync)
            {
                if (!AgentClientEnable()) return false;

                try
                {
                    Log.Debug(Constant.tag, "meta data vid is : " + vid);
                    ui_meta = SmartThingsClient.GetUIMetadata(vid);

                    if (!(JObject.Parse(ui_meta)["data"] is JObject result))
                    {
                        return true;
                    }

                    ui_meta = result.ToString();
                    return true;
                }
                catch (Exception ex)
                {
                    Log.Error(Constant.tag, ex.StackTrace);
                    return false;
                }
            }
        }

        /// <summary>
        /// uid stays null when the agent is not CONNECTED or reading the id throws.
        /// </summary>
        public static bool GetConnectedSsoUid(out string uid)
        {
            uid = null;

            lock (Sync)
            {
                if (!AgentClientEnable()) return false;

                try
                {
                    uid = SmartThingsClient.ConnectedUserId;
                    Log.Debug(Constant.tag, "USER ID : ===== " + uid);
                    return true;
                }
                catch (Exception ex)
                {
                    Log.Error(Constant.tag, ex.StackTrace);
                    return false;
                }
            }

        }

        /// <summary>
        /// status is the numeric value of the ClientState enum, or 0 when false is returned; the
        /// numbers are defined by that enum, not here.
        /// </summary>
        public static bool GetClientStatus(out int status)
        {
            lock (Sync)
            {
                status = 0;

                if (!AgentClientEnable()) return false;

                try
                {
                    status = (int)SmartThingsClient.ClientState;
                    return true;
                }
                catch (Exception ex)
                {
                    Log.Error(Constant.tag, ex.StackTrace);
                    return false;
                }
            }
        }


        /// <summary>
        /// Host callback shape: the JSON payload of an event plus a user-data pointer.
        /// </summary>
        public delegate void EventCallback(string eventDetails, IntPtr userData);

        /// <summary>
        /// Holds at most one host callback, because SubscribeClientEvent adds only when this is
        /// null.
        /// </summary>
        private static EventCallback eventHandler = null;

        /// <summary>
        /// Registers the host callback only when none is held. A second subscription is ignored,
        /// leaves the first callback in place and still returns true.
        /// </summary>
        public static bool SubscribeClientEvent(EventCallback cb, IntPtr user_data)
        {
            Log.Debug(Constant.tag, "SESClient SubscribeClientEvent =================");

            lock (Sync)
            {
                if (eventHandler != null)
                {
                    return true;
                }

                eventHandler += cb;
            }

            return true;
        }

        /// <summary>
        /// Removes the callback only if it is the one held; any other delegate leaves it unchanged.
        /// The first subscriber must therefore unsubscribe before another can subscribe.
        /// </summary>
        public static void UnsubscribeClientEvent(EventCallback cb)
        {
            Log.Debug(Constant.tag, "SESClient UnsubscribeClientEvent =================");

            lock (Sync)
            {
                eventHandler -= cb;
            }
        }

        /// <summary>
        /// Expects {"Subscribe":{"DeviceId":...,"URI":...}}. The change handler is removed and
        /// re-added so it stays attached once per device, and the URI is unsubscribed first and
        /// then subscribed again. Change notices then arrive through Device_SubscribeChanged.
        /// </summary>
        public static bool Subscribe(string subscribe_info)
        {
            lock (Sync)
            {
                if (!AgentClientEnable()) return false;

                try
                {
                    JObject jProperties = JObject.Parse(subscribe_info);

                    JObject subscribe = JObject.Parse(jProperties.GetValue("Subscribe").ToString());
                    string deviceId = subscribe.GetValue("DeviceId").ToString();
                    string uri = subscribe.GetValue("URI").ToString();

                    Quavilor.Tizen.SmartThings.Client.Device device = SmartThingsClient.GetDevice(deviceId);
                    if (device == null)
                    {
                        Log.Error(Constant.tag, "device [" + deviceId + "] do not exist now!");
                        return false;
                    }

                    device.SubscribeChanged -= Device_SubscribeChanged;
                    device.SubscribeChanged += Device_SubscribeChanged;
                    device.Unsubscribe(uri);
                    Log.Debug(Constant.tag, "device " + device.Id + " ========== subscribe ============");
                    Log.Debug(Constant.tag, "subscribe urls " + uri.Replace("\n", " "));
                    device.Subscribe(uri, null);

                    return true;
                }
                catch (Exception ex)
                {
                    Log.Error(Constant.tag, ex.StackTrace);
                    return false;
                }
            }
        }

        private static void Device_RemoteAttributesChanged(object sender, RemoteAttributesEventArgs e)
        {
            Log.Debug(Constant.tag, "Device_RemoteAttributesChanged---------------START-----------------");
            Log.Debug(Constant.tag, JObject.FromObject(e).ToString());
            Log.Debug(Constant.tag, "Device_RemoteAttributesChanged---------------END-----------------");

        }

        /// <summary>
        /// Turns a subscription notice into a PropertyUpdateEvent. The device is looked up under
        /// Sync, but the payload is built outside the lock. Properties come from the resource with
        /// the notified URI: names and types from DataType, values from Representation. If no
        /// resource matches, an event with an empty Properties array is still sent.
        /// </summary>
        private static void Device_SubscribeChanged(object sender, SubscribeEventArgs e)
        {
            try
            {
                Log.Debug(Constant.tag, "SESClient Device_SubscribeChanged================== " + e.ResourceUri);

                Quavilor.Tizen.SmartThings.Client.Device device;
                lock (Sync)
                {
                    device = SmartThingsClient.GetDevice(e.DeviceId);
                    if (device == null)
                    {
                        Log.Error(Constant.tag, "device [" + e.DeviceId + "] do not exist now!");
                        return;
                    }
                }

                JArray changedProperties = new JArray();

                foreach (Quavilor.Tizen.SmartThings.Client.Resource resource in device.Resources)
                {
                    if (resource != null && resource.Uri != null
                        && resource.Uri.Equals(e.ResourceUri))
                    {
                        Log.Debug(Constant.tag, "resource uri : " + e.ResourceUri);
                        JObject obj = JObject.Parse(resource.DataType);
                        JObject resourceVal = JObject.Parse(resource.Representation);
                        foreach (JProperty item in obj.Properties())
                        {
                            JObject oneProperty = new JObject();
                            oneProperty.Add("Name", item.Name);
                            oneProperty.Add("Value", resourceVal[item.Name]);
                            oneProperty.Add("Type", item.Value);
                            oneProperty.Add("Attributes", null);
                            changedProperties.Add(oneProperty);

                        }

                        break;
                    }
                }

                JObject event_detail = new JObject();

                JObject propertyUpdateEvent = new JObject();
                propertyUpdateEvent.Add("DeviceId", e.DeviceId);

                JObject resourceBody = new JObject();
                resourceBody.Add("URI", e.ResourceUri);
                resourceBody.Add("Notification", null);
                resourceBody.Add("Properties", changedProperties);

                propertyUpdateEvent.Add("Resource", resourceBody);

                event_detail.Add("PropertyUpdateEvent", propertyUpdateEvent);

                Log.Debug(Constant.tag, "PropertyUpdateEvent ============= " + device.Nick + " : " + device.Name);
                SendEventCallback("PropertyUpdateEvent", event_detail.ToString());
            }
            catch (Exception ex)
            {
                Log.Error(Constant.tag, ex.Message);
                Log.Error(Constant.tag, ex.StackTrace);
            }

        }

        /// <summary>
        /// Mirror of Subscribe for an {"Unsubscribe":{"DeviceId":...,"URI":...}} request. The
        /// method returns nothing, so failures are only logged.
        /// </summary>
        public static void Unsubscribe(string subscribe_info)
        {
            lock (Sync)
            {
                if (!AgentClientEnable()) return;

                try
                {
                    JObject jProperties = JObject.Parse(subscribe_info);

                    Log.Debug(Constant.tag, "Unsubscribe : subscribe_info " + subscribe_info.Replace("\n", " ") + " ===================");

                    JObject unsubscribe = JObject.Parse(jProperties.GetValue("Unsubscribe").ToString());
                    string deviceId = unsubscribe.GetValue("DeviceId").ToString();
                    string uri = unsubscribe.GetValue("URI").ToString();

                    Quavilor.Tizen.SmartThings.Client.Device device = SmartThingsClient.GetDevice(deviceId);
                    if (device == null)
                    {
                        Log.Error(Constant.tag, "device [" + deviceId + "] do not exist now!");
                        return;
                    }
                    Log.Debug(Constant.tag, "SESCLIENT :: Unsubscribe device id : " + device.Id + " =========== START");
                    device.Unsubscribe(uri);

                    Log.Debug(Constant.tag, "SESCLIENT :: Unsubscribe device id : " + device.Id + " =========== END");
                }
                catch (Exception ex)
                {
                    Log.Error(Constant.tag, ex.StackTrace);
                }

            }
        }

        public static void GetUsedCount(string id, out int count)
        {
            Log.Debug(Constant.tag, "SESClient GetUsedCount =================");
            count = 0;
        }

        public static void RequestRebuildClientInfo()
        {
            Log.Debug(Constant.tag, "SESClient RequestRebuildClientInfo =================");
        }

        /// <summary>
        /// Reads an app-launch condition from
        /// {rootKey:{"AppId":...,"Bundle":...,"Condition":{"DeviceId":...,"Resource":{"URI":...,"Properties":[{Name,Type,Value}]}}}}.
        /// Bundle is read only for SetAppLaunchCondition, and only the first property is used. If
        /// any part is missing, the read throws and null is returned.
        /// </summary>
        private static AppLaunchCondition buildCondition(string condition_info, string rootKey)
        {
            try
            {
                JObject jProperties = JObject.Parse(condition_info);
                AppLaunchCondition condition = new AppLaunchCondition();
                condition.AppId = jProperties[rootKey]["AppId"].ToString();
                condition.DeviceId = jProperties[rootKey]["Condition"]["DeviceId"].ToString();
                if (rootKey == "SetAppLaunchCondition")
                {
                    condition.Bundle = jProperties[rootKey]["Bundle"].ToString();
                }
                condition.ResourceUri = jProperties[rootKey]["Condition"]["Resource"]["URI"].ToString();
                condition.PropertyName = jProperties[rootKey]["Condition"]["Resource"]["Properties"][0]["Name"].ToString();
                condition.PropertyType = jProperties[rootKey]["Condition"]["Resource"]["Properties"][0]["Type"].ToString();
                JToken tmpValue = jProperties[rootKey]["Condition"]["Resource"]["Properties"][0]["Value"];
                // Booleans are lower-cased, so a value rendered "True" is stored as "true"; other
                // values keep their text form.
                condition.PropertyValue = tmpValue.Type == JTokenType.Boolean ? tmpValue.ToString().ToLowerInvariant() : tmpValue.ToString();

                return condition;
            }
            catch (Exception ex)
            {
                Log.Error(Constant.tag, ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Adds a condition built from the SetAppLaunchCondition key; a malformed request returns
        /// false before anything is added.
        /// </summary>
        public static bool SetAppLaunchCondition(string set_info)
        {
            Log.Debug(Constant.tag, "SESClient SetAppLaunchCondition =================");

            lock (Sync)
            {
                if (!AgentClientEnable()) return false;

                try
                {
                    AppLaunchCondition condition = buildCondition(set_info, "SetAppLaunchCondition");
                    if(condition == null)
                    {
                        return false;
                    }
                    SmartThingsClient.AddAppLaunchCondition(condition);

                    return true;
                }
                catch (Exception ex)
                {
                    Log.Error(Constant.tag, ex.StackTrace);
                    return false;
                }
            }
        }

        /// <summary>
        /// The condition to remove is parsed from the UnsetAppLaunchCondition key, so no Bundle is
        /// read for it.
        /// </summary>
        public static bool UnsetAppLaunchCondition(string unset_info)
        {
            Log.Debug(Constant.tag, "SESClient UnsetAppLaunchCondition =================");

            lock (Sync)
            {
                if (!AgentClientEnable()) return false;

                try
                {
                    AppLaunchCondition condition = buildCondition(unset_info, "UnsetAppLaunchCondition");
                    if (condition == null)
                    {
                        return false;
                    }
                    SmartThingsClient.RemoveAppLaunchCondition(condition);
                    
                    return true;
                }
                catch (Exception ex)
                {
                    Log.Error(Constant.tag, ex.StackTrace);
                    return false;
                }
            }
        }

        /// <summary>
        /// isRegistered means something only when true is returned. When the agent is not CONNECTED
        /// or the request is malformed, it stays false and the method returns false.
        /// </summary>
        public static bool IsConditionRegistered(string condition_info, out bool isRegistered)
        {
            lock (Sync)
            {
                isRegistered = false;
                if (!AgentClientEnable()) return false;

                try
                {
                    AppLaunchCondition condition = buildCondition(condition_info, "IsConditionRegistered");
                    if (condition == null)
                    {
                        return false;
                    }
                    isRegistered = SmartThingsClient.IsAppLaunchConditionAdded(condition);

                    return true;
                }
                catch (Exception ex)
                {
                    Log.Error(Constant.tag, ex.StackTrace);
                    return false;
                }
            }
        }

        /// <summary>
        /// Starts the accessory-list request without awaiting it and returns true once it has
        /// started; the list itself is not returned here.
        /// </summary>
        public static bool RequestAccessoryList()
        {
            lock (Sync)
            {
                if (!AgentClientEnable()) return false;

                try
                {
                    SmartThingsClient.GetAccessoryListAsync();

                    return true;
                }
                catch (Exception ex)
                {
                    Log.Error(Constant.tag, ex.StackTrace);
                    return false;
                }
            }
        }

        private static JArray MakeBundle(string noti_type, string device_Id)
        {
            JArray jArray = new JArray();

            JObject jObject = new JObject();
            jObject["key"] = "ServiceId";
            jObject["data"] = "VideoNotification";
            jArray.Add(jObject);

            JObject jObject2 = new JObject();
            jObject2["key"] = "Type";
            jObject2["data"] = noti_type;
            jArray.Add(jObject2);

            JObject jObject3 = new JObject();
            jObject3["key"] = "Id";
            jObject3["data"] = device_Id;
            jArray.Add(jObject3);

            return jArray;
        }

        /// <summary>
        /// Reverse of the tagging in BuildDevice. It maps MOTION, SOUND, BELL or HUMAN to a
        /// capability path fragment and returns the first resource URI containing it. Returns null
        /// for an unknown device, an unknown type or no matching resource.
        /// </summary>
        private static string GetUriByType(string deviceId, string type)
        {
            Quavilor.Tizen.SmartThings.Client.Device device = SmartThingsClient.GetDevice(deviceId);

            if (device == null)
            {
                Log.Error(Constant.tag, "device [" + deviceId + "] do not exist now!");
                return null;
            }

            string suffix = "";
            switch (type)
            {
                case "MOTION":
                    suffix = "/capability/motionSensor";
                    break;
                case "SOUND":
                     suffix = "/capability/soundSensor";
                    break;
                case "BELL":
                     suffix = "/capability/button";
                    break;
                case "HUMAN":
                     suffix = "/capability/objectDetection";
                    break;
                default:
                    return null;
            }

            foreach (Quavilor.Tizen.SmartThings.Client.Resource resource in device.Resources)
            {
                if (resource.Uri == null)
                {
                    Log.Error(Constant.tag, "Resource URL is not avalible!");
                    continue;
                }

                if (resource.Uri.Contains(suffix))
                {
                    return resource.Uri;
                }
            }

            return null;
        }

        /// <summary>
        /// Builds the notification condition from the fixed notification app id, the device from
        /// NotificationParam, and the resource that GetUriByType finds for its Type, with property
        /// value, type Boolean and value true. Register, Unregister and IsNotificationRegistered
        /// all build it here, so the same parameters always yield the same condition.
        /// </summary>
        private static AppLaunchCondition buildCondition(string noti_param)
        {
            try
            {
                Log.Debug(Constant.tag, "buildCondtion START================");
                JObject jProperties = JObject.Parse(noti_param);

                string appId = SERVICE_NOTIFICATION_ID;
                Log.Debug(Constant.tag, "appId is " + appId);
                string deviceId = jProperties["NotificationParam"]["DeviceId"].ToString();
                string type = jProperties["NotificationParam"]["Type"].ToString();
                string resourceUrl = GetUriByType(deviceId, type);
                Log.Debug(Constant.tag, "RegisterAppForNotification  resourceUrl is " + resourceUrl);
                if(resourceUrl == null)
                {
                    Log.Error(Constant.tag, "The Resource type is not exist !!!!");
                    return null;
                }
                AppLaunchCondition condition = new AppLaunchCondition();
                condition.AppId = SERVICE_NOTIFICATION_ID;
                condition.DeviceId = deviceId;
                condition.ResourceUri = resourceUrl;
                condition.PropertyName = "value";
                condition.PropertyType = "Boolean";
                condition.PropertyValue = "true";
                condition.Bundle = "[{\"key\":\"key1\",\"data\": \"data1\"},{\"key\": \"key2\",\"data\": \"data2\"}]";

                return condition;
            }
            catch(Exception e)
            {
                Log.Error(Constant.tag, "Build Condtion Error!!!!!!!");
                Log.Error(Constant.tag, e.StackTrace);
            }

            return null;
        }

        /// <summary>
        /// Adds the condition for NotificationParam. Returns false when the agent is not CONNECTED
        /// or the device has no resource of that type.
        /// </summary>
        public static bool RegisterAppForNotification(string noti_param)
        {
            lock (Sync)
            {
                if (!AgentClientEnable()) return false;

                try
                {
                    AppLaunchCondition condition = buildCondition(noti_param);
                    if (condition == null)
                    {
                        return false;
                    }
                    SmartThingsClient.AddAppLaunchCondition(condition);

                    return true;
                }
                catch (Exception ex)
                {
                    Log.Error(Constant.tag, ex.StackTrace);
                    return false;
                }
            }
        }

        /// <summary>
        /// Removes the condition rebuilt from the same parameters that were used to register it.
        /// </summary>
        public static bool UnregisterAppForNotification(string noti_param)
        {

            lock (Sync)
            {
                if (!AgentClientEnable()) return false;
                try
                {
                    AppLaunchCondition condition = buildCondition(noti_param);
                    if (condition == null)
                    {
                        return false;
                    }
                    SmartThingsClient.RemoveAppLaunchCondition(condition);

                    return true;
                }
                catch (Exception ex)
                {
                    Log.Error(Constant.tag, ex.StackTrace);
                    return false;
                }
            }
        }

        /// <summary>
        /// Checks whether the condition rebuilt from these parameters is already added;
        /// isRegistered stays false whenever false is returned.
        /// </summary>
        public static bool IsNotificationRegistered(string noti_param, out bool isRegistered)
        {
            //用来判断是否已经notification registered 成功 
            lock (Sync)
            {
                isRegistered = false;
                if (!AgentClientEnable()) return false;

                try
                {
                    AppLaunchCondition condition = buildCondition(noti_param);
                    if (condition == null)
                    {
                        return false;
                    }
                    Log.Debug(Constant.tag, "Condition is : " + JObject.FromObject(condition).ToString().Replace("\n", " "));

                    isRegistered = SmartThingsClient.IsAppLaunchConditionAdded(condition);

                    return true;
                }
                catch (Exception ex)
                {
                    Log.Error(Constant.tag, ex.StackTrace);
                    return false;
                }
            }
        }


        #region Client Class

        /// <summary>
        /// The nested classes below define the JSON shape of GetClientInfo's result: a client holds
        /// places, a place holds groups and modes, a group holds devices, a device holds resources
        /// and a resource holds properties. BuildDevice fills JProperties only for vid and mnmn,
        /// leaving Attributes unset.
        /// </summary>
        private class JProperties
        {
            public string Name { get; set; }
            public string Value { get; set; }
            public int Type { get; set; }
            public string Attributes { get; set; }
        }

        /// <summary>
        /// Notification carries the tag that BuildDevice sets from the URI, or NONE when no tag
        /// applies.
        /// </summary>
        private class JResource
        {
            public string URI { get; set; }
            public string Notification { get; set; }
            public List<JProperties> Properties { get; set; }
        }

        /// <summary>
        /// In a mode's Relate_Devices, only Id is set. State is the numeric cloud state, and Index
        /// is the position within the group, gaps included.
        /// </summary>
        private class JDevice
        {
            public string Name { get; set; }
            public string Nickname { get; set; }
            public string DeviceType { get; set; }
            public string Id { get; set; }
            public int Score { get; set; }
            public int State { get; set; }
            public string Color { get; set; }
            public int Index { get; set; }
            public List<JResource> Resources { get; set; }
        }

        /// <summary>
        /// The synthetic DefaultGroup leaves Nickname and Icon unset.
        /// </summary>
        private class JGroup
        {
            public string Name { get; set; }
            public string Nickname { get; set; }
            public string Id { get; set; }
            public string Icon { get; set; }
            public int Index { get; set; }
            public List<JDevice> Devices { get; set; }
        }

        /// <summary>
        /// Built only by BuildMode, which always sets Score to 0 and copies Name into Nickname.
        /// </summary>
        private class JMode
        {
            public string Name { get; set; }
            public string Nickname { get; set; }
            public string Id { get; set; }
            public string Icon { get; set; }
            public int Score { get; set; }
            public int Index { get; set; }
            public List<JDevice> Relate_Devices { get; set; }
        }

        /// <summary>
        /// Modes stays null until GetClientInfo attaches a mode whose gid matches this place.
        /// </summary>
        private class JPlace
        {
            public string Name { get; set; }
            public string Nickname { get; set; }
            public string Id { get; set; }
            public string Icon { get; set; }
            public string Owner { get; set; }
            public int Index { get; set; }
            public List<JGroup> Groups { get; set; }
            public List<JMode> Modes { get; set; }
        }

        /// <summary>
        /// Root of the snapshot; GetClientInfo sets IsCachedData to false.
        /// </summary>
        private class JClient
        {
            public bool IsCachedData { get; set; }
            public List<JPlace> Places { get; set; }
        }

        #endregion

        /// <summary>
        /// App id used by every notification condition that buildCondition(noti_param) builds.
        /// </summary>
        private static string SERVICE_NOTIFICATION_ID = "com.quavilor.tv.iot-service-notification";

        /// <summary>
        /// Icon is fixed to "1" for every place, and Index is the order from GetGroups.
        /// </summary>
        private static JPlace ConvertGroupToJplace(Quavilor.Tizen.SmartThings.Client.Group group, int placeIndex)
        {
            JPlace jPlace = new JPlace();

            jPlace.Name = group.Name;
            jPlace.Nickname = group.Nick;
            jPlace.Owner = group.Owner;
            jPlace.Index = placeIndex;
            jPlace.Id = group.Id;
            jPlace.Icon = "1";

            return jPlace;
        }

        /// <summary>
        /// Icon is fixed the same way as for places; Index comes from GetClientInfo's running group
        /// count for the place.
        /// </summary>
        private static JGroup ConvertSubgroupToJgroup(Subgroup subgroup, int groupIndex)
        {
            JGroup jGroup = new JGroup();

            jGroup.Name = subgroup.Name;
            jGroup.Nickname = subgroup.Nick;
            jGroup.Index = groupIndex;
            jGroup.Id = subgroup.Id;
            jGroup.Icon = "1";

            return jGroup;
        }

        /// <summary>
        /// Returns the first type that is not Constant.ignoreDeviceType; for example, [ignored,
        /// "light"] gives "light". An empty list, or one holding only the ignored type, gives
        /// "unkown", spelled that way in what the host receives.
        /// </summary>
        private static string GetDeviceType(IReadOnlyCollection<string> types)
        {
            foreach (var type in types)
            {
                if (type == Constant.ignoreDeviceType) continue;

                return type;
            }
            return "unkown";
        }

        /// <summary>
        /// State here is the numeric CloudDeviceState value, unlike the CONNECTED/DISCONNECTED text
        /// used in DeviceStateEvent.
        /// </summary>
        private static JDevice ConvertDeviceToJdevice(Quavilor.Tizen.SmartThings.Client.Device device, int deviceIndex)
        {
            JDevice jDevice = new JDevice();

            jDevice.Name = device.Name;
            jDevice.Nickname = device.Nick;
            jDevice.State = (int)device.CloudDeviceState;
            jDevice.Score = 0;
            jDevice.Index = deviceIndex;
            jDevice.Id = device.Id;
            jDevice.Color = device.Color;
            jDevice.DeviceType = GetDeviceType(device.DeviceTypes);

            return jDevice;
        }

        /// <summary>
        /// Single exit for all host events. The callback is copied under Sync and invoked outside
        /// it, so a slow callback does not hold up requests or other threads waiting for Sync.
        /// Since events run on separate threads, the callback can be entered from several threads
        /// at once. With no subscriber, the event is dropped. eventName only appears in the log,
        /// and new IntPtr() is a zero pointer, so the host receives IntPtr.Zero as user data.
        /// </summary>
        private static void SendEventCallback(string eventName, string eventDetails)
        {
            Log.Error(Constant.tag, "private static void SendEventCallback(string eventDetails)");
            EventCallback e;
            lock (Sync)
            {
                if (eventHandler == null)
                {
                    Log.Error(Constant.tag, "event Handler is Null");
                    return;
                }

                e = eventHandler;
            }

            Log.Debug(Constant.tag, eventName + " :: event-detail : " + eventDetails.ToString().Replace("\n", " "));
            e.Invoke(eventDetails, new IntPtr());
        }



    }
}
