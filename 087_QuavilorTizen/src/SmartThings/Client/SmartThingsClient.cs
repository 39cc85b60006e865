/*
 * Wraps a native SmartThings client agent behind one static API. ConnectAsync opens a connection,
 * stores the handle in SmartThingsClientHandle.Instance and creates the InstanceManager cache;
 * most later native calls on the client pass that stored handle. Native callbacks are kept in
 * static delegate fields, and each one copies its arguments into event args and raises a matching
 * C# event. Failing native return codes are logged and, in most paths, rethrown as exceptions
 * built by SmartThingsClientError. Device, group and scene lists are read from the cache, which
 * the connection callback drops whenever a status other than Connected is reported. So
 * ConnectAsync must run before the list getters, RefreshDeviceInformation and any
 * SmartThingsClientEvent subscription.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Tizen;

namespace Quavilor.Tizen.SmartThings.Client
{
    /// <summary>
    /// All state is static, so the whole process shares one connection handle, one cache and one
    /// set of subscribers. The static constructor only builds the connection callback and the first
    /// completion source; it does not connect.
    /// </summary>
    public static class SmartThingsClient
    {

        // Version
        private const string API_VERSION = "2.2.0";

        // Async task needed
        private static bool _needTask;

        // State to save already signed-In or not.
        private static bool _isSignedIn;

        // Local instance to save device, scene and group list
        private static InstanceManager _instance;

        // Callbacks from SS
        private static TaskCompletionSource<ConnectionStatus> _tcs;

        /// <summary>
        /// Built once in the static constructor and passed to every Connect call. Holding it in a
        /// static field keeps the delegate reachable for as long as the agent may call it.
        /// </summary>
        private static Interop.SmartThingsClient.ConnectionStateCallBack _connectionStatusCallback;

        /// <summary>
        /// Replaced by a new lambda on each SignInStatusChanged add, and set to null when the last
        /// handler is removed.
        /// </summary>
        private static Interop.SmartThingsClient.SignInStateChangedCallBack _signInStateChangedCallback;

        /// <summary>
        /// Replaced by a new lambda on each UIMetadataChanged add, and set to null when the last
        /// handler is removed.
        /// </summary>
        private static Interop.SmartThingsClient.UIMetadataUpdatedCallBack _uiMetadataUpdatedCallback;

        /// <summary>
        /// Replaced by a new lambda on each NotificationReceived add, and set to null when the last
        /// handler is removed.
        /// </summary>
        private static Interop.SmartThingsClient.NotificationReceivedCallback _notificationReceivedCallback;

        /// <summary>
        /// Set on each SHPMigrationChanged add, which also sends the agent an activation request.
        /// Removing handlers leaves it set.
        /// </summary>
        private static Interop.SmartThingsClient.ActivateSHPMigrationCallback _activateSHPMigrationCallback;

        /// <summary>
        /// Replaced on each GetSHPDevicePeerToken call; the agent's answer is raised through
        /// SHPDevicePeerTokenReceived.
        /// </summary>
        private static Interop.SmartThingsClient.SHPDevicePeerTokenCallback _shpDevicePeerTokenCallback;

        /// <summary>
        /// Replaced on each SetThirdPartyNotification call; the result arrives through
        /// ThirdPartyNotificationChanged.
        /// </summary>
        private static Interop.SmartThingsClient.ThirdPartyNotificationCallback _thirdPartyNotificationCallback;

        /// <summary>
        /// Replaced on each GetFiles call. It copies the received files into managed arrays and
        /// raises FileReceived.
        /// </summary>
        private static Interop.SmartThingsClient.FileCallback _receivedFileCallback;

        /// <summary>
        /// Points only at the delegate of the latest GetAccessoryListAsync call.
        /// </summary>
        private static Interop.SmartThingsClient.AccessoryListCallback _accessoryListCallback;

        /// <summary>
        /// Points only at the delegate of the latest MoveDevicesAsync call.
        /// </summary>
        private static Interop.SmartThingsClient.DeviceResultCallback _moveDevicesCallback;

        //Local events
        internal static event EventHandler<GroupInfoEventArgs> _groupEvent;

        /// <summary>
        /// Like _groupEvent and _sceneInfoEvent, RegisterEvent assigns this a single lambda rather
        /// than combining handlers. That lambda is attached to an InstanceManager event and
        /// forwards each cache change as a SmartThingsClientEvent.
        /// </summary>
        internal static event EventHandler<DeviceInfoEventArgs> _deviceInfoEvent;

        internal static event EventHandler<SceneInfoEventArgs> _sceneInfoEvent;

        /// <summary>
        /// Backing delegates for the custom public events below. Their add and remove accessors
        /// change these lists and decide when a native callback is set or unset.
        /// </summary>
        private static event EventHandler<SignInStatusEventArgs> _signInStatusChanged;

        private static event EventHandler<UIMetadataEventArgs> _uiMetadataUpdated;

        private static event EventHandler<NotificationEventArgs> _notificationReceived;

        private static event EventHandler<ActivateSHPMigrationEventArgs> _activateSHPMigration;

        private static event EventHandler<SHPDevicePeerTokenEventArgs> _shpDevicePeerToken;

        private static event EventHandler<ThirdPartyNotificationEventArgs> _thirdPartyNotification;

        private static event EventHandler<FileEventArgs> _receivedFile;

        /// <summary>
        /// Backing store for SmartThingsClientEvent; the forwarding lambdas built in RegisterEvent
        /// invoke it.
        /// </summary>
        private static event EventHandler<SmartThingsClientEventArgs> _smartThingsClientEvent;

        //External events
        public static event EventHandler<ConnectionStatusEventArgs> ConnectionChanged;

        /// <summary>
        /// Adding a handler wires cache update events from _instance to this public event, in place of
        /// the wiring an earlier add made. Removing a handler leaves that wiring in place.
        /// </summary>
        public static event EventHandler<SmartThingsClientEventArgs> SmartThingsClientEvent
        {
            add
            {
                // Detaching first keeps the forwarding lambdas from being attached twice to the
                // same InstanceManager. Both calls dereference _instance, so adding a handler
                // before ConnectAsync has created it fails with an exception from
                // SmartThingsClientError.
                UnRegisterEvent();
                RegisterEvent();
                _smartThingsClientEvent += value;
            }

            remove
            {
                // Once no handlers are left, the forwarding lambdas still run on each cache change
                // and simply find _smartThingsClientEvent null.
                _smartThingsClientEvent -= value;
            }
        }

        public static event EventHandler<SignInStatusEventArgs> SignInStatusChanged
        {
            // Each add builds a new native callback and registers it with the agent before the
            // handler is added. The agent therefore holds the same delegate the field keeps, and
            // if registration fails the handler is not added at all.
            add
            {
                _signInStateChangedCallback = (isSignedIn, userData) =>
                {
                    SignInStatusEventArgs e = new SignInStatusEventArgs();
                    e.IsSignedIn = isSignedIn;
                    // The cached flag is updated from each pushed change as well as by every read
                    // of the IsSignedIn getter.
                    _isSignedIn = isSignedIn;
                    // On sign-out the cached devices, groups and scenes are emptied before
                    // handlers run, so a handler that reads the lists sees the emptied cache. The
                    // null check covers a sign-out reported before ConnectAsync, or after a
                    // disconnect status has dropped the instance.
                    if (!isSignedIn && _instance != null)
                    {
                        _instance.RemoveAllDevices();
                        _instance.RemoveAllGroups();
                        _instance.RemoveAllScenes();
                    }
                    _signInStatusChanged?.Invoke(null, e);
                };

                // userData is IntPtr.Zero because the lambda reads static state and needs no
                // per-call context.
                int ret = Interop.SmartThingsClient.SetSignInStateChangeCB(SmartThingsClientHandle.Instance.Handle, _signInStateChangedCallback, IntPtr.Zero);

                if (ret != 0)
                {
                    Log.Error("SC_CSAPI", $"Failed to set sign-in state changed callback");
                    throw SmartThingsClientError.GetException(ret);
                }
                _signInStatusChanged += value;
            }
            remove
            {
                // The native callback is unset only when this removal leaves no handlers; earlier
                // removals just shrink the list.
                _signInStatusChanged -= value;
                if (_signInStatusChanged != null)
                    return;
                _signInStateChangedCallback = null;

                int ret = Interop.SmartThingsClient.UnsetSignInStateChangeCB(SmartThingsClientHandle.Instance.Handle);

                if (ret != 0)
                {
                    Log.Error("SC_CSAPI", $"Failed to unset sign-in state changed callback");
                    throw SmartThingsClientError.GetException(ret);
                }
            }
        }

        public static event EventHandler<UIMetadataEventArgs> UIMetadataChanged
        {
            // Same pattern as SignInStatusChanged: a fresh delegate is registered with the agent
            // on every add and unset after the last remove.
            add
            {
                // Both strings from the agent are passed to handlers unchanged, with no parsing
                // here.
                _uiMetadataUpdatedCallback = (vid, uiMetadata, userData) =>
                {
                    UIMetadataEventArgs e = new UIMetadataEventArgs();
                    e.Vid = vid;
                    e.UIMetadata = uiMetadata;
                    _uiMetadataUpdated?.Invoke(null, e);
                };

                int ret = Interop.SmartThingsClient.SetUIMetadataUpdatedCB(SmartThingsClientHandle.Instance.Handle, _uiMetadataUpdatedCallback, IntPtr.Zero);

                if (ret != 0)
                {
                    Log.Error("SC_CSAPI", $"Failed to set UI Metadata updated callback");
                    throw SmartThingsClientError.GetException(ret);
                }
                _uiMetadataUpdated += value;
            }
            remove
            {
                _uiMetadataUpdated -= value;
                if (_uiMetadataUpdated != null)
                    return;
                _uiMetadataUpdatedCallback = null;

                int ret = Interop.SmartThingsClient.UnsetUIMetadataUpdatedCB(SmartThingsClientHandle.Instance.Handle);

                if (ret != 0)
                {
                    Log.Error("SC_CSAPI", $"Failed to unset UI Metadata updated callback");
                    throw SmartThingsClientError.GetException(ret);
                }
            }
        }

        public static event EventHandler<NotificationEventArgs> NotificationReceived
        {
            // Registers the native notification callback on every add, replacing the previous
            // delegate. The handler is added only after registration succeeds.
            add
            {
                // The device id, resource URI and resource representation of each notification are
                // copied into the event args without parsing.
                _notificationReceivedCallback = (deviceId, resUri, rcsRep, userData) =>
                {
                    NotificationEventArgs e = new NotificationEventArgs();
                    e.DeviceId = deviceId;
                    e.ResourceUri = resUri;
                    e.ResourceRep = rcsRep;
                    _notificationReceived?.Invoke(null, e);
                };

                int ret = Interop.SmartThingsClient.SetNotificationCB(SmartThingsClientHandle.Instance.Handle, _notificationReceivedCallback, IntPtr.Zero);

                if (ret != 0)
                {
                    Log.Error("SC_CSAPI", $"Failed to set Notification Received callback");
                    throw SmartThingsClientError.GetException(ret);
                }
                _notificationReceived += value;
            }
            remove
            {
                _notificationReceived -= value;
                // While any handler remains, the native callback must stay set, so the method
                // returns here.
                if (_notificationReceived != null)
                    return;
                _notificationReceivedCallback = null;

                int ret = Interop.SmartThingsClient.UnsetNotificationCB(SmartThingsClientHandle.Instance.Handle);

                if (ret != 0)
                {
                    Log.Error("SC_CSAPI", $"Failed to unset Notification Received callback");
                    throw SmartThingsClientError.GetException(ret);
                }
            }
        }

        public static event EventHandler<ActivateSHPMigrationEventArgs> SHPMigrationChanged
        {
            // Each add calls the native activation itself, not just a callback setter. Every new
            // subscriber therefore triggers one more activation request, and its result reaches
            // all handlers present when it arrives.
            add
            {
                _activateSHPMigrationCallback = (result, userData) =>
                {
                    ActivateSHPMigrationEventArgs e = new ActivateSHPMigrationEventArgs();
                    e.Result = result;
                    _activateSHPMigration?.Invoke(null, e);
                };

                int ret = Interop.SmartThingsClient.ActivateSHPMigration(SmartThingsClientHandle.Instance.Handle, _activateSHPMigrationCallback, IntPtr.Zero);

                if (ret != 0)
                {
                    Log.Error("SC_CSAPI", $"Failed to activate SHP Migration");
                    throw SmartThingsClientError.GetException(ret);
                }
                _activateSHPMigration += value;
            }
            // Removing only drops the handler. Nothing is unset with the agent, and the callback
            // field keeps its delegate.
            remove
            {
                _activateSHPMigration -= value;
            }
        }

        public static event EventHandler<SHPDevicePeerTokenEventArgs> SHPDevicePeerTokenReceived
        {
            // No native registration happens here. The delegate that raises this event is created
            // and handed to the agent by GetSHPDevicePeerToken, so handlers must be added before
            // that call to see its answer.
            add
            {
                _shpDevicePeerToken += value;
            }
            remove
            {
                _shpDevicePeerToken -= value;
            }
        }

        public static event EventHandler<ThirdPartyNotificationEventArgs> ThirdPartyNotificationChanged
        {
            // No native registration happens here. SetThirdPartyNotification creates the delegate
            // that raises this event, so handlers must be added before calling it.
            add
            {
                _thirdPartyNotification += value;
            }
            remove
            {
                _thirdPartyNotification -= value;
            }
        }

        public static event EventHandler<FileEventArgs> FileReceived
        {
            // No native registration happens here. GetFiles creates the delegate that raises this
            // event, and on FileAlreadyExist it raises the event itself before returning, so
            // handlers must be added before calling GetFiles.
            add
            {
                _receivedFile += value;
            }
            remove
            {
                _receivedFile -= value;
            }
        }

        /// <summary>
        /// Runs once before the class is first used. It builds the completion source that
        /// ConnectAsync awaits and the single connection callback, but opens no connection.
        /// </summary>
        static SmartThingsClient()
        {
            Log.Debug("SC_CSAPI",
                $"SmartThingsClient Constructor [{API_VERSION}]");

            // initialize task completion source
             _tcs = new TaskCompletionSource<ConnectionStatus>();

            // Handles every connection status report from the agent. It raises ConnectionChanged,
            // drops the cache on any status other than Connected, and completes the pending
            // ConnectAsync task if one is waiting.
            _connectionStatusCallback = (result, connectionStatus, userData) =>
            {
                ConnectionStatusEventArgs e = new ConnectionStatusEventArgs();
                // The native int is cast straight to ConnectionStatus with no range check, so an
                // unknown value reaches handlers as an unnamed enum value.
                e.Status = (ConnectionStatus)connectionStatus;
                Log.Info("SC_CSAPI",
                    "######### Receive Connection Callback _needTask : " + _needTask + " : " + connectionStatus +  " ##########");

                // A failing result faults the waiting task with that code, yet ConnectionChanged
                // below still fires with the reported status.
                if (result != 0)
                {
                    Log.Error("SC_CSAPI", "Callback result error : " + result);
                    if (_needTask)
                    {
                        Log.Info("SC_CSAPI",
                            "Set [" + result + "] exception for async task");
                        // Cleared before completing the task so the check further down skips
                        // TrySetResult for this same callback. TrySetException also does nothing
                        // if the task is already complete.
                        _needTask = false;
                        _tcs?.TrySetException(SmartThingsClientError.GetException(result));
                    }
                }

                Log.Info("SC_CSAPI", "Invoke ConnectionChanged");
                // Raised on every report, failing or not, and before the cache is dropped, so
                // handlers run while _instance still holds the old lists.
                SmartThingsClient.ConnectionChanged?.Invoke(null, e);

                try
                {
                    if (connectionStatus == (int)ConnectionStatus.Connected)
                    {
                        Log.Info("SC_CSAPI", "Connection Status == Connected");
                    }
                    else
                    {
                        Log.Info("SC_CSAPI", "Connection Status != Connected");
                        // Any status but Connected clears and discards the instance. Until the
                        // next ConnectAsync, the list getters dereference a null _instance, and
                        // the resulting exception is rethrown through SmartThingsClientError.
                        if (_instance != null)
                        {
                            Log.Info("SC_CSAPI", "Clear _handle and _instance");
                            _instance.Clear();
                            _instance = null;
                        }
                    }

                    // Example: ConnectAsync sets _needTask, and the agent reports Connected with
                    // result 0. The task gets Connected and ConnectAsync returns it. A later
                    // Disconnected report only raises ConnectionChanged and drops the cache, since
                    // _needTask is now false.
                    if (_needTask)
                    {
                        Log.Error("SC_CSAPI", "ConnectAsync works correctly");
                        _needTask = false;
                        _tcs?.TrySetResult((ConnectionStatus)connectionStatus);
                    }
                }
                catch (Exception ex)
                {
                    Log.Error("SC_CSAPI", ex.Message);

                    // If clearing the cache throws, the waiting ConnectAsync still completes, with
                    // OperationFailed as its exception.
                    if (_needTask)
                    {
                        Log.Info("SC_CSAPI",
                            "Set [OperationFailed] exception for async task");
                        _needTask = false;
                        _tcs?.TrySetException(SmartThingsClientError.GetException((int)SmartThingsClientErrorCode.ErrorOperationFailed));
                    }
                }
            };
        }

        public static bool IsSignedIn
        {
            get
            {
                // Each read asks the agent for the current state and also stores the answer in
                // _isSignedIn, the flag the sign-in callback updates too.
                int ret = Interop.SmartThingsClient.IsSignedIn(SmartThingsClientHandle.Instance.Handle, out _isSignedIn);

                if (ret != 0)
                {
                    Log.Error("SC_CSAPI", $"Failed to get sign-in status");

                    throw SmartThingsClientError.GetException(ret);
                }
                return _isSignedIn;
            }
        }

        public static string AccessToken
        {
            get
            {
                // Each read fetches the token from the agent; nothing is cached here, so every
                // read costs one native call.
                string accessToken = string.Empty;

                int ret = Interop.SmartThingsClient.GetAccessToken(SmartThingsClientHandle.Instance.Handle, out accessToken);

                if (ret != 0)
                {
                    Log.Error("SC_CSAPI", $"Failed to get access token");

                    throw SmartThingsClientError.GetException(ret);
                }
                return accessToken;
            }
        }

        public static string DeviceId
        {
            get
            {
                // Read from the agent on every access, like the other string properties.
                string deviceId = string.Empty;

                int ret = Interop.SmartThingsClient.GetDeviceId(SmartThingsClientHandle.Instance.Handle, out deviceId);

                if (ret != 0)
                {
                    Log.Error("SC_CSAPI", $"Failed to get device id");

                    throw SmartThingsClientError.GetException(ret);
                }
                return deviceId;
            }
        }

        public static string ConnectedUserId
        {
            get
            {
                string connectedUserId = string.Empty;

                int ret = Interop.SmartThingsClient.GetConnectedUserId(SmartThingsClientHandle.Instance.Handle, out connectedUserId);

                if (ret != 0)
                {
                    Log.Error("SC_CSAPI", $"Failed to get connected user id");

                    throw SmartThingsClientError.GetException(ret);
                }
                return connectedUserId;
            }
        }

        public static ClientState ClientState
        {
            get
            {
                // -1 (no state) is only the initial value. On success the native call overwrites it, and
                // on failure the getter throws.
                int clientState = -1;

                int ret = Interop.SmartThingsClient.GetClientState(SmartThingsClientHandle.Instance.Handle, out clientState);

                if (ret != 0)
                {
                    Log.Error("SC_CSAPI", $"Failed to get client state");

                    throw SmartThingsClientError.GetException(ret);
                }
                // Cast without a range check, so a code that ClientState does not name is returned
                // as its raw number.
                return (ClientState)clientState;
            }
        }

        /// <summary>
        /// Connects and waits for the agent's first connection report after the call. The returned
        /// status can be any value, not only Connected. Every failure, whether from Connect, a
        /// faulted task or anything else in the try block, is rethrown as OperationFailed, so the
        /// native error code does not reach the caller.
        /// </summary>
        public static async Task<ConnectionStatus> ConnectAsync()
        {
            Log.Info("SC_CSAPI",
                $"SmartThings Client Connect called [{API_VERSION}]");
            try
            {
                IntPtr handle = IntPtr.Zero;

                // Initialize task handler
                var task = _tcs;
                // A completion source can complete only once, so a finished one from an earlier
                // connect is swapped for a new one. CompareExchange replaces it only if no other
                // caller has swapped it already.
                if (task.Task.IsCompleted)
                {
                    // create a new one.
                    Interlocked.CompareExchange(ref _tcs, new TaskCompletionSource<ConnectionStatus>(), task);
                    Log.Error("SC_CSAPI", "_tcs is completed, so create new one");
                }

                // _needTask tells the shared connection callback that a ConnectAsync call is
                // waiting; it is set before the connect, as the agent may call back from its own
                // thread before Connect's caller runs on. Only the first callback after this line
                // completes the task, and later status changes just raise ConnectionChanged.
                _needTask = true;
                // Only the out handle is new per call; the callback delegate is the same static
                // one each time.
                int ret = Interop.SmartThingsClient.Connect(out handle,  _connectionStatusCallback, IntPtr.Zero);

                if(ret != 0 )
                {
                    Log.Error("SC_CSAPI", "Failed to Connect");
                    _needTask = false;
                    throw SmartThingsClientError.GetException(ret);
                }

                // Local instance to save device, scene and group list
                if (handle != IntPtr.Zero)
                {
                    // A zero handle from a successful Connect leaves whatever handle was stored
                    // before.
                    SmartThingsClientHandle.Instance.Handle = handle;
                }

                // A new InstanceManager replaces any earlier one on each connect. The
                // SmartThingsClientEvent wiring that RegisterEvent added to the old instance is
                // not moved to this one.
                _instance = new InstanceManager();
                Log.Info("SC_CSAPI", "ConfigureAwait start");
                // Awaits the field as it stands now, which after the swap above is the fresh
                // source.
                await _tcs.Task.ConfigureAwait(false);
                Log.Info("SC_CSAPI", "ConnectAsync Exit");
                // Result no longer blocks after the await, and a faulted task would already have
                // thrown at the await.
                return _tcs.Task.Result;
            }
            catch (Exception ex)
            {
                Log.Error("SC_CSAPI", ex.Message);
                // With _needTask cleared, a callback that arrives after this failure raises
                // ConnectionChanged but touches no task.
                _needTask = false;
                throw SmartThingsClientError.GetException((int)SmartThingsClientErrorCode.ErrorOperationFailed);
            }
        }

        /// <summary>
        /// Asks the agent to disconnect and then zeroes the stored handle. The cache is not touched
        /// here; it is dropped only if the agent later reports a status other than Connected.
        /// </summary>
        public static void Disconnect()
        {
            Log.Info("SC_CSAPI", "Disconnect called ");

            // A handle already marked invalid fails with OperationFailed before any native call is
            // made.
            if (SmartThingsClientHandle.Instance.IsInvalid)
            {
                Log.Error("SC_CSAPI", "handle is already invalid");
                throw SmartThingsClientError.GetException((int)SmartThingsClientErrorCode.ErrorOperationFailed);
            }

            int ret = Interop.SmartThingsClient.Disconnect(SmartThingsClientHandle.Instance.Handle);

            if (ret != 0)
            {
                Log.Error("SC_CSAPI", "Failed to Disconnect");

                // Error codes collapse to two: OutOfMemory and ConnectionClosed both become
                // ConnectionClosed, and every other code becomes OperationFailed. On either path
                // the stored handle is not zeroed.
                if (ret == (int)SmartThingsClientErrorCode.ErrorOutOfMemory
                    || ret == (int)SmartThingsClientErrorCode.ErrorConnectionClosed)
                {
                    throw SmartThingsClientError.GetException((int)SmartThingsClientErrorCode.ErrorConnectionClosed);
                }
                else
                {
                    throw SmartThingsClientError.GetException((int)SmartThingsClientErrorCode.ErrorOperationFailed);
                }
            }
            SmartThingsClientHandle.Instance.Handle = IntPtr.Zero;
        }

        /// <summary>
        /// The list getters read only the local InstanceManager cache, never the agent directly.
        /// Each one catches any exception, including the one from a null _instance before connect,
        /// logs it and rethrows it through SmartThingsClientError.
        /// </summary>
        public static IEnumerable<Device> GetDevices()
        {
            try
            {
                return _instance.GetDevices();
            }
            catch (Exception ex)
            {
                Log.Error("SC_CSAPI", "Failed to GetDevices");

                throw SmartThingsClientError.GetException(ex);
            }
        }

        public static Device GetDevice(string deviceId)
        {
            try
            {
                return _instance.GetDevice(deviceId);
            }
            catch (Exception ex)
            {
                Log.Error("SC_CSAPI", "Failed to GetDevice");

                throw SmartThingsClientError.GetException(ex);
            }
        }

        /// <summary>
        /// Same cache read as GetDevices, except that the log line also carries the exception
        /// message.
        /// </summary>
        public static IEnumerable<Group> GetGroups()
        {
            try
            {
                return _instance.GetGroups();
            }
            catch (Exception ex)
            {
                Log.Error("SC_CSAPI", "Failed to GetGroups [" + ex.Message + "]");

                throw SmartThingsClientError.GetException(ex);
            }
        }

        public static Group GetGroup(string groupId)
        {
            try
            {
                return _instance.GetGroup(groupId);
            }
            catch (Exception ex)
            {
                Log.Error("SC_CSAPI", "Failed to GetGroup");

                throw SmartThingsClientError.GetException(ex);
            }
        }

        public static IEnumerable<Subgroup> GetAllSubgroups()
        {
            try
            {
                return _instance.GetAllSubgroups();
            }
            catch (Exception ex)
            {
                Log.Error("SC_CSAPI", "Failed to GetAllSubgroups");

                throw SmartThingsClientError.GetException(ex);
            }
        }

        /// <summary>
        /// Subgroups of one group, from the same cache; what an unknown groupId yields is decided
        /// inside InstanceManager.
        /// </summary>
        public static IEnumerable<Subgroup> GetSubgroups(string groupId)
        {
            try
            {
                return _instance.GetSubgroups(groupId);
            }
            catch (Exception ex)
            {
                Log.Error("SC_CSAPI", "Failed to GetSubgroups");

                throw SmartThingsClientError.GetException(ex);
            }
        }

        public static Subgroup GetSubgroup(string subgroupId)
        {
            try
            {
                return _instance.GetSubgroup(subgroupId);
            }
            catch (Exception ex)
            {
                Log.Error("SC_CSAPI", "Failed to GetSubgroup");

                throw SmartThingsClientError.GetException(ex);
            }
        }

        public static IEnumerable<Scene> GetScenes()
        {
            try
            {
                return _instance.GetScenes();
            }
            catch (Exception ex)
            {
                Log.Error("SC_CSAPI", "Failed to GetScenes");

                throw SmartThingsClientError.GetException(ex);
            }
        }


        public static Scene GetScene(string sceneId)
        {
            try
            {
                return _instance.GetScene(sceneId);
            }
            catch (Exception ex)
            {
                Log.Error("SC_CSAPI", "Failed to GetScene");

                throw SmartThingsClientError.GetException(ex);
            }
        }

        /// <summary>
        /// Unlike the list getters, this asks the agent on every call and uses only the stored
        /// handle, not the cache.
        /// </summary>
        public static string GetUIMetadata(string vid)
        {
            string uiMetaData = string.Empty;
            int ret = Interop.SmartThingsClient.GetUIMetadata(SmartThingsClientHandle.Instance.Handle, vid, out uiMetaData);

            if (ret != 0)
            {
                Log.Error("SC_CSAPI", "Failed to get ui metadata");

                throw SmartThingsClientError.GetException(ret);
            }
            return uiMetaData;
        }

        /// <summary>
        /// Asks the agent to refresh, then empties the local device, group and scene caches so
        /// stale entries are not served. The caches are emptied only after the native call
        /// succeeds, and _instance is dereferenced directly, so a prior ConnectAsync must have
        /// created it.
        /// </summary>
        public static void RefreshDeviceInformation()
        {
            int ret = Interop.SmartThingsClient.RefreshDeviceInformation(SmartThingsClientHandle.Instance.Handle);
            if (ret != 0)
            {
                Log.Error("SC_CSAPI", "Failed to Refresh Device Information");

                throw SmartThingsClientError.GetException(ret);
            }
            _instance.RemoveAllDevices();
            _instance.RemoveAllGroups();
            _instance.RemoveAllScenes();
        }

        /// <summary>
        /// Registers push settings with the agent and sets the delegate that later reports the
        /// outcome through ThirdPartyNotificationChanged. The method returns once the request is
        /// accepted and does not wait for that result.
        /// </summary>
        public static void SetThirdPartyNotification(string pushProvider, string pushRegId, string appId, string locale)
        {
            // The field keeps this delegate reachable after the method returns, while the agent
            // may still call it; a second call replaces it.
            _thirdPartyNotificationCallback = (result, userDate) =>
            {
                ThirdPartyNotificationEventArgs e = new ThirdPartyNotificationEventArgs();
                e.Result = result;
                _thirdPartyNotification?.Invoke(null, e);
            };

            int ret = Interop.SmartThingsClient.SetThirdPartyNotification(SmartThingsClientHandle.Instance.Handle, pushProvider, pushRegId, appId, locale, _thirdPartyNotificationCallback, IntPtr.Zero);

            if (ret != 0)
            {
                Log.Error("SC_CSAPI", "Failed to set Third Party Notification");

                throw SmartThingsClientError.GetException(ret);
            }
        }

        /// <summary>
        /// Starts an asynchronous token request. The answer arrives only as a
        /// SHPDevicePeerTokenReceived event, which carries the device id, token and setup flag from
        /// the callback.
        /// </summary>
        public static void GetSHPDevicePeerToken(string deviceId)
        {
            _shpDevicePeerTokenCallback = (result, deviceID, shpDeviceToken, isSetup,userData) =>
            {
                SHPDevicePeerTokenEventArgs e = new SHPDevicePeerTokenEventArgs();
                e.DeviceId = deviceID;
                e.SHPDeviceToken = shpDeviceToken;
                e.IsSetup = isSetup;
                _shpDevicePeerToken?.Invoke(null, e);
            };

            int ret = Interop.SmartThingsClient.GetSHPDevicePeerToken(SmartThingsClientHandle.Instance.Handle, deviceId, _shpDevicePeerTokenCallback, IntPtr.Zero);
            if (ret != 0)
            {
                Log.Error("SC_CSAPI", "Failed to get SHP device peer token");

                throw SmartThingsClientError.GetException(ret);
            }
        }

        /// <summary>
        /// Requests files for a device resource and returns at once. The files arrive in the
        /// callback, which copies every entry out of native memory, raises FileReceived with the
        /// whole list and then destroys the native file handle.
        /// </summary>
        public static void GetFiles(string deviceId, string resourceUri, string queryId)
        {
            _receivedFileCallback = (result, fileHandle, filesCnt, ocfErrorCode, userData) =>
            {
                Log.Error("SC_CSAPI", "GetFiles received callback");
                // A failing result is only logged. No FileReceived is raised, and fileHandle is
                // neither read nor destroyed on this path.
                if (result != 0)
                {
                    Log.Error("SC_CSAPI", "Failed to get files");
                    return;
                }
                int ret = 0;
                List<TransferFileData> transferFiles = new List<TransferFileData>();
                // filesCnt entries are read through the same fileHandle. A non-zero code from any
                // entry destroys the handle and drops the entries already copied, so handlers get
                // nothing.
                for (int i = 0; i< filesCnt; i++)
                {
                    string fileName = string.Empty;
                    IntPtr fileData = IntPtr.Zero;
                    int fullFileSize = 0;
                    ret = Interop.SmartThingsClient.FileGetDetails(fileHandle, out fileName, out fileData, out fullFileSize);
                    if (ret != 0)
                    {
                        Log.Error("SC_CSAPI", "Failed to get files");
                        Interop.SmartThingsClient.FileDestroy(fileHandle);
                        return;
                    }
                    // Copying into a managed array before FileDestroy runs means the event args
                    // keep no pointer into the native file data.
                    byte[] fileContent = new byte[fullFileSize];
                    // Marshal.Copy is skipped for size 0, which leaves an empty array. For
                    // example, sizes 3 and 0 give one entry with 3 bytes and one with 0 bytes.
                    if (fullFileSize > 0)
                        Marshal.Copy(fileData, fileContent, 0, fullFileSize);
                    TransferFileData single = new TransferFileData(fileName, fileContent, fullFileSize);
                    transferFiles.Add(single);
                }

                FileEventArgs e = new FileEventArgs(transferFiles);
                _receivedFile?.Invoke(null, e);
                // Destroyed only after all handlers have returned; by then the handlers hold
                // managed copies of the data.
                Interop.SmartThingsClient.FileDestroy(fileHandle);
                return;
            };

            int ret = Interop.SmartThingsClient.GetFiles(SmartThingsClientHandle.Instance.Handle, deviceId, resourceUri, queryId, _receivedFileCallback, IntPtr.Zero);
            if (ret != 0)
            {
                // FileAlreadyExist is not an error to the caller. FileReceived fires at once with
                // one entry that has an empty name, no data and size 0, and no exception
                // is thrown.
                if (ret == (int)SmartThingsClientErrorCode.ErrorFileAlreadyExist)
                {
                    List<TransferFileData> filesInfo = new List<TransferFileData>();
                    TransferFileData xfd = new TransferFileData("", new byte[0], 0);
                    filesInfo.Add(xfd);
                    FileEventArgs e = new FileEventArgs(filesInfo);
                    _receivedFile?.Invoke(null, e);
                    return;
                }
                // Any other failing code throws, and no event fires.
                Log.Error("SC_CSAPI", "Failed to get files");
                throw SmartThingsClientError.GetException(ret);
            }
        }

        /// <summary>
        /// Awaits the agent's single answer to an accessory list request and returns it as a
        /// string, or throws using the callback's error code.
        /// </summary>
        public static async Task<string> GetAccessoryListAsync()
        {
            Log.Info("SC_CSAPI","GetAccessoryListAsync called ");
            var tcs = new TaskCompletionSource<string>();
            // An overlapping call replaces the static field, so each delegate is also held by its
            // own handle until the agent answers it.
            GCHandle callbackHandle = default;
            // The lambda captures its own tcs and callbackHandle, so overlapping calls each
            // complete their own task even though the field is overwritten.
            _accessoryListCallback = (result, accessoryList, userData) =>
            {
                // Freed at the start of the answer, so each request's delegate stays pinned from
                // before the native call until its callback runs.
                callbackHandle.Free();
                if (result != 0)
                {
                    tcs?.SetException(SmartThingsClientError.GetException(result));
                }
                else
                {
                    tcs?.SetResult(accessoryList);
                }
            };

            // Allocated before the native call so the delegate is held even if the agent answers
            // before GetAccessoryList returns.
            callbackHandle = GCHandle.Alloc(_accessoryListCallback);
            int ret = Interop.SmartThingsClient.GetAccessoryList(SmartThingsClientHandle.Instance.Handle, _accessoryListCallback, IntPtr.Zero);
            if (ret != 0)
            {
                Log.Error("SC_CSAPI", "Failed to get accessory list");
                // No callback will come on this path, so the handle is released here instead of in
                // the lambda.
                callbackHandle.Free();

                throw SmartThingsClientError.GetException(ret);
            }
            await tcs.Task.ConfigureAwait(false);
            return tcs.Task.Result;
        }

        /* App Launch Condition */

        public static void AddAppLaunchCondition(AppLaunchCondition condition)
        {
            Log.Debug("SC_CSAPI", "AddAppLaunchCondition..");
            // condition.SetCondition runs first and must return ErrorNone before condition.Handle
            // is passed to the agent.
            int ret = condition.SetCondition();
            if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
            {
                Log.Error("SC_CSAPI", "Failed to add app launch condition");
                throw SmartThingsClientError.GetException(ret);
            }

            ret = Interop.SmartThingsClient.AddAppLaunchCondition(SmartThingsClientHandle.Instance.Handle, condition.Handle);
            if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
            {
                Log.Error("SC_CSAPI", "Failed to add app launch condition");
                throw SmartThingsClientError.GetException(ret);
            }
        }

        public static void RemoveAppLaunchCondition(AppLaunchCondition condition)
        {
            Log.Debug("SC_CSAPI", "RemoveAppLaunchCondition");
            // Same two-step order as AddAppLaunchCondition: SetCondition must succeed before the
            // handle is passed to the agent.
            int ret = condition.SetCondition();
            if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
            {
                Log.Error("SC_CSAPI", "Failed to remove app launch condition");
                throw SmartThingsClientError.GetException(ret);
            }

            ret = Interop.SmartThingsClient.RemoveAppLaunchCondition(SmartThingsClientHandle.Instance.Handle, condition.Handle);
            if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
            {
                Log.Error("SC_CSAPI", "Failed to remove app launch condition");
                throw SmartThingsClientError.GetException(ret);
            }
        }

        public static bool IsAppLaunchConditionAdded(AppLaunchCondition condition)
        {
            Log.Debug("SC_CSAPI", "IsAppLaunchConditionAdded");
            // The flag is returned only after both calls succeed; any failure throws instead of
            // answering false.
            bool isAdded = false;
            int ret = condition.SetCondition();
            if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
            {
                Log.Error("SC_CSAPI", "Failed to check app launch condition added");
                throw SmartThingsClientError.GetException(ret);
            }

            ret = Interop.SmartThingsClient.IsAppLaunchConditionAdded(SmartThingsClientHandle.Instance.Handle, condition.Handle, out isAdded);
            if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
            {
                Log.Error("SC_CSAPI", "Failed to check app launch condition added");
                throw SmartThingsClientError.GetException(ret);
            }
            return isAdded;
        }

        /// <summary>
        /// Reads every stored launch condition from the agent. The native call yields an array of
        /// length pointers, which are copied into itemArray and read one by one, each property
        /// through AppLaunchConditionGetString. A failed read of any property except the bundle
        /// aborts the whole call with an exception.
        /// </summary>
        public static IEnumerable<AppLaunchCondition> GetAllAppLaunchCondition()
        {
            Log.Debug("SC_CSAPI", "Get All Launch Condition");
            List<AppLaunchCondition> launchConditionList = new List<AppLaunchCondition>();

            IntPtr array = IntPtr.Zero;
            int length = 0;
            int ret = Interop.SmartThingsClient.GetAllAppLaunchCondition(SmartThingsClientHandle.Instance.Handle, out array, out length);
            if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
            {
                Log.Error("SC_CSAPI", "Failed to get all app launch conditions");
                throw SmartThingsClientError.GetException(ret);
            }

            IntPtr[] itemArray = new IntPtr[length];

            try
            {
                // Copies length pointer-sized entries out of the native array; a copy failure is
                // rethrown through SmartThingsClientError.
                Marshal.Copy(array, itemArray, 0, length);
            }
            catch (Exception e)
            {
                Log.Error("SC_CSAPI", e.Message);
                throw SmartThingsClientError.GetException(e);
            }

            for (int i = 0; i < length; i++)
            {
                // A new managed object is built for each entry. Only the string properties are
                // copied into it; the native entry pointer itself is not stored.
                AppLaunchCondition condition = new AppLaunchCondition();

                string appId = string.Empty;
                ret = Interop.SmartThingsClient.AppLaunchConditionGetString(itemArray[i], (int)AppConditionProperty.AppId, out appId);
                if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
                {
                    Log.Error("SC_CSAPI", "Fail to get app id");
                    throw SmartThingsClientError.GetException(ret);
                }
                condition.AppId = appId;

                string deviceId = string.Empty;
                ret = Interop.SmartThingsClient.AppLaunchConditionGetString(itemArray[i], (int)AppConditionProperty.DeviceId, out deviceId);
                if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
                {
                    Log.Error("SC_CSAPI", "Fail to get device id");
                    throw SmartThingsClientError.GetException(ret);
                }
                condition.DeviceId = deviceId;

                string resourceUri = string.Empty;
                ret = Interop.SmartThingsClient.AppLaunchConditionGetString(itemArray[i], (int)AppConditionProperty.ResourceUri, out resourceUri);
                if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
                {
                    Log.Error("SC_CSAPI", "Fail to get resource uri");
                    throw SmartThingsClientError.GetException(ret);
                }
                condition.ResourceUri = resourceUri;

                string propertyName = string.Empty;
                ret = Interop.SmartThingsClient.AppLaunchConditionGetString(itemArray[i], (int)AppConditionProperty.PropertyName, out propertyName);
                if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
                {
                    Log.Error("SC_CSAPI", "Fail to get property name");
                    throw SmartThingsClientError.GetException(ret);
                }
                condition.PropertyName = propertyName;

                string propertyType = string.Empty;
                ret = Interop.SmartThingsClient.AppLaunchConditionGetString(itemArray[i], (int)AppConditionProperty.PropertyType, out propertyType);
                if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
                {
                    Log.Error("SC_CSAPI", "Fail to get property type");
                    throw SmartThingsClientError.GetException(ret);
                }
                condition.PropertyType = propertyType;

                string propertyValue = string.Empty;
                ret = Interop.SmartThingsClient.AppLaunchConditionGetString(itemArray[i], (int)AppConditionProperty.PropertyValue, out propertyValue);
                if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
                {
                    Log.Error("SC_CSAPI", "Fail to get property value");
                    throw SmartThingsClientError.GetException(ret);
                }
                condition.PropertyValue = propertyValue;

                string bundle = string.Empty;
                // A failed bundle read is only logged, and the entry is still added to the list.
                ret = Interop.SmartThingsClient.AppLaunchConditionGetString(itemArray[i], (int)AppConditionProperty.BundleJson, out bundle);
                if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
                {
                    Log.Error("SC_CSAPI", "Fail to get property value");
                    condition.Bundle = string.Empty;
                }
                condition.Bundle = bundle;
                launchConditionList.Add(condition);
            }

            return launchConditionList;
        }

        /// <summary>
        /// Builds three forwarding lambdas that map InstanceManager group, device and scene
        /// notifications onto one SmartThingsClientEvent shape (event type, notification type, id),
        /// and attaches them to the current _instance.
        /// </summary>
        internal static void RegisterEvent()
        {
            _groupEvent = (sender, e) =>
            {
                // Group is the default, so a GroupType other than Group or SubGroup is still
                // reported as a Group event.
                EventType eventType = EventType.Group;
                if (e.GroupType == GroupType.Group)
                {
                    eventType = EventType.Group;
                }
                else if(e.GroupType == GroupType.SubGroup)
                {
                    eventType = EventType.Subgroup;
                }

                SmartThingsClientEventArgs ee = new SmartThingsClientEventArgs();
                ee.EventType = eventType;
                ee.NotificationType = e.NotificationType;
                ee.Id = e.GroupId;
                _smartThingsClientEvent?.Invoke(null, ee);
            };

            _deviceInfoEvent = (sender, e) =>
            {
                SmartThingsClientEventArgs ee = new SmartThingsClientEventArgs();
                ee.EventType = EventType.Device;
                ee.NotificationType = e.NotificationType;
                ee.Id = e.DeviceId;
                _smartThingsClientEvent?.Invoke(null, ee);
            };

            _sceneInfoEvent = (sender, e) =>
            {
                SmartThingsClientEventArgs ee = new SmartThingsClientEventArgs();
                ee.EventType = EventType.Scene;
                ee.NotificationType = e.NotificationType;
                ee.Id = e.SceneId;
                _smartThingsClientEvent?.Invoke(null, ee);
            };

            try
            {
                // This dereferences _instance, so with no instance the resulting exception is
                // caught and rethrown through SmartThingsClientError; the lambdas have already
                // been assigned by then.
                _instance.GroupListUpdated += _groupEvent;
                _instance.DeviceDetailUpdated += _deviceInfoEvent;
                _instance.SceneListUpdated += _sceneInfoEvent;
            }
            catch (Exception e)
            {
                Log.Error("SC_CSAPI",
                        "Failed to add update events");

                throw SmartThingsClientError.GetException(e);
            }
        }

        /// <summary>
        /// Detaches whatever lambdas the fields hold now from the current _instance; lambdas
        /// attached to an earlier instance stay there. Removing a null or unattached delegate from
        /// an event changes nothing.
        /// </summary>
        internal static void UnRegisterEvent()
        {
            try
            {
                _instance.GroupListUpdated -= _groupEvent;
                _instance.DeviceDetailUpdated -= _deviceInfoEvent;
                _instance.SceneListUpdated -= _sceneInfoEvent;
            }
            catch (Exception e)
            {
                Log.Error("SC_CSAPI",
                        "Failed to remove update events");

                throw SmartThingsClientError.GetException(e);
            }
        }

        /// <summary>
        /// Asks the agent to move the given devices into a group and subgroup, then waits up to 10
        /// seconds for its answer. A non-zero answer is thrown with that code, and a timeout
        /// surfaces as a canceled task.
        /// </summary>
        public static async Task MoveDevicesAsync(IEnumerable<string> devicesIds, string groupId, string subgroupId)
        {
            Log.Info("SC_CSAPI", "Move Devices");
            var tcs = new TaskCompletionSource<int>();
            // The timer starts here, so the 10000 ms budget covers the native call as well as the
            // wait.
            var cts = new System.Threading.CancellationTokenSource(10000);
            if (devicesIds == null)
            {
                throw new ArgumentNullException(nameof(devicesIds));
            }

            // On timeout the await below throws TaskCanceledException, which this method passes on
            // without converting it.
            cts.Token.Register(() => tcs.TrySetCanceled());
            // An overlapping call replaces the static field, so each delegate is also held by its
            // own handle until the agent answers it.
            GCHandle callbackHandle = default;
            // Captures its own tcs and callbackHandle, so overlapping moves each complete their
            // own task.
            _moveDevicesCallback = (result, userData) =>
            {
                callbackHandle.Free();
                Log.Info("SC_CSAPI", "Enter MoveDevicesCallback");
                try
                {
                    if(result == (int)SmartThingsClientErrorCode.ErrorNone)
                    {
                        Log.Info("SC_CSAPI", "Success to move devices [" + result +"]");
                    }
                    else
                    {
                        Log.Info("SC_CSAPI", "Fail to move devices [" + result + "]");
                    }
                    // The task completes normally for any result code; a non-zero result is thrown
                    // after the await. TrySetResult does nothing if the timeout has already canceled
                    // the task.
                    tcs.TrySetResult(result);
                }
                catch (Exception e)
                {
                    Log.Error("SC_CSAPI", "Exception caught : [" + e.Message +"]");
                    tcs.SetException(SmartThingsClientError.GetException(e));
                }
            };
            callbackHandle = GCHandle.Alloc(_moveDevicesCallback);
            // devicesIds is enumerated twice, once by ToArray and once by Count, so a lazily built
            // sequence is evaluated both times. For ["a","b"] the agent gets a two-element array
            // and a count of 2.
            int ret = Interop.SmartThingsClient.MoveDevices(SmartThingsClientHandle.Instance.Handle,
                                                    devicesIds.ToArray(),
                                                    devicesIds.Count(),
                                                    groupId,
                                                    subgroupId,
                                                    _moveDevicesCallback,
                                                    IntPtr.Zero);
            if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
            {
                Log.Error("SC_CSAPI",
                    "Failed to call the MoveDevices method [" + ret + "]");

                // The handle is freed and the timer source disposed before throwing because no
                // answer comes and the await below is never reached on this path.
                callbackHandle.Free();
                cts.Dispose();
                throw SmartThingsClientError.GetException(ret);
            }

            // Example: an answer of 0 returns normally, while any non-zero code c completes the
            // task with c and is then thrown as SmartThingsClientError.GetException(c).
            int result = await tcs.Task.ConfigureAwait(false);
            cts.Dispose();
            if (result != (int)SmartThingsClientErrorCode.ErrorNone)
            {
                throw SmartThingsClientError.GetException(result);
            }
        }
    }
}
