/*
 * Declares the P/Invoke entry points into the native SmartThings client library named by
 * Libraries.SmartThingsClientPath. Each entry point returns an int status code that can be
 * compared with SmartThingsClientErrorCode.ErrorNone or turned into an exception by
 * SmartThingsClientError.GetException(int). Connect yields the client pointer that most other
 * calls take as their first argument, and Disconnect, reached from
 * SmartThingsClientHandle.ReleaseHandle, hands that pointer back. Lists and details come back as
 * native pointers plus counts, read through getters that take int property ids and paired with
 * Destroy functions. Asynchronous results arrive through the delegates declared in the Types file,
 * each ending with an IntPtr userData parameter.
 */
using System;
using System.Runtime.InteropServices;

internal static partial class Interop
{
    internal static partial class SmartThingsClient
    {
        /// <summary>
        /// The client pointer comes back through the out parameter, and the delegate reports result
        /// and connection state as ints. The native side may call the delegate after Connect
        /// returns, but the marshaller keeps it alive only for the length of this call, so the
        /// caller must hold its own reference to it.
        /// </summary>
        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_connect")]
        internal static extern int Connect(out IntPtr handle, ConnectionStateCallBack cb, IntPtr userData);

        /// <summary>
        /// Takes the pointer Connect produced. SmartThingsClientHandle.ReleaseHandle calls this and
        /// treats any result other than ErrorNone (0) as a failed release.
        /// </summary>
        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_disconnect")]
        internal static extern int Disconnect(IntPtr handle);

        /// <summary>
        /// Each Set*CB here takes the client pointer, a delegate and userData, and its Unset
        /// partner takes only the pointer. The delegate needs a managed reference held until the
        /// Unset call, or the garbage collector may reclaim it while native code still holds its
        /// function pointer.
        /// </summary>
        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_set_sign_in_state_changed_cb")]
        internal static extern int SetSignInStateChangeCB(IntPtr handle, SignInStateChangedCallBack cb, IntPtr userData);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_unset_sign_in_state_changed_cb")]
        internal static extern int UnsetSignInStateChangeCB(IntPtr handle);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_set_ui_metadata_updated_cb")]
        internal static extern int SetUIMetadataUpdatedCB(IntPtr handle, UIMetadataUpdatedCallBack cb, IntPtr userData);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_unset_ui_metadata_updated_cb")]
        internal static extern int UnsetUIMetadataUpdatedCB(IntPtr handle);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_is_signed_in")]
        internal static extern int IsSignedIn(IntPtr handle, out bool isSignedIn);

        /// <summary>
        /// For every out string in this class, the marshaller copies the returned native text into
        /// a managed string and frees the native buffer with the platform free routine. The in
        /// string vid is marshalled as a native string for the length of the call.
        /// </summary>
        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_get_ui_metadata")]
        internal static extern int GetUIMetadata(IntPtr handle, string vid, out string uiMetadata);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_get_access_token")]
        internal static extern int GetAccessToken(IntPtr handle, out string accessToken);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_get_device_id")]
        internal static extern int GetDeviceId(IntPtr handle, out string deviceId);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_refresh_device_information")]
        internal static extern int RefreshDeviceInformation(IntPtr handle);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_get_connected_user_id")]
        internal static extern int GetConnectedUserId(IntPtr handle, out string userId);

        /// <summary>
        /// clientState is a raw int. The public ClientState enum spans 0 (NetworkDisabled) to 3
        /// (Connected), so turning this value into that type is a cast.
        /// </summary>
        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_get_state")]
        internal static extern int GetClientState(IntPtr handle, out int clientState);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_set_device_list_updated_cb")]
        internal static extern int SetDeviceListUpdatedCB(IntPtr handle, DeviceListUpdatedCallback cb, IntPtr userData);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_unset_device_list_updated_cb")]
        internal static extern int UnsetDeviceListUpdatedCB(IntPtr handle);

        /// <summary>
        /// Returns a native pointer and an int length with no marshalling of the elements.
        /// DeviceGetString, DeviceGetStringArray and DeviceDestroy take a pointer of the same name.
        /// </summary>
        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_get_device_list")]
        internal static extern int GetDeviceList(IntPtr handle, out IntPtr devicesHandle, out int deviceSize);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_device_destroy")]
        internal static extern int DeviceDestroy(IntPtr devicesHandle);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_device_get_string")]
        internal static extern int DeviceGetString(IntPtr devicesHandle, int propertyId, out string value);

        /// <summary>
        /// Array getters like this one return a raw pointer and an unsigned count instead of a
        /// marshalled string[], so the caller walks the native memory itself. The list getters, by
        /// contrast, report their sizes as signed ints.
        /// </summary>
        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_device_get_string_array")]
        internal static extern int DeviceGetStringArray(IntPtr devicesHandle, int propertyId, out IntPtr array, out uint arraySize);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_set_device_detail_list_updated_cb")]
        internal static extern int SetDeviceDetailListUpdatedCB(IntPtr handle, DeviceDetailListUpdatedCallback cb, IntPtr userData);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_unset_device_detail_list_updated_cb")]
        internal static extern int UnsetDeviceDetailListUpdatedCB(IntPtr handle);

        /// <summary>
        /// GetDeviceDetailList returns many details at once with a count, while GetDeviceDetail
        /// looks one up by device id. The DeviceDetailGet* functions take a plain int propertyId,
        /// so a DeviceDetailProperty value such as Name (2) or ResourceCount (12) has to be cast.
        /// </summary>
        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_get_device_detail_list")]
        internal static extern int GetDeviceDetailList(IntPtr handle, out IntPtr deviceDetailListHandle, out int deviceDetailListSize);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_get_device_detail")]
        internal static extern int GetDeviceDetail(IntPtr handle, string deviceId,  out IntPtr deviceDetailHandle);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_device_detail_destroy")]
        internal static extern int DeviceDetailDestroy(IntPtr deviceDetailHandle);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_device_detail_get_int")]
        internal static extern int DeviceDetailGetInt(IntPtr deviceDetailHandle, int propertyId, out int value);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_device_detail_get_string")]
        internal static extern int DeviceDetailGetString(IntPtr deviceDetailHandle, int propertyId, out string value);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_device_detail_get_string_array")]
        internal static extern int DeviceDetailGetStringArray(IntPtr deviceDetailHandle, int propertyId, out IntPtr array, out uint arraySize);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_set_group_list_updated_cb")]
        internal static extern int SetGroupListUpdatedCB(IntPtr handle, GroupListUpdatedCallback cb, IntPtr userData);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_unset_group_list_updated_cb")]
        internal static extern int UnsetGroupListUpdatedCB(IntPtr handle);

        /// <summary>
        /// groupType is a plain int, and GroupType defines Group as 1 and SubGroup as 2. The group
        /// getters below also take an int, such as a cast GroupProperty.DeviceIdArray (7) for
        /// GroupGetStringArray.
        /// </summary>
        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_get_group_list")]
        internal static extern int GetGroupList(IntPtr handle, int groupType, out IntPtr groupsHandle, out int groupSize);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_get_group")]
        internal static extern int GetGroup(IntPtr handle, string groupId, out IntPtr groupHandle);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_group_destroy")]
        internal static extern int GroupDestroy(IntPtr groupHandle);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_group_get_string")]
        internal static extern int GroupGetString(IntPtr groupHandle, int propertyId, out string value);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_group_get_string_array")]
        internal static extern int GroupGetStringArray(IntPtr groupHandle, int propertyId, out IntPtr array, out uint arraySize);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_set_scene_list_updated_cb")]
        internal static extern int SetSceneListUpdatedCB(IntPtr handle, SceneListUpdatedCallback cb, IntPtr userData);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_unset_scene_list_updated_cb")]
        internal static extern int UnsetSceneListUpdatedCB(IntPtr handle);

        /// <summary>
        /// Scenes have only a string getter, and SceneProperty holds just Id (0) and SceneJson (1).
        /// </summary>
        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_get_scene_list")]
        internal static extern int GetSceneList(IntPtr handle, out IntPtr scenesHandle, out int sceneSize);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_get_scene")]
        internal static extern int GetScene(IntPtr handle, string sceneId, out IntPtr sceneHandle);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_scene_destroy")]
        internal static extern int SceneDestroy(IntPtr sceneHandle);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_scene_get_string")]
        internal static extern int SceneGetString(IntPtr sceneHandle, int propertyId, out string value);

        /// <summary>
        /// The outcome arrives later through SceneResultCallback with a result code, the scene id,
        /// rcsRep text and ocfErrorCode. The same delegate-lifetime rule as for the Set*CB calls
        /// applies.
        /// </summary>
        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_do_scene")]
        internal static extern int DoScene(IntPtr handle, string sceneId, SceneResultCallback cb, IntPtr userData);

        /// <summary>
        /// pluginCallbackName is passed in, and a parameter of the same name appears on
        /// SubscribeCallback. Unsubscribe takes the same deviceId and resUris pair without a
        /// callback.
        /// </summary>
        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_subscribe")]
        internal static extern int Subscribe(IntPtr handle, string deviceId, string resUris, string pluginCallbackName, SubscribeCallback cb, IntPtr userData);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_unsubscribe")]
        internal static extern int Unsubscribe(IntPtr handle, string deviceId, string resUris);

        /// <summary>
        /// Start and stop pair on deviceId alone. MonitoringCloudDeviceStateCallback reports the
        /// state as an int, which the public CloudDeviceState enum lists as 0 to 2.
        /// </summary>
        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_start_monitoring_cloud_device_state")]
        internal static extern int StartMonitoringCloudDeviceState(IntPtr handle, string deviceId, string pluginCallbackName, MonitoringCloudDeviceStateCallback cb, IntPtr userData);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_stop_monitoring_cloud_device_state")]
        internal static extern int StopMonitoringCloudDeviceState(IntPtr handle, string deviceId);

        /// <summary>
        /// Get and set of the representation share RemoteRepresentationCallback, and get and set of
        /// attributes share RemoteAttributesCallback, so one handler can serve both directions. The
        /// set variants add the value or attr text before rcsQueryParam.
        /// </summary>
        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_get_remote_representation")]
        internal static extern int GetRemoteRepresentation(IntPtr handle, string deviceId, string resUri, string rcsQueryParam, string pluginCallbackName, RemoteRepresentationCallback cb, IntPtr userData);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_set_remote_representation")]
        internal static extern int SetRemoteRepresentation(IntPtr handle, string deviceId, string resUri, string value, string rcsQueryParam, string pluginCallbackName, RemoteRepresentationCallback cb, IntPtr userData);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_get_remote_attributes")]
        internal static extern int GetRemoteAttributes(IntPtr handle, string deviceId, string resUri, string rcsQueryParam, string pluginCallbackName, RemoteAttributesCallback cb, IntPtr userData);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_set_remote_attributes")]
        internal static extern int SetRemoteAttributes(IntPtr handle, string deviceId, string resUri, string attr, string rcsQueryParam, string pluginCallbackName, RemoteAttributesCallback cb, IntPtr userData);

        /// <summary>
        /// Both of these report asynchronously. The migration delegate gets only a bool, while the
        /// peer-token delegate also gets deviceId, the token text and an isSetup flag.
        /// </summary>
        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_activate_shp_migration")]
        internal static extern int ActivateSHPMigration(IntPtr handle, ActivateSHPMigrationCallback cb, IntPtr userData);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_get_shp_device_peer_token")]
        internal static extern int GetSHPDevicePeerToken(IntPtr handle, string deviceId, SHPDevicePeerTokenCallback cb, IntPtr userData);

        /// <summary>
        /// The four strings are passed as given. ThirdPartyNotificationCallback reports a bool
        /// result, the same type as ThirdPartyNotificationEventArgs.Result.
        /// </summary>
        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_set_third_party_notification")]
        internal static extern int SetThirdPartyNotification(IntPtr handle, string pushProvider, string pushRegId, string appId, string locale, ThirdPartyNotificationCallback cb, IntPtr userData);

        /// <summary>
        /// The URIs come back as a raw pointer plus an int count, unlike the Get*StringArray calls,
        /// which use a uint count.
        /// </summary>
        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_get_resource_uris")]
        internal static extern int GetResourceUris(IntPtr handle, string deviceId, string resType, out IntPtr resourceUrisArray, out int resourceUrisArraySize);

        /// <summary>
        /// FileCallback delivers a fileHandle and filesCnt. FileGetDetails reads name, data pointer
        /// and size from such a handle, and FileDestroy takes the same kind of handle.
        /// </summary>
        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_get_files")]
        internal static extern int GetFiles(IntPtr handle, string deviceId, string resUri, string queryId, FileCallback cb, IntPtr userData);

        /// <summary>
        /// fileData stays a raw pointer and fileSize is the only length reported, so copying the
        /// data out has to be bounded by it.
        /// </summary>
        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_file_get_details")]
        internal static extern int FileGetDetails(IntPtr fileHandle, out string fileName, out IntPtr fileData, out int fileSize);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_file_destroy")]
        internal static extern int FileDestroy(IntPtr fileHandle);

        /// <summary>
        /// The accessory list arrives as a single string in AccessoryListCallback rather than as a
        /// pointer and count.
        /// </summary>
        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_get_accessory_list")]
        internal static extern int GetAccessoryList(IntPtr fileHandle, AccessoryListCallback cb, IntPtr userData);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_set_notification_cb")]
        internal static extern int SetNotificationCB(IntPtr handle, NotificationReceivedCallback cb, IntPtr userData);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_unset_notification_cb")]
        internal static extern int UnsetNotificationCB(IntPtr handle);

        /// <summary>
        /// Add, Remove and IsAppLaunchConditionAdded take the client pointer together with a
        /// condition pointer made by AppLaunchConditionCreate.
        /// </summary>
        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_add_app_launch_condition")]
        internal static extern int AddAppLaunchCondition(IntPtr handle, IntPtr conditionHandle);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_remove_app_launch_condition")]
        internal static extern int RemoveAppLaunchCondition(IntPtr handle, IntPtr conditionHandle);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_is_app_launch_condition_added")]
        internal static extern int IsAppLaunchConditionAdded(IntPtr handle, IntPtr conditionHandle, out bool isAppLaunchAdded);

        /// <summary>
        /// One pointer and an int size cover all conditions returned by this call.
        /// </summary>
        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_get_all_app_launch_conditions")]
        internal static extern int GetAllAppLaunchCondition(IntPtr handle, out IntPtr conditionHandle, out int size);

        /// <summary>
        /// Produces the condition pointer that AppLaunchConditionSetString,
        /// AppLaunchConditionGetString and AppLaunchConditionDestroy take. The set and get
        /// functions address fields with an int index, and AppConditionProperty runs from AppId (0)
        /// to BundleJson (6).
        /// </summary>
        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_app_launch_condition_create")]
        internal static extern int AppLaunchConditionCreate(out IntPtr conditionHandle);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_app_launch_condition_set_string")]
        internal static extern int AppLaunchConditionSetString(IntPtr conditionHandle, int propertyId, string value);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_app_launch_condition_get_string")]
        internal static extern int AppLaunchConditionGetString(IntPtr conditionHandle, int propertyId, out string value);

        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_app_launch_condition_destroy")]
        internal static extern int AppLaunchConditionDestroy(IntPtr conditionHandle);

        /// <summary>
        /// Nick changes and device moves both report only an int result through
        /// DeviceResultCallback.
        /// </summary>
        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_change_device_nick")]
        internal static extern int ChangeDeviceNick(IntPtr handle, string deviceId, string nick, DeviceResultCallback callback, IntPtr userData);

        /// <summary>
        /// deviceIdArray is marshalled as an array of native string pointers, and deviceIdCnt is
        /// passed separately, so it has to equal the array length; for three ids, pass 3.
        /// </summary>
        [DllImport(Libraries.SmartThingsClientPath, EntryPoint = "smartthings_client_move_devices")]
        internal static extern int MoveDevices(IntPtr handle, string[] deviceIdArray, int deviceIdCnt, string groupId, string subgroupId, DeviceResultCallback callback, IntPtr userData);

    }
}
