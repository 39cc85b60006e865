/*
 * Keeps in-memory caches of SmartThings devices, groups, subgroups and scenes, filled from the
 * native client through Interop.SmartThingsClient and kept current by native update callbacks.
 * Each Get method queries natively only when its cache is empty or lacks the requested id, then
 * answers from the cache. InvalidParameter or PermissionDenied from that query yields null, and
 * any other error code throws. The AddUpdate methods copy native handle arrays into pointer arrays
 * and read each property through typed getters. They then update the cached object found by id or
 * add a new one, except subgroups, which are always rebuilt. The event accessors register native
 * callbacks that change the caches before raising the managed events.
 */
using System;
using System.Collections.Generic;
using Tizen;
using System.Runtime.InteropServices;

namespace Quavilor.Tizen.SmartThings.Client
{
    /// <summary>
    /// Holds the caches and the native callback registrations. Devices use one lock object, groups
    /// and subgroups share another, and scenes use a third; each is taken around list edits and
    /// around the copies returned to callers.
    /// </summary>
    internal class InstanceManager
    {
        /// <summary>
        /// Static, unlike the other lists, so every InstanceManager shares it and the static
        /// FindDevice and SubscribeChanged reach it without an instance; each constructor call
        /// replaces it with a new empty list.
        /// </summary>
        private static List<Device> _devices;
        private List<Group> _groups;
        private List<Subgroup> _subgroups;
        private List<Scene> _scenes;

        /// <summary>
        /// Hold the delegates handed to the native Set...CB calls, so the garbage collector cannot
        /// reclaim a delegate while native code may still call it; each event add overwrites the
        /// field and each remove sets it to null.
        /// </summary>
        private static Interop.SmartThingsClient.DeviceDetailListUpdatedCallback _deviceDetailUpdatedCallback;
        private static Interop.SmartThingsClient.GroupListUpdatedCallback _groupListUpdatedCallback;
        private static Interop.SmartThingsClient.SceneListUpdatedCallback _sceneListUpdatedCallback;

        /// <summary>
        /// Managed subscriber lists, raised from the native callbacks with a null sender after the
        /// caches have been updated.
        /// </summary>
        private event EventHandler<DeviceInfoEventArgs> _deviceDetailUpdated;
        private event EventHandler<GroupInfoEventArgs> _groupListUpdated;
        private event EventHandler<SceneInfoEventArgs> _sceneListUpdated;

        /// <summary>
        /// _groupLockObject guards both _groups and _subgroups, _deviceLockObject guards _devices
        /// and _sceneLockObject guards _scenes.
        /// </summary>
        private object _groupLockObject = new object();
        private object _deviceLockObject = new object();
        private object _sceneLockObject = new object();

        internal InstanceManager()
        {
            Log.Info("SC_CSAPI", "SmartThingsClient InstanceManager");

            _devices = new List<Device>();
            _groups = new List<Group>();
            _subgroups = new List<Subgroup>();
            _scenes = new List<Scene>();
        }

        /// <summary>
        /// Runs on the finalizer thread and empties all caches; because _devices is static, this
        /// also empties the device list seen by any other live instance.
        /// </summary>
        ~InstanceManager()
        {
            Clear();
        }

        /// <summary>
        /// Groups and subgroups are cleared together first, then devices, then scenes; each step
        /// takes its own lock, so the three clears are not one atomic step.
        /// </summary>
        internal void Clear()
        {
            RemoveAllGroups();
            RemoveAllDevices();
            RemoveAllScenes();
        }

        /// <summary>
        /// Lazy fill: the native list query runs only while the cache is empty, so after a fill new
        /// devices arrive only through DeviceDetailUpdated or GetDevice. The result is a copy taken
        /// under the lock, so callers can enumerate it while callbacks edit the cache. Other
        /// failures, including the exception thrown for unexpected native codes, pass through the
        /// catch and are rethrown via SmartThingsClientError.GetException.
        /// </summary>
        internal IEnumerable<Device> GetDevices()
        {
            Log.Debug("SC_CSAPI", "Get devices [" + _devices.Count + "]");

            try {
                if (_devices.Count <= 0)
                {
                    IntPtr deviceDetailHandle = IntPtr.Zero;
                    int deviceDetailSize = 0;
                    // Fills a pointer to an array of deviceDetailSize native detail handles.
                    int ret = Interop.SmartThingsClient.GetDeviceDetailList(SmartThingsClientHandle.Instance.Handle, out deviceDetailHandle, out deviceDetailSize);
                    if (ret == (int)SmartThingsClientErrorCode.ErrorInvalidParameter || ret == (int)SmartThingsClientErrorCode.ErrorPermissionDenied)
                    {
                        Log.Error("SC_CSAPI", "Fail to get device list : " + ret);
                        // These two codes are reported as null instead of an exception; callers
                        // must handle a null sequence.
                        return null;
                    }
                    else if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
                    {
                        Log.Error("SC_CSAPI", "Fail to get device list : " + ret);
                        throw SmartThingsClientError.GetException(ret);
                    }
                    // A native list of zero devices leaves the cache empty, so the next call
                    // queries natively again.
                    if (deviceDetailSize > 0)
                    {
                        string deviceId = string.Empty;
                        // isArray is true because the native list result is an array of handles;
                        // the out id is discarded because it is only set when exactly one device
                        // was read.
                        AddUpdateDeviceDetail(deviceDetailHandle, deviceDetailSize, out deviceId, IntPtr.Zero, true);
                    }
                }

                lock(_deviceLockObject) {
                    return new List<Device>(_devices);
                }
            }
            catch (Exception e)
            {
                Log.Error("SC_CSAPI", e.Message);
                throw SmartThingsClientError.GetException(e);
            }
        }

        /// <summary>
        /// Queries natively only when no cached device has this id; a cache hit returns the cached
        /// object with no refresh. Failures follow the same rules as GetDevices: null for
        /// InvalidParameter or PermissionDenied, otherwise a wrapped exception.
        /// </summary>
        internal Device GetDevice(string deviceId)
        {
            Log.Debug("SC_CSAPI", "Get Device :  " + deviceId);

            try
            {
                if (!_devices.Exists(x => x.Id == deviceId))
                {
                    IntPtr deviceDetailHandle = IntPtr.Zero;
                    int ret = Interop.SmartThingsClient.GetDeviceDetail(SmartThingsClientHandle.Instance.Handle, deviceId, out deviceDetailHandle);
                    if (ret == (int)SmartThingsClientErrorCode.ErrorInvalidParameter || ret == (int)SmartThingsClientErrorCode.ErrorPermissionDenied)
                    {
                        Log.Error("SC_CSAPI", "Fail to get device detail Invalid param");
                        return null;
                    }
                    else if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
                    {
                        Log.Error("SC_CSAPI", "Fail to get device detail");
                        throw SmartThingsClientError.GetException(ret);
                    }

                    string _deviceId = string.Empty;
                    // Size 1 with isArray false: deviceDetailHandle is itself the single detail
                    // handle, not a pointer to an array.
                    AddUpdateDeviceDetail(deviceDetailHandle, 1, out _deviceId, IntPtr.Zero, false);
                }
                // If the native detail had an empty id nothing was cached, and FindDevice then
                // returns a new Device that is not in the list.
                return FindDevice(deviceId);
            }
            catch (Exception e)
            {
                Log.Error("SC_CSAPI", e.Message);
                throw SmartThingsClientError.GetException(e);
            }
        }

        /// <summary>
        /// Static and reads _devices without taking _deviceLockObject. On a miss it returns a new
        /// Device instead of null, and that object is not added to the cache; callers tell hits
        /// from misses by the Id of the result.
        /// </summary>
        internal static Device FindDevice(string deviceId)
        {
            Log.Debug("SC_CSAPI", "Find Device :  " + deviceId);

            var index = _devices.Find(x => x.Id == deviceId);
            if (index != null)
            {
                return index;
            }

            return new Device();
        }

        /// <summary>
        /// Attached to each cached device's InstanceSubscribeChanged. It builds a Resource from the
        /// event, copying only non-empty fields so unset properties keep their defaults, and passes
        /// it to the device's AddResource with the URI and true. If the event's device id is not
        /// cached, FindDevice yields a detached Device and the resource is attached there, not to
        /// anything in the cache.
        /// </summary>
        private static void SubscribeChanged(object sender, InternalSubscribeEventArgs e)
        {
            Log.Info("SC_CSAPI", "SubscribeChanged");

            Device device = FindDevice(e.DeviceId);
            Resource resource = new Resource();
            if (!string.IsNullOrEmpty(e.ResUri))
                resource.Uri = e.ResUri;
            if (!string.IsNullOrEmpty(e.RcsRep))
                resource.Representation = e.RcsRep;
            if (!string.IsNullOrEmpty(e.RcsDataType))
                resource.DataType = e.RcsDataType;
            if (!string.IsNullOrEmpty(e.OcfErrorCode))
                resource.OCFErrorCode = e.OcfErrorCode;
            if (!string.IsNullOrEmpty(e.CallbackName))
                resource.PluginCallbackName = e.CallbackName;
            device.AddResource(resource, e.ResUri, true);
        }

        /// <summary>
        /// Appends under the lock without checking for an entry with the same id; duplicates are
        /// avoided because AddUpdateDeviceDetail calls it only after FindDevice found no cached
        /// device with that id.
        /// </summary>
        internal void AddDeviceList(Device device, string deviceId, bool isExist)
        {
            Log.Debug("SC_CSAPI", "Add Device list :  " + deviceId);

            lock(_deviceLockObject) {
                _devices.Add(device);
            }
        }

        /// <summary>
        /// With isArray true, deviceDetailHandle points to deviceDetailSize pointers that are
        /// copied out. With false it is the only handle, and deviceDetailSize must be at least 1
        /// because slot 0 is written. Each handle with a non-empty id updates the cached Device in
        /// place, or fills a new one and appends it at the end. A native failure throws and stops
        /// the loop: earlier handles stay applied, and the current device is either partly updated
        /// or, if new, not cached.
        /// </summary>
        internal void AddUpdateDeviceDetail(IntPtr deviceDetailHandle, int deviceDetailSize, out string deviceId, IntPtr userData, bool isArray)
        {
            Log.Debug("SC_CSAPI", "Add or Update device detail");

            IntPtr[] deviceDetailList = new IntPtr[deviceDetailSize];
            if (isArray)
            {
                Log.Info("SC_CSAPI", "device detail array");
                Marshal.Copy(deviceDetailHandle, deviceDetailList, 0, deviceDetailSize);
            }
            else
            {
                Log.Info("SC_CSAPI", "device detail handle");
                deviceDetailList[0] = deviceDetailHandle;
            }

            // deviceId stays empty unless the input holds exactly one detail with a non-empty id;
            // for example a size of 3 leaves it empty even when all three ids are read.
            deviceId = string.Empty;
            int ret = (int)SmartThingsClientErrorCode.ErrorNone;
            foreach (IntPtr deviceDetailHndle in deviceDetailList) {
                string _deviceId = string.Empty;
                // The id is read first because it selects the cached object that every later
                // property is written into.
                ret = Interop.SmartThingsClient.DeviceDetailGetString(deviceDetailHndle, (int)DeviceDetailProperty.Id, out _deviceId);
                if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
                {
                    Log.Error("SC_CSAPI", "Fail to get device id");
                    throw SmartThingsClientError.GetException(ret);
                }

                // Handles with an empty id are skipped entirely, without an error.
                if (!string.IsNullOrEmpty(_deviceId)) {
                    if (deviceDetailSize == 1)
                    {
                        deviceId = _deviceId;
                    }

                    bool isSameDevice = false;

                    Device device = FindDevice(_deviceId);
                    // A non-empty Id on the result is taken as a cache hit; otherwise the object
                    // being filled is appended at the end of this iteration.
                    if(device.Id != string.Empty)
                    {
                        isSameDevice = true;
                    }
                    device.Id = _deviceId;
                    Log.Debug("SC_CSAPI", "[AddUpdateDeviceDetail] device id : " + _deviceId);

                    // Removing before adding keeps repeated updates of the same cached device from
                    // stacking duplicate SubscribeChanged handlers.
                    device.InstanceSubscribeChanged -= new EventHandler<InternalSubscribeEventArgs>(SubscribeChanged);
                    device.InstanceSubscribeChanged += new EventHandler<InternalSubscribeEventArgs>(SubscribeChanged);                    

                    // The initial value is overwritten by the out parameter; the int is cast to
                    // CloudDeviceState without a range check, so an unknown native value is stored
                    // as an undefined enum value.
                    int stateRate = (int)CloudDeviceState.Connected;
                    int resourceCount = 0;

                    ret = Interop.SmartThingsClient.DeviceDetailGetInt(deviceDetailHndle, (int)DeviceDetailProperty.CloudDeviceState, out stateRate);
                    if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
                    {
                        Log.Error("SC_CSAPI", "Fail to get cloud device state");
                        throw SmartThingsClientError.GetException(ret);
                    }
                    device.CloudDeviceState = (CloudDeviceState)stateRate;

                    // The count is stored as reported by the native side; it is not checked
                    // against the URI array read further down.
                    ret = Interop.SmartThingsClient.DeviceDetailGetInt(deviceDetailHndle, (int)DeviceDetailProperty.ResourceCount, out resourceCount);
                    if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
                    {
                        Log.Error("SC_CSAPI", "Fail to get cloud device resource count");
                        throw SmartThingsClientError.GetException(ret);
                    }
                    device.ResourceCount = resourceCount;

                    string deviceName = string.Empty;
                    ret = Interop.SmartThingsClient.DeviceDetailGetString(deviceDetailHndle, (int)DeviceDetailProperty.Name, out deviceName);
                    if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
                    {
                        Log.Error("SC_CSAPI", "Fail to get device name");
                        throw SmartThingsClientError.GetException(ret);
                    }
                    // Each string property overwrites the cached value only when the native value
                    // is non-empty, so an empty name from an update keeps the name already cached;
                    // the same rule holds for every string below.
                    if (!string.IsNullOrEmpty(deviceName))
                    {
                        device.Name = deviceName;
                    }

                    string deviceNick = string.Empty;
                    ret = Interop.SmartThingsClient.DeviceDetailGetString(deviceDetailHndle, (int)DeviceDetailProperty.Nick, out deviceNick);
                    if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
                    {
                        Log.Error("SC_CSAPI", "Fail to get device nick");
                        throw SmartThingsClientError.GetException(ret);
                    }
                    if (!string.IsNullOrEmpty(deviceNick))
                    {
                        device.Nick = deviceNick;
                    }

                    string devicePrefix = string.Empty;
                    ret = Interop.SmartThingsClient.DeviceDetailGetString(deviceDetailHndle, (int)DeviceDetailProperty.Prefix, out devicePrefix);
                    if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
                    {
                        Log.Error("SC_CSAPI", "Fail to get device prefix");
                        throw SmartThingsClientError.GetException(ret);
                    }
                    if (!string.IsNullOrEmpty(devicePrefix))
                    {
                        device.Prefix = devicePrefix;
                    }

                    string color = string.Empty;
                    ret = Interop.SmartThingsClient.DeviceDetailGetString(deviceDetailHndle, (int)DeviceDetailProperty.Color, out color);
                    if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
                    {
                        Log.Debug("SC_CSAPI", "Fail to get color");
                        throw SmartThingsClientError.GetException(ret);
                    }
                    if (!string.IsNullOrEmpty(color))
                    {
                        device.Color = color;
                    }

                    string locale = string.Empty;
                    ret = Interop.SmartThingsClient.DeviceDetailGetString(deviceDetailHndle, (int)DeviceDetailProperty.Locale, out locale);
                    if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
                    {
                        Log.Error("SC_CSAPI", "Fail to get locale");
                        throw SmartThingsClientError.GetException(ret);
                    }
                    if (!string.IsNullOrEmpty(locale))
                    {
                        device.Locale = locale;
                    }

                    string groupId = string.Empty;
                    ret = Interop.SmartThingsClient.DeviceDetailGetString(deviceDetailHndle, (int)DeviceDetailProperty.GroupId, out groupId);
                    if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
                    {
                        Log.Debug("SC_CSAPI", "Fail to get device group id");
                        throw SmartThingsClientError.GetException(ret);
                    }
                    if (!string.IsNullOrEmpty(groupId))
                    {
                        device.GroupId = groupId;
                    }

                    string firmwareversion = string.Empty;
                    ret = Interop.SmartThingsClient.DeviceDetailGetString(deviceDetailHndle, (int)DeviceDetailProperty.FirmwareVersion, out firmwareversion);
                    if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
                    {
                        Log.Error("SC_CSAPI", "Fail to get device firmware version");
                        throw SmartThingsClientError.GetException(ret);
                    }
                    if (!string.IsNullOrEmpty(firmwareversion))
                    {
                        device.FirmwareVersion = firmwareversion;
                    }

                    string manufacturename = string.Empty;
                    ret = Interop.SmartThingsClient.DeviceDetailGetString(deviceDetailHndle, (int)DeviceDetailProperty.ManufactureName, out manufacturename);
                    if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
                    {
                        Log.Error("SC_CSAPI", "Fail to get device manufacture name");
                        throw SmartThingsClientError.GetException(ret);
                    }
                    if (!string.IsNullOrEmpty(manufacturename))
                    {
                        device.ManufactureName = manufacturename;
                    }

                    string vendorid = string.Empty;
                    ret = Interop.SmartThingsClient.DeviceDetailGetString(deviceDetailHndle, (int)DeviceDetailProperty.VendorId, out vendorid);
                    if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
                    {
                        Log.Error("SC_CSAPI", "Fail to get device vendor id");
                        throw SmartThingsClientError.GetException(ret);
                    }
                    if (!string.IsNullOrEmpty(vendorid))
                    {
                        device.VendorId = vendorid;
                    }

                    string uimetadataversion = string.Empty;
                    ret = Interop.SmartThingsClient.DeviceDetailGetString(deviceDetailHndle, (int)DeviceDetailProperty.UIMetadataVersion, out uimetadataversion);
                    if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
                    {
                        Log.Error("SC_CSAPI", "Fail to get device ui metadata version");
                        throw SmartThingsClientError.GetException(ret);
                    }
                    if (!string.IsNullOrEmpty(uimetadataversion))
                    {
                        device.UIMetadataVersion = uimetadataversion;
                    }

                    // Native string arrays arrive as a pointer to a block of deviceTypeArraySize
                    // char pointers; each pointer is read as an ANSI string.
                    string[] deviceTypes;
                    uint deviceTypeArraySize = 0;
                    IntPtr deviceTypesArray = IntPtr.Zero;
                    ret = Interop.SmartThingsClient.DeviceDetailGetStringArray(deviceDetailHndle, (int)DeviceDetailProperty.TypeArray, out deviceTypesArray, out deviceTypeArraySize);
                    if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
                    {
                        Log.Error("SC_CSAPI", "Fail to get device type array");
                        throw SmartThingsClientError.GetException(ret);
                    }
                    // An empty type array skips AddDeviceTypes, so a cached device keeps the types
                    // it already had.
                    if (deviceTypeArraySize > 0)
                    {
                        try
                        {
                            IntPtr[] typeArray = new IntPtr[deviceTypeArraySize];
                            Marshal.Copy(deviceTypesArray, typeArray, 0, (int)deviceTypeArraySize);
                            deviceTypes = new string[deviceTypeArraySize];
                            for (int i = 0; i < deviceTypeArraySize; i++)
                            {
                                deviceTypes[i] = Marshal.PtrToStringAnsi(typeArray[i]);
                            }

                            device.AddDeviceTypes(deviceTypes, (int)deviceTypeArraySize);
                        }
                        catch (Exception e)
                        {
                            Log.Error("SC_CSAPI", "Fail to get device type array [" + e.Message + "]");
                            throw SmartThingsClientError.GetException(ret);
                        }
                    }

                    string[] resUris;
                    uint resUriArraySize = 0;
                    IntPtr resUrisArray = IntPtr.Zero;
                    ret = Interop.SmartThingsClient.DeviceDetailGetStringArray(deviceDetailHndle, (int)DeviceDetailProperty.ResourceUrisArray, out resUrisArray, out resUriArraySize);
                    if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
                    {
                        Log.Error("SC_CSAPI", "Fail to get resource uris array");
                        throw SmartThingsClientError.GetException(ret);
                    }
                    // Each resource URI is registered as a bare Resource carrying only its Uri,
                    // with false as the third AddResource argument, whereas SubscribeChanged
                    // passes true.
                    if (resUriArraySize > 0)
                    {
                        try
                        {
                            IntPtr[] resUriArray = new IntPtr[resUriArraySize];
                            Marshal.Copy(resUrisArray, resUriArray, 0, (int)resUriArraySize);
                            resUris = new string[resUriArraySize];
                            for (int i = 0; i < resUriArraySize; i++)
                            {
                                resUris[i] = Marshal.PtrToStringAnsi(resUriArray[i]);

                                Resource resource = new Resource();
                                resource.Uri = resUris[i];
                                device.AddResource(resource, resUris[i], false);
                            }
                        }
                        catch (Exception e) {
                            Log.Error("SC_CSAPI", "Fail to make resUris " + e.Message);
                            throw SmartThingsClientError.GetException(e);
                        }
                    }

                    string[] observableResUris;
                    uint observableResArraySize = 0;
                    IntPtr observableResArray = IntPtr.Zero;
                    ret = Interop.SmartThingsClient.DeviceDetailGetStringArray(deviceDetailHndle, (int)DeviceDetailProperty.ObservableResourceUrisArray, out observableResArray, out observableResArraySize);
                    if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
                    {
                        Log.Error("SC_CSAPI", "Fail to get device observable resource uris array");
                        throw SmartThingsClientError.GetException(ret);
                    }
                    // Unlike the two arrays above, this copy has no local try/catch, so an
                    // exception here leaves the method unchanged.
                    if (observableResArraySize > 0)
                    {
                        IntPtr[] observableResList = new IntPtr[observableResArraySize];
                        Marshal.Copy(observableResArray, observableResList, 0, (int)observableResArraySize);
                        observableResUris = new string[observableResArraySize];
                        for (int i = 0; i < observableResArraySize; i++)
                        {
                            observableResUris[i] = Marshal.PtrToStringAnsi(observableResList[i]);
                        }

                        device.AddObservableResourceUris(observableResUris, (int)observableResArraySize);
                    }

                    // Appending last means a new device reaches the cache only after every
                    // property read for it succeeded.
                    if (!isSameDevice)
                    {
                        AddDeviceList(device, _deviceId, isSameDevice);
                    }
                }
            }
        }

        /// <summary>
        /// Removes every entry with the id; an unknown id removes nothing and raises no error.
        /// </summary>
        internal void RemoveDevice(string deviceId)
        {
            Log.Debug("SC_CSAPI", "Remove Device");

            lock(_deviceLockObject) {
                _devices.RemoveAll(x => x.Id == deviceId);
            }
        }

        internal void RemoveAllDevices()
        {
            Log.Debug("SC_CSAPI", "Remove All devices");

            lock(_deviceLockObject) {
                _devices.Clear();
            }
        }

        /// <summary>
        /// Same lazy fill as GetDevices for top-level groups, but with no outer try/catch, so
        /// exceptions from the fill reach the caller as thrown. Filling groups can also fill the
        /// subgroup cache, because AddUpdateGroup resolves subgroup ids through GetSubgroup.
        /// </summary>
        internal IEnumerable<Group> GetGroups()
        {
            Log.Debug("SC_CSAPI", "Get groups");

            // Count is read without the lock; once any group is cached, this native list query is
            // no longer made.
            if (_groups.Count <= 0) 
            {
                IntPtr groupHandle = IntPtr.Zero;
                int groupSize = 0;
                int ret = Interop.SmartThingsClient.GetGroupList(SmartThingsClientHandle.Instance.Handle, (int)GroupType.Group, out groupHandle, out groupSize);
                if (ret == (int)SmartThingsClientErrorCode.ErrorInvalidParameter || ret == (int)SmartThingsClientErrorCode.ErrorPermissionDenied)
                {
                    Log.Error("SC_CSAPI", "Fail to get group list : " + ret);
                    return null;
                }
                else if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
                {
                    Log.Error("SC_CSAPI", "Fail to get group list : " + ret);
                    throw SmartThingsClientError.GetException(ret);
                }
                if (groupSize > 0)
                {
                    // The group list handle is always an array here; AddUpdateGroups has no
                    // single-handle mode.
                    AddUpdateGroups((int)GroupType.Group, groupHandle, groupSize, IntPtr.Zero);
                }
            }

            lock(_groupLockObject) {
                return new List<Group>(_groups);
            }
        }

        internal Group GetGroup(string groupId)
        {
            Log.Debug("SC_CSAPI", "Get Group :  " + groupId);

            // A cache hit returns the cached object without refreshing it from the native side.
            if (!_groups.Exists(x => x.Id == groupId))
            {
                IntPtr groupHandle = IntPtr.Zero;
                int ret = Interop.SmartThingsClient.GetGroup(SmartThingsClientHandle.Instance.Handle, groupId, out groupHandle);
                if (ret == (int)SmartThingsClientErrorCode.ErrorInvalidParameter || ret == (int)SmartThingsClientErrorCode.ErrorPermissionDenied)
                {
                    Log.Error("SC_CSAPI", "Fail to get group : " + ret);
                    return null;
                }
                else if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
                {
                    Log.Error("SC_CSAPI", "Fail to get group : " + ret);
                    throw SmartThingsClientError.GetException(ret);
                }
                AddUpdateGroup(groupHandle, IntPtr.Zero);
            }

            // If AddUpdateGroup skipped an empty id, FindGroup returns a new Group that is not in
            // the cache.
            return FindGroup(groupId);
        }

        /// <summary>
        /// On a miss it returns a new Group instead of null, and that object is not stored.
        /// </summary>
        internal Group FindGroup(string groupId)
        {
            Log.Debug("SC_CSAPI", "Find Group :  " + groupId);

            lock(_groupLockObject) {
                var group = _groups.Find(x => x.Id == groupId);
                return group == null ? new Group() : group;
            }
        }

        /// <summary>
        /// Replace by id: entries with the same id are removed before the add, so re-adding the
        /// object already in the list moves it to the end instead of duplicating it.
        /// </summary>
        private void AddGroup(Group group, string groupId)
        {
            Log.Debug("SC_CSAPI", "Add group list :  " + groupId);

            lock(_groupLockObject) {
                _groups.RemoveAll(x => x.Id == groupId);
                _groups.Add(group);
            }
        }

        /// <summary>
        /// Removes every entry with the id; subgroups whose ParentId matches are left in
        /// _subgroups.
        /// </summary>
        internal void RemoveGroup(string groupId)
        {
            Log.Debug("SC_CSAPI", "Remove _groups");
            lock(_groupLockObject) {
                _groups.RemoveAll(x => x.Id == groupId);
            }
        }

        /// <summary>
        /// Fills the subgroup cache from the native SubGroup list only while it is empty. Subgroups
        /// already pulled in through group updates make it non-empty, so in that case no list query
        /// is made and only those subgroups are returned.
        /// </summary>
        internal IEnumerable<Subgroup> GetAllSubgroups()
        {
            Log.Debug("SC_CSAPI", "Get All _subgroups");

            if (_subgroups.Count <= 0)
            {
                IntPtr groupHandle = IntPtr.Zero;
                int groupSize = 0;
                int ret = Interop.SmartThingsClient.GetGroupList(SmartThingsClientHandle.Instance.Handle, (int)GroupType.SubGroup, out groupHandle, out groupSize);
                if (ret == (int)SmartThingsClientErrorCode.ErrorInvalidParameter || ret == (int)SmartThingsClientErrorCode.ErrorPermissionDenied)
                {
                    Log.Error("SC_CSAPI", "Fail to get subgroup list : " + ret);
                    return null;
                }
                else if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
                {
                    Log.Error("SC_CSAPI", "Fail to get subgroup list : " + ret);
                    throw SmartThingsClientError.GetException(ret);
                }
                if (groupSize > 0)
                {
                    AddUpdateGroups((int)GroupType.SubGroup, groupHandle, groupSize, IntPtr.Zero);
                }
            }

            lock(_groupLockObject) {
                List<Subgroup> _subgroups_temp = new List<Subgroup>(_subgroups);
                return _subgroups_temp;
            }
        }

        /// <summary>
        /// Same fill rule as GetAllSubgroups, then filters by ParentId. FindAll returns a new list,
        /// so the result is a snapshot; an unknown parent id gives an empty list, not null.
        /// </summary>
        internal IEnumerable<Subgroup> GetSubgroups(string groupId)
        {
            Log.Debug("SC_CSAPI", "Get subgroups with Group ID");

            if (_subgroups.Count <= 0) {
                IntPtr groupHandle = IntPtr.Zero;
                int groupSize = 0; 
                int ret = Interop.SmartThingsClient.GetGroupList(SmartThingsClientHandle.Instance.Handle, (int)GroupType.SubGroup, out groupHandle, out groupSize);
                if (ret == (int)SmartThingsClientErrorCode.ErrorInvalidParameter || ret == (int)SmartThingsClientErrorCode.ErrorPermissionDenied)
                {
                    Log.Error("SC_CSAPI", "Fail to get subgroup list : " + ret);
                    return null;
                }
                else if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
                {
                    Log.Error("SC_CSAPI", "Fail to get subgroup list : " + ret);
                    throw SmartThingsClientError.GetException(ret);
                }
                if (groupSize > 0)
                {
                    AddUpdateGroups((int)GroupType.SubGroup, groupHandle, groupSize, IntPtr.Zero);
                }
            }

            lock(_groupLockObject) {
                return _subgroups.FindAll(x => x.ParentId == groupId);
            }
        }

        /// <summary>
        /// Uses the same native GetGroup call as GetGroup, but parses the result as a subgroup; a
        /// cache hit returns the cached object without refresh.
        /// </summary>
        internal Subgroup GetSubgroup(string groupId)
        {
            Log.Debug("SC_CSAPI", "Get Subgroup :  " + groupId);

            if (!_subgroups.Exists(x => x.Id == groupId)) 
            {
                IntPtr groupHandle = IntPtr.Zero;
                int ret = Interop.SmartThingsClient.GetGroup(SmartThingsClientHandle.Instance.Handle, groupId, out groupHandle);
                if (ret == (int)SmartThingsClientErrorCode.ErrorInvalidParameter || ret == (int)SmartThingsClientErrorCode.ErrorPermissionDenied)
                {
                    Log.Error("SC_CSAPI", "Fail to get group : " + ret);
                    return null;
                }
                else if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
                {
                    Log.Error("SC_CSAPI", "Fail to get group : " + ret);
                    throw SmartThingsClientError.GetException(ret);
                }
                AddUpdateSubgroup(groupHandle, IntPtr.Zero);
            }
            return FindSubgroup(groupId);
        }

        /// <summary>
        /// Replace by id under the shared group lock, so at most one subgroup per id is kept.
        /// </summary>
        private void AddSubgroup(Subgroup group, string groupId)
        {
            Log.Debug("SC_CSAPI", "Add subgroup list :  " + groupId);

            lock(_groupLockObject) {
                _subgroups.RemoveAll(x => x.Id == groupId);
                _subgroups.Add(group);
            }
        }

        internal void RemoveSubgroup(string groupId)
        {
            Log.Debug("SC_CSAPI", "Remove _subgroups");
            lock(_groupLockObject) {
                _subgroups.RemoveAll(x => x.Id == groupId);
            }
        }

        /// <summary>
        /// groupHandle must point to an array of groupSize handles. Each handle is sent to
        /// AddUpdateGroup or AddUpdateSubgroup by groupType; any other type value copies the
        /// pointers but changes no cache.
        /// </summary>
        internal void AddUpdateGroups(int groupType, IntPtr groupHandle, int groupSize, IntPtr userData) 
        {
            Log.Debug("SC_CSAPI", "Add or update groups(subgroups) : " + groupType);

            IntPtr[] groupList = new IntPtr[groupSize];
            Marshal.Copy(groupHandle, groupList, 0, groupSize);
            foreach (var group in groupList)
            {
                if (groupType == (int)GroupType.Group)
                {
                    Log.Debug("SC_CSAPI", "Add or update groups");
                    AddUpdateGroup(group, userData);
                }
                else if (groupType == (int)GroupType.SubGroup)
                {
                    Log.Debug("SC_CSAPI", "Add or update SubGroups");
                    AddUpdateSubgroup(group, userData);
                }
            }
        }

        /// <summary>
        /// Reuses the cached Group object when one exists, so references that callers already hold
        /// see the new values; name, nick, owner and type are written as read, even when empty. The
        /// group is stored by AddGroup only after all reads succeed. A throw midway leaves a cached
        /// group partly updated and a new group uncached.
        /// </summary>
        internal void AddUpdateGroup(IntPtr groupHandle, IntPtr userData) {
            Log.Debug("SC_CSAPI", "Add or update a group");

            string groupId = string.Empty;
            int ret = Interop.SmartThingsClient.GroupGetString(groupHandle, (int)GroupProperty.Id, out groupId);
            if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
            {
                Log.Error("SC_CSAPI", "Fail to get a group id");
                throw SmartThingsClientError.GetException(ret);
            }

            // An empty id means nothing is cached; callers that then look the id up get a new,
            // uncached Group.
            if (string.IsNullOrEmpty(groupId))
            {
                Log.Error("SC_CSAPI", "The group id is empty");
                return;
            }

            Group group = FindGroup(groupId);
            group.Id = groupId;

            string groupName = string.Empty;
            ret = Interop.SmartThingsClient.GroupGetString(groupHandle, (int)GroupProperty.Name, out groupName);
            if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
            {
                Log.Error("SC_CSAPI", "Fail to get group name");
                throw SmartThingsClientError.GetException(ret);
            }
            group.Name = groupName;

            string groupNick = string.Empty;
            ret = Interop.SmartThingsClient.GroupGetString(groupHandle, (int)GroupProperty.Nick, out groupNick);
            if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
            {
                Log.Error("SC_CSAPI", "Fail to get group nick");
                throw SmartThingsClientError.GetException(ret);
            }
            group.Nick = groupNick;

            string groupOwner = string.Empty;
            ret = Interop.SmartThingsClient.GroupGetString(groupHandle, (int)GroupProperty.Owner, out groupOwner);
            if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
            {
                Log.Error("SC_CSAPI", "Fail to get group owner");
                throw SmartThingsClientError.GetException(ret);
            }
            group.Owner = groupOwner;

            string groupType = string.Empty;
            ret = Interop.SmartThingsClient.GroupGetString(groupHandle, (int)GroupProperty.Type, out groupType);
            if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
            {
                Log.Error("SC_CSAPI", "Fail to get group type");
                throw SmartThingsClientError.GetException(ret);
            }
            group.Type = groupType;


            string[] deviceIdList;
            uint deviceListSize = 0;
            IntPtr deviceIdArray = IntPtr.Zero;
            ret = Interop.SmartThingsClient.GroupGetStringArray(groupHandle, (int)GroupProperty.DeviceIdArray, out deviceIdArray, out deviceListSize);
            if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
            {
                Log.Error("SC_CSAPI", "Fail to get device id array");
                throw SmartThingsClientError.GetException(ret);
            }
            // With no device ids, AddUpdateDeviceList is not called, so the group keeps the device
            // list it already had.
            if (deviceListSize > 0)
            {
                try
                {
                    IntPtr[] deviceIdPtrList = new IntPtr[deviceListSize];
                    Marshal.Copy(deviceIdArray, deviceIdPtrList, 0, (int)deviceListSize);
                    deviceIdList = new string[deviceListSize];
                    for (int i = 0; i < deviceListSize; i++)
                    {
                        deviceIdList[i] = Marshal.PtrToStringAnsi(deviceIdPtrList[i]);
                    }

                    // AddUpdateDeviceList hands back at most one device id through removeDevice;
                    // that device is also dropped from the device cache, and an empty result
                    // removes nothing.
                    group.AddUpdateDeviceList(deviceIdList, (int)deviceListSize, out string removeDevice);
                    if (!string.IsNullOrEmpty(removeDevice))
                    {
                        lock(_deviceLockObject) {
                            _devices.RemoveAll(x => x.Id == removeDevice);
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.Error("SC_CSAPI", e.Message);
                    throw SmartThingsClientError.GetException(e);
                }
            }

            uint subGroupListSize = 0;
            IntPtr subGroupIdArray = IntPtr.Zero;
            ret = Interop.SmartThingsClient.GroupGetStringArray(groupHandle, (int)GroupProperty.SubGroupIdArray, out subGroupIdArray, out subGroupListSize);
            if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
            {
                Log.Error("SC_CSAPI", "Fail to get subgroup id array");
                throw SmartThingsClientError.GetException(ret);
            }
            if (subGroupListSize > 0)
            {
                try { 
                    IntPtr[] subGroupIdList = new IntPtr[subGroupListSize];
                    Marshal.Copy(subGroupIdArray, subGroupIdList, 0, (int)subGroupListSize);
                    for (int i = 0; i < subGroupListSize; i++)
                    {
                        var subGroup = Marshal.PtrToStringAnsi(subGroupIdList[i]);
                        // GetSubgroup returns the cached subgroup, or fetches and caches it; it
                        // returns null for InvalidParameter or PermissionDenied, and such ids are
                        // skipped instead of failing the whole group.
                        Subgroup subG = GetSubgroup(subGroup);
                        if(subGroup != null && subG != null)
                        {
                            group.AddSubgroup(subG, subGroup);
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.Error("SC_CSAPI", "Fail to make resUris " + e.Message);
                    throw SmartThingsClientError.GetException(e);
                }
            }

            // Called last so the group is cached only once every property and list has been read.
            AddGroup(group, groupId);
        }

        /// <summary>
        /// Unlike AddUpdateGroup, this always builds a new Subgroup. The cached one is removed
        /// first and the new object is added at the end, so references to the old object no longer
        /// receive updates. If any read fails after the removal, that subgroup is left out of the
        /// cache.
        /// </summary>
        internal void AddUpdateSubgroup(IntPtr groupHandle, IntPtr userData) {
            Log.Debug("SC_CSAPI", "Add or update a subgroup");

            string groupId = string.Empty;
            int ret = Interop.SmartThingsClient.GroupGetString(groupHandle, (int)GroupProperty.Id, out groupId);
            if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
            {
                Log.Error("SC_CSAPI", "Fail to get a group id");
                throw SmartThingsClientError.GetException(ret);
            }

            // An empty id returns before the removal below, so the cache is untouched.
            if (string.IsNullOrEmpty(groupId))
            {
                Log.Error("SC_CSAPI", "The group id is empty");
                return;
            }

            // initialize
            RemoveSubgroup(groupId);
            Subgroup subgroup = new Subgroup();
            subgroup.Id = groupId;

            string parentId = string.Empty;
            ret = Interop.SmartThingsClient.GroupGetString(groupHandle, (int)GroupProperty.ParentId, out parentId);
            if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
            {
                Log.Error("SC_CSAPI", "Fail to get group parent id");
                throw SmartThingsClientError.GetException(ret);
            }
            // ParentId is the key GetSubgroups filters on, so it is stored even when empty.
            subgroup.ParentId = parentId;

            string groupName = string.Empty;
            ret = Interop.SmartThingsClient.GroupGetString(groupHandle, (int)GroupProperty.Name, out groupName);
            if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
            {
                Log.Error("SC_CSAPI", "Fail to get group name");
                throw SmartThingsClientError.GetException(ret);
            }
            subgroup.Name = groupName;

            string groupNick = string.Empty;
            ret = Interop.SmartThingsClient.GroupGetString(groupHandle, (int)GroupProperty.Nick, out groupNick);
            if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
            {
                Log.Error("SC_CSAPI", "Fail to get group nick");
                throw SmartThingsClientError.GetException(ret);
            }
            subgroup.Nick = groupNick;

            string groupOwner = string.Empty;
            ret = Interop.SmartThingsClient.GroupGetString(groupHandle, (int)GroupProperty.Owner, out groupOwner);
            if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
            {
                Log.Error("SC_CSAPI", "Fail to get group owner");
                throw SmartThingsClientError.GetException(ret);
            }
            subgroup.Owner = groupOwner;

            string groupType = string.Empty;
            ret = Interop.SmartThingsClient.GroupGetString(groupHandle, (int)GroupProperty.Type, out groupType);
            if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
            {
                Log.Error("SC_CSAPI", "Fail to get group type");
                throw SmartThingsClientError.GetException(ret);
            }
            subgroup.Type = groupType;

            IntPtr deviceIdArray = IntPtr.Zero;
            uint deviceIdListSize = 0;
            ret = Interop.SmartThingsClient.GroupGetStringArray(groupHandle, (int)GroupProperty.DeviceIdArray, out deviceIdArray, out deviceIdListSize);
            if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
            {
                Log.Error("SC_CSAPI", "Fail to get device id array");
                throw SmartThingsClientError.GetException(ret);
            }
            if (deviceIdListSize > 0)
            {
                try { 
                    IntPtr[] deviceIdList = new IntPtr[deviceIdListSize];
                    Marshal.Copy(deviceIdArray, deviceIdList, 0, (int)deviceIdListSize);

                    var deviceList = new string[deviceIdListSize];
                    for (int i = 0; i < deviceIdListSize; i++)
                    {
                        deviceList[i] = Marshal.PtrToStringAnsi(deviceIdList[i]);
                    }
                    // As for groups, a device id returned in removeDevice is also dropped from the
                    // device cache.
                    subgroup.AddUpdateDeviceList(deviceList, (int)deviceIdListSize, out string removeDevice);
                    if (!string.IsNullOrEmpty(removeDevice))
                    {
                        lock(_deviceLockObject) {
                            _devices.RemoveAll(x => x.Id == removeDevice);
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.Error("SC_CSAPI", e.Message);
                    throw SmartThingsClientError.GetException(e);
                }
            }
            // Reached only when every read succeeded; the replace-by-id in AddSubgroup finds
            // nothing to remove because RemoveSubgroup already ran.
            AddSubgroup(subgroup, groupId);
        }

        /// <summary>
        /// Clears groups and subgroups under one lock, so no reader of either list sees one cleared
        /// without the other.
        /// </summary>
        internal void RemoveAllGroups()
        {
            Log.Debug("SC_CSAPI", "Remove All groups");

            lock(_groupLockObject) {
                _groups.Clear();
                _subgroups.Clear();
            }
        }

        /// <summary>
        /// On a miss it returns a new Subgroup instead of null, and that object is not stored.
        /// </summary>
        internal Subgroup FindSubgroup(string groupId)
        {
            Log.Debug("SC_CSAPI", "Find Subgroup :  " + groupId);

            lock(_groupLockObject) {
                var subgroup = _subgroups.Find(x => x.Id == groupId);
                return subgroup == null ? new Subgroup() : subgroup;
            }
        }

        /// <summary>
        /// Lazy fill as for devices and groups; the list handle is treated as an array of
        /// sceneListSize scene handles, with NotificationType.SceneAll passed as the type argument.
        /// </summary>
        internal IEnumerable<Scene> GetScenes()
        {
            Log.Debug("SC_CSAPI", "Get scenes");

            // Count is read without the lock; a list of zero scenes leaves the cache empty, so the
            // next call queries again.
            if (_scenes.Count <= 0) {
                int ret = 0;
                IntPtr sceneListHandle = IntPtr.Zero;
                int sceneListSize = 0;

                ret = Interop.SmartThingsClient.GetSceneList(SmartThingsClientHandle.Instance.Handle, out sceneListHandle, out sceneListSize);
                if (ret == (int)SmartThingsClientErrorCode.ErrorInvalidParameter || ret == (int)SmartThingsClientErrorCode.ErrorPermissionDenied)
                {
                    Log.Error("SC_CSAPI", "Fail to get scene list : " + ret);
                    return null;
                }
                else if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
                {
                    Log.Error("SC_CSAPI", "Fail to get scene list : " + ret);
                    throw SmartThingsClientError.GetException(ret);
                }
                if(sceneListSize > 0)
                {
                    AddUpdateScenes((int)NotificationType.SceneAll, sceneListHandle, sceneListSize, IntPtr.Zero, true);
                }
            }

            lock(_sceneLockObject) {
                return new List<Scene>(_scenes);
            }
        }

        internal Scene GetScene(string sceneId)
        {
            Log.Debug("SC_CSAPI", "Get Scene :  " + sceneId);

            // A cache hit returns the cached scene without refresh.
            if (!_scenes.Exists(x => x.Id == sceneId))
            {
                int ret = 0;
                IntPtr sceneHandle = IntPtr.Zero;

                ret = Interop.SmartThingsClient.GetScene(SmartThingsClientHandle.Instance.Handle, sceneId, out sceneHandle);
                if (ret == (int)SmartThingsClientErrorCode.ErrorInvalidParameter || ret == (int)SmartThingsClientErrorCode.ErrorPermissionDenied)
                {
                    Log.Error("SC_CSAPI", "Fail to get scene list : " + ret);
                    return null;
                }
                else if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
                {
                    Log.Error("SC_CSAPI", "Fail to get scene : " + ret);
                    throw SmartThingsClientError.GetException(ret);
                }

                // A single scene handle is passed directly, with size 1 and isArray false.
                AddUpdateScenes((int)NotificationType.SceneAll, sceneHandle, 1, IntPtr.Zero, false);
            }
            return FindScene(sceneId);
        }

        /// <summary>
        /// On a miss it returns a new Scene instead of null, and that object is not stored.
        /// </summary>
        internal Scene FindScene(string sceneId)
        {
            Log.Debug("SC_CSAPI", "Find Scene :  " + sceneId);

            lock(_sceneLockObject) {
                var scene = _scenes.Find(x => x.Id == sceneId);
                return scene == null ? new Scene() : scene;
            }
        }

        /// <summary>
        /// Replace by id: entries with the same id are removed and the object is appended, which
        /// also moves an already-cached scene to the end.
        /// </summary>
        private void AddSceneList(Scene scene, string sceneId)
        {
            Log.Debug("SC_CSAPI", "Add scene list :  " + sceneId);

            lock(_sceneLockObject) {
                _scenes.RemoveAll(x => x.Id == sceneId);
                _scenes.Add(scene);
            }
        }

        internal void RemoveScene(string sceneId)
        {
            Log.Debug("SC_CSAPI", "Remove Scene");

            lock(_sceneLockObject) {
                _scenes.RemoveAll(x => x.Id == sceneId);
            }
        }

        internal void RemoveAllScenes()
        {
            Log.Debug("SC_CSAPI", "Remove All scenes");

            lock(_sceneLockObject) {
                _scenes.Clear();
            }
        }

        /// <summary>
        /// Uses the same array-or-single-handle rule as AddUpdateDeviceDetail: with isArray false,
        /// sceneSize must be at least 1. Each scene with a non-empty id gets its Id and JSON value
        /// written into the cached or new Scene, and AddSceneList then stores it by id. A failed
        /// read throws and stops the loop, and scenes handled before it stay applied.
        /// </summary>
        internal void AddUpdateScenes(int sceneType, IntPtr sceneHandle, int sceneSize, IntPtr userData, bool isArray)
        {
            Log.Debug("SC_CSAPI", "Add or update scenes");

            IntPtr[] sceneList = new IntPtr[sceneSize];
            if(isArray)
            {
                Log.Info("SC_CSAPI", "scene array");
                Marshal.Copy(sceneHandle, sceneList, 0, sceneSize);
            }
            else
            {
                Log.Info("SC_CSAPI", "scene handle");
                sceneList[0] = sceneHandle;
            }

            int ret = (int)SmartThingsClientErrorCode.ErrorNone;
            foreach (var _sceneHandle in sceneList)
            {
                string sceneId;
                ret = Interop.SmartThingsClient.SceneGetString(_sceneHandle, (int)SceneProperty.Id, out sceneId);
                if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
                {
                    Log.Error("SC_CSAPI", "Fail to get scene id");
                    throw SmartThingsClientError.GetException(ret);
                }

                // Scenes with an empty id are skipped without an error.
                if (!string.IsNullOrEmpty(sceneId))
                {
                    Scene scene = FindScene(sceneId);
                    scene.Id = sceneId;

                    string sceneJsonValue;
                    ret = Interop.SmartThingsClient.SceneGetString(_sceneHandle, (int)SceneProperty.SceneJson, out sceneJsonValue);
                    if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
                    {
                        Log.Error("SC_CSAPI", "Fail to get scene json value");
                        throw SmartThingsClientError.GetException(ret);
                    }
                    // An empty JSON string is stored as null, so Value is either a non-empty
                    // string or null.
                    scene.Value = (!string.IsNullOrEmpty(sceneJsonValue)) ? sceneJsonValue : null;

                    AddSceneList(scene, sceneId);
                }
            }
        }

        /// <summary>
        /// Every add builds a new native callback, stores it in the static field and registers it.
        /// The managed handler is added only after registration succeeds, so a failed registration
        /// leaves the subscriber list unchanged.
        /// </summary>
        internal event EventHandler<DeviceInfoEventArgs> DeviceDetailUpdated
        {
            add
            {
                _deviceDetailUpdatedCallback = (deviceDetailHandle, deviceDetailSize, userData) =>
                {
                    try
                    {
                        string deviceId = string.Empty;
                        // The native callback delivers an array, so isArray is true. DeviceId is
                        // set only when exactly one detail arrived, and NotificationType is always
                        // Default.
                        AddUpdateDeviceDetail(deviceDetailHandle, deviceDetailSize, out deviceId, userData, true);

                        DeviceInfoEventArgs e = new DeviceInfoEventArgs()
                        {
                            NotificationType = NotificationType.Default,
                            DeviceId = deviceId
                        };
                        // Raised after the cache update, so handlers that read the cache see the
                        // new values.
                        _deviceDetailUpdated?.Invoke(null, e);
                    }
                    catch (Exception e)
                    {
                        Log.Error("SC_CSAPI", e.Message);
                        throw SmartThingsClientError.GetException(e);
                    }
                };
                int ret = Interop.SmartThingsClient.SetDeviceDetailListUpdatedCB(SmartThingsClientHandle.Instance.Handle, _deviceDetailUpdatedCallback, IntPtr.Zero);
                if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
                {
                    Log.Error("SC_CSAPI", "Fail to set device detail update callback");
                    throw SmartThingsClientError.GetException(ret);
                }

                _deviceDetailUpdated += value;
            }
            // Drops the handler, then unregisters the native callback even when other handlers
            // remain, so no more device notifications arrive for any of them until another add.
            remove
            {
                _deviceDetailUpdated -= value;
                _deviceDetailUpdatedCallback = null;

                int ret = Interop.SmartThingsClient.UnsetDeviceDetailListUpdatedCB(SmartThingsClientHandle.Instance.Handle);
                if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
                {
                    Log.Error("SC_CSAPI", "Fail to unset device detail update callback");
                    throw SmartThingsClientError.GetException(ret);
                }
            }
        }

        /// <summary>
        /// Each add replaces the native registration with a new callback; the caches change before
        /// the managed event fires, so handlers can query them for the new state.
        /// </summary>
        internal event EventHandler<GroupInfoEventArgs> GroupListUpdated
        {
            add
            {
                _groupListUpdatedCallback = (notiType, groupType, groupHandle, groupSize, groupId, userData) =>
                {
                    try 
                    {
                        // Notification type and group type are cast from native ints without
                        // validation; the switch below rejects unknown notification types.
                        GroupInfoEventArgs e = new GroupInfoEventArgs()
                        {
                            GroupType = (GroupType)groupType,
                            NotificationType = (NotificationType)notiType,
                            GroupId = groupId
                        };

                        Log.Debug("SC_CSAPI", "Received Group Noti : " + notiType);
                        // Default, Update and Add all add or update the groups
                        // from the handle. Delete removes from the group or subgroup cache by id,
                        // without reading the handle. Any other type throws before the event is
                        // raised.
                        switch ((NotificationType)notiType)
                        {
                            case NotificationType.Default:
                            case NotificationType.Update:
                            case NotificationType.Add:
                                AddUpdateGroups(groupType, groupHandle, groupSize, userData);
                                break;
                            case NotificationType.Delete:
                                // A Delete with a group type other than Group or SubGroup changes
                                // no cache but still raises the event.
                                if (groupType == (int)GroupType.Group)
                                {
                                    RemoveGroup(groupId);
                                }
                                else if (groupType == (int)GroupType.SubGroup)
                                {
                                    RemoveSubgroup(groupId);
                                }
                                break;
                            default:
                                Log.Error("SC_CSAPI", "Invalid Group noti type");
                                throw SmartThingsClientError.GetException((int)SmartThingsClientErrorCode.ErrorInvalidParameter);
                        }
                        
                        Log.Debug("SC_CSAPI", "Send Group Noti : " + e.NotificationType);
                        _groupListUpdated?.Invoke(null, e);
                    }
                    catch (Exception e)
                    {
                        Log.Error("SC_CSAPI", e.Message);
                        throw SmartThingsClientError.GetException(e);
                    }
                };

                int ret = Interop.SmartThingsClient.SetGroupListUpdatedCB(SmartThingsClientHandle.Instance.Handle, _groupListUpdatedCallback, IntPtr.Zero);
                if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
                {
                    Log.Error("SC_CSAPI", "Fail to set group list update callback");
                    throw SmartThingsClientError.GetException(ret);
                }

                _groupListUpdated += value;
            }
            // As for devices, removing any handler unregisters the native callback for all
            // remaining handlers.
            remove
            {
                _groupListUpdated -= value;
                _groupListUpdatedCallback = null;

                int ret = Interop.SmartThingsClient.UnsetGroupListUpdatedCB(SmartThingsClientHandle.Instance.Handle);
                if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
                {
                    Log.Error("SC_CSAPI", "Fail to unset group list update callback");
                    throw SmartThingsClientError.GetException(ret);
                }
            }
        }

        /// <summary>
        /// Each add replaces the native registration with a new callback; remove unregisters it
        /// even when other handlers remain.
        /// </summary>
        internal event EventHandler<SceneInfoEventArgs> SceneListUpdated
        {
            add
            {
                _sceneListUpdatedCallback = (notiType, sceneHandle, sceneSize, sceneId, userData) =>
                {
                    try
                    {
                        SceneInfoEventArgs e = new SceneInfoEventArgs()
                        {
                            NotificationType = (NotificationType)notiType,
                            SceneId = sceneId
                        };

                        // Delete removes the scene by id. Default, Update and Add
                        // treat the handle as an array of sceneSize handles. Any other type throws
                        // before the event is raised.
                        switch ((NotificationType)notiType) {
                            case NotificationType.Default:
                            case NotificationType.Update:
                            case NotificationType.Add:
                                // The native notification type is passed through as the type
                                // argument, and the handle is always read as an array.
                                AddUpdateScenes(notiType, sceneHandle, sceneSize, IntPtr.Zero, true);
                                break;
                            case NotificationType.Delete:
                                // Removes by the id carried in the notification; the scene handle
                                // is not read.
                                RemoveScene(sceneId);
                                break;
                            default:
                                Log.Debug("SC_CSAPI", "Invalid Scene noti type");
                                throw SmartThingsClientError.GetException((int)SmartThingsClientErrorCode.ErrorInvalidParameter);
                        }
                        
                        Log.Debug("SC_CSAPI", "Send Scene Noti : " + e.NotificationType);
                        _sceneListUpdated?.Invoke(null, e);
                    }
                    catch (Exception e)
                    {
                        Log.Error("SC_CSAPI", e.Message);
                        throw SmartThingsClientError.GetException(e);
                    }
                };

                int ret = Interop.SmartThingsClient.SetSceneListUpdatedCB(SmartThingsClientHandle.Instance.Handle, _sceneListUpdatedCallback, IntPtr.Zero);
                if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
                {
                    Log.Error("SC_CSAPI", "Fail to set scene list update callback");
                    throw SmartThingsClientError.GetException(ret);
                }

                _sceneListUpdated += value;
            }
            remove
            {
                _sceneListUpdated -= value;
                _sceneListUpdatedCallback = null;

                int ret = Interop.SmartThingsClient.UnsetSceneListUpdatedCB(SmartThingsClientHandle.Instance.Handle);
                if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
                {
                    Log.Error("SC_CSAPI", "Fail to unset scene list update callback");
                    throw SmartThingsClientError.GetException(ret);
                }
            }
        }
    }
}
