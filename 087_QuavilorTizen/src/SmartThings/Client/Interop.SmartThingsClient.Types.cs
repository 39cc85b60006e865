/*
 * Holds the native library file name, the unmanaged callback delegate types that the P/Invoke
 * declarations take, and the int-valued property indexes for device details, groups, scenes and
 * app launch conditions. Every delegate is marked Cdecl and ends with an IntPtr userData, matching
 * the userData argument of the calls that take it. The property enums count up from 0 by implicit
 * increments.
 */
using System;
using System.Runtime.InteropServices;

internal static partial class Interop
{
    internal static class Libraries
    {
        /// <summary>
        /// Every DllImport in SmartThingsClient names this constant, so changing it redirects all
        /// native calls at once.
        /// </summary>
        public const string SmartThingsClientPath = "libsmartthings-client.so";
    }

    internal static partial class SmartThingsClient
    {

        /// <summary>
        /// Cdecl makes the function pointer the marshaller builds for each delegate use the C
        /// calling convention. String parameters in these callbacks are copied into managed strings
        /// on entry, so they stay usable after the callback returns.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void ConnectionStateCallBack(int result, int connectionState, IntPtr userData);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void SignInStateChangedCallBack(bool isSignedIn, IntPtr userData);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void UIMetadataUpdatedCallBack(string vid, string uiMetadata, IntPtr userData);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void DeviceListUpdatedCallback(IntPtr devicesHandle, int deviceListSize, IntPtr userData);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void DeviceDetailListUpdatedCallback(IntPtr deviceDetailHandle, int deviceDetailSize, IntPtr userData);

        /// <summary>
        /// notificationType and groupType arrive as plain ints. Mapping them to NotificationType (0
        /// to 6) or GroupType (1 or 2) is a cast left to the receiver.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void GroupListUpdatedCallback(int notificationType, int groupType, IntPtr groupHandle, int groupSize, string groupId, IntPtr userData);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void SceneListUpdatedCallback(int notificationType, IntPtr sceneHandle, int sceneSize, string sceneId, IntPtr userData);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void SubscribeCallback(string deviceId, string resUri, string rcsRep, string rcsDataType, string ocfErrorCode, string pluginCallbackName, IntPtr userData);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void MonitoringCloudDeviceStateCallback(string deviceId, int deviceState, string ocfErrorCode, string pluginCallbackName, IntPtr userData);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void RemoteRepresentationCallback(int result, string rcsRep, string resUri, string rcsDataType, string ocfErrorCode, string pluginCallbackName, IntPtr userData);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void RemoteAttributesCallback(int result, string attr, string resUri, string rcsDataType, string ocfErrorCode, string pluginCallbackName, IntPtr userData);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void ActivateSHPMigrationCallback(bool result, IntPtr userData);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void SHPDevicePeerTokenCallback(int result, string deviceId, string shpDeviceToken, bool isSetup, IntPtr userData);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void ThirdPartyNotificationCallback(bool result, IntPtr userData);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void FileCallback(int result, IntPtr fileHandle, int filesCnt, string ocfErrorCode, IntPtr userData);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void SceneResultCallback(int result, string sceneId, string rcsRep, string ocfErrorCode, IntPtr userData);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void DeviceResultCallback(int result, IntPtr userData);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void NotificationReceivedCallback(string deviceId, string resUri, string rcsRep, IntPtr userData);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void AccessoryListCallback(int result, string accessoryList, IntPtr userData);

    }
}

namespace Quavilor.Tizen.SmartThings.Client
{
    /// <summary>
    /// Values follow declaration order: Id is 0, Name is 2, ResourceCount is 12, UIMetadataVersion
    /// is 15, and MaxDeviceDetailProperty at 16 equals the number of real properties. Inserting a
    /// member shifts every later value.
    /// </summary>
    internal enum DeviceDetailProperty
    {
        Id = 0,
        TypeArray,
        Name,
        Nick,
        Prefix,
        CloudDeviceState,
        Color,
        Locale,
        GroupId,
        FirmwareVersion,
        ManufactureName,
        VendorId,
        ResourceCount,
        ResourceUrisArray,
        ObservableResourceUrisArray,
        UIMetadataVersion,

        MaxDeviceDetailProperty
    };

    /// <summary>
    /// Runs from Id 0 through SubGroupIdArray 9, with MaxGroupProperty at 10 as the count.
    /// </summary>
    internal enum GroupProperty
    {
        Id = 0,
        Name,
        Nick,
        Owner,
        Type,
        BackgroundImage,
        ParentId,
        DeviceIdArray,
        DeviceIdV2Array,
        SubGroupIdArray,

        MaxGroupProperty
    };

    /// <summary>
    /// Only two properties, Id 0 and SceneJson 1, with MaxSceneProperty at 2.
    /// </summary>
    internal enum SceneProperty
    {
        Id = 0,
        SceneJson,

        MaxSceneProperty
    };

    /// <summary>
    /// Runs from AppId 0 to BundleJson 6 and, unlike the enums above, has no Max member to count
    /// with.
    /// </summary>
    internal enum AppConditionProperty
    {
        AppId = 0,
        DeviceId,
        ResourceUri,
        PropertyName,
        PropertyType,
        PropertyValue,
        BundleJson,
    };
}
