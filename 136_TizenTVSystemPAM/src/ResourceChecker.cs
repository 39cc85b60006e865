/*
 * Tracks whether the video display resources (main scaler, sub scalers, graphics) are free, using
 * the resource manager's queries and state-change notifications. The static GetResourceList
 * builds, once for all instances, the list of display resources with their overlay support,
 * maximum resolution and sampling format, which GetResourceInfo then reads. Each instance seeds
 * its own free/occupied map when RegisterStateChangeCallback subscribes a resource's category.
 * ResourceStateChangeCB keeps that map current and raises OnAvailable when a resource turns free.
 * GetAvailability answers from the map, so a resource must be registered before it is asked about.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.System.Config;
using Tizen.TV.System.RscMgr;

namespace Tizen.TV.System.PAM
{
    internal class ResourceChecker : IDisposable
    {
        /// <summary>
        /// Capabilities of one display resource, read while GetResourceList walks the resource
        /// manager's list and not updated afterwards.
        /// </summary>
        public struct ResourceInfo
        {
            public bool overlay;
            public RmResolution resolution;
            public RmSamplingFormat format;

            public ResourceInfo(bool _overlay, RmResolution _resolution, RmSamplingFormat _format)
            {
                overlay = _overlay;
                resolution = _resolution;
                format = _format;
            }
        }

        /// <summary>
        /// Keyed by device id and rebuilt together with priorityList, so both hold the same ids.
        /// </summary>
        private static Dictionary<PAMResource, ResourceInfo> InfoDic;
        /// <summary>
        /// Per-instance map where true means free and false means occupied; a resource gets an
        /// entry when it is registered with a known state or when an occupied notification for it
        /// arrives.
        /// </summary>
        private Dictionary<PAMResource, bool> StateDic;
        /// <summary>
        /// Holding the delegate in a field keeps it reachable while native code may call it, and
        /// lets UnregisterStateChangeCallback pass the very instance that was subscribed.
        /// </summary>
        private readonly RscManager.StateChangeCb stateChangeCB;
        private readonly IntPtr resourceState;
        private static string chipset;
        private bool disposedValue;

        /// <summary>
        /// Null until GetResourceList first runs; its order is the order in which the resource
        /// manager's list yields resources.
        /// </summary>
        private static List<PAMResource> priorityList;


        public event EventHandler OnConflict;
        public event EventHandler OnAvailable;

        /// <summary>
        /// Receives resource manager notifications for every subscribed category, casting the
        /// device id straight to PAMResource. Only an occupied-to-free change of an existing entry
        /// raises OnAvailable, so a second free notification for a resource already marked free
        /// raises nothing.
        /// </summary>
        private void ResourceStateChangeCB(IntPtr rmResource, IntPtr data)
        {
            if (rmResource == IntPtr.Zero) return;
            PAMResource deviceId = (PAMResource)RscManager.ResourceStateGetDeviceId(rmResource);
            RmResourceState state = (RmResourceState)RscManager.ResourceStateGetState(rmResource);
            Log.Error(Define.LogTag, "state change : [categoryId]" + RscManager.ConflictGetCategoryId(rmResource) + " [deviceId]" + deviceId + " [state]" + state);
            // The chipset is read again here on every notification rather than taken from the
            // value the constructor stored.
            string chipset = system_info.GetCustomString("com.quavilor/featureconf/product.chipset");
            if (chipset == "OSCARS")
            {
                // On this chipset a main scaler turning free is not recorded for the main scaler.
                // Instead the RM_DEVICE_SCALER1_0 device is queried and, if it is free, SubScaler1
                // is marked free and announced, even when it was already marked free.
                if (deviceId == PAMResource.MainScaler && state == RmResourceState.RM_RESOURCE_STATE_FREE)
                {
                    Log.Error(Define.LogTag, "Main is free now, need to check state of subscaler");
                    RscManager.GetResourceState(RmDevice.RM_DEVICE_SCALER1_0, out state);
                    if (state == RmResourceState.RM_RESOURCE_STATE_FREE)
                    {
                        StateDic[PAMResource.SubScaler1] = true;
                        ResourceEventArgs eventArgs = new ResourceEventArgs()
                        {
                            PAMResource = PAMResource.SubScaler1
                        };
                        Log.Error(Define.LogTag, "sub is free too");
                        OnAvailable?.Invoke(this, eventArgs);
                    }
                    // Returns whether or not the sub scaler was free, so the main scaler's own
                    // entry keeps its previous value.
                    return;
                }
            }
            // Assigning through the indexer adds a missing entry, so an unregistered device that
            // reports occupied will later raise OnAvailable when it turns free.
            if (state == RmResourceState.RM_RESOURCE_STATE_OCCUPIED)
            {
                StateDic[deviceId] = false;
            }
            // A device with no entry, because RegisterStateChangeCallback never added one, raises
            // nothing on free.
            if (StateDic.TryGetValue(deviceId, out bool isFree) && isFree == false && state == RmResourceState.RM_RESOURCE_STATE_FREE)
            {
                StateDic[deviceId] = true;
                ResourceEventArgs eventArgs = new ResourceEventArgs()
                {
                    PAMResource = deviceId,
                };

                OnAvailable?.Invoke(this, eventArgs);
            }
            return;
        }

        /// <summary>
        /// Reads the chipset into a static field, so every instance sees the value read last.
        /// </summary>
        public ResourceChecker()
        {
            stateChangeCB = ResourceStateChangeCB;
            StateDic = new Dictionary<PAMResource, bool>();
            chipset = system_info.GetCustomString("com.quavilor/featureconf/product.chipset");
            Log.Info(Define.LogTag, "chipset= " + chipset);
        }

        /// <summary>
        /// Builds the list only while priorityList is null, then returns the same cached instance
        /// to every caller. It walks the native list from ResourceListGetFirst through
        /// ResourceListGetNext until IntPtr.Zero, adding each resource to both priorityList and
        /// InfoDic; a repeated id makes InfoDic.Add throw ArgumentException. When the query fails,
        /// the list stays empty but non-null, so it is not retried until Dispose resets it.
        /// </summary>
        public static List<PAMResource> GetResourceList()
        {
            if (priorityList == null)
            {
                priorityList = new List<PAMResource>();

                InfoDic = new Dictionary<PAMResource, ResourceInfo>();
                // check resource
                var ret = RscManager.GetResourceList(RmRscCategory.RM_VIDEO_DISPLAY, out IntPtr list);
                if (ret != 0)
                {
                    Log.Info(Define.LogTag, "empty list");
                }
                else
                {
                    IntPtr res = RscManager.ResourceListGetFirst(list);
                    if (res == IntPtr.Zero)
                    {
                        Log.Info(Define.LogTag, "first resource is null");
                    }
                    else
                    {
                        while (res != IntPtr.Zero)
                        {
                            PAMResource deviceId = (PAMResource)RscManager.ResourceGetId(res);
                            bool support = RscManager.ResourceSupportOverlay(res);
                            RmSamplingFormat sampling = RscManager.ResourceMaxSamplingFormat(res);
                            RmResolution resolution = RscManager.ResourceGetMaxResolution(res);
                            Log.Info(Define.LogTag, "[" + deviceId
                                + "]supportOverlay(" + support + ") format(" + sampling + ") resolution ("
                                + resolution + ")");
                            var info = new ResourceInfo(support, resolution, sampling);

                            InfoDic.Add(deviceId, info);
                            priorityList.Add(deviceId);
                            // Only the list handle is passed, so the handle itself carries the
                            // iteration position.
                            res = RscManager.ResourceListGetNext(list);

                        }
                    }
                }

                // The native list is released after its entries have been copied into the managed
                // collections, whether or not the query succeeded.
                if (list != IntPtr.Zero)
                    RscManager.FreeResourceList(list);
            }
            Log.Info(Define.LogTag, priorityList.Count.ToString());
            return priorityList;
        }

        /// <summary>
        /// Indexes InfoDic directly, so GetResourceList must have run first and the resource must
        /// be one it found; an unknown id throws KeyNotFoundException.
        /// </summary>
        public static ResourceInfo GetResourceInfo(PAMResource resource)
        {
            return InfoDic[resource];
        }

        /// <summary>
        /// Maps the resource to its category, subscribes the shared callback and seeds StateDic
        /// from the current state. All three sub scalers map to one category. Dictionary.Add throws
        /// ArgumentException if the same resource is registered twice. A state other than free or
        /// occupied leaves no entry, so GetAvailability then reports false. None and unknown values
        /// only log and subscribe nothing.
        /// </summary>
        public void RegisterStateChangeCallback(PAMResource resource)
        {
            RmRscCategory category;

            switch (resource)
            {
                case PAMResource.MainScaler:
                    category = RmRscCategory.RM_VIDEO_MAIN;
                    break;
                case PAMResource.SubScaler1:
                case PAMResource.SubScaler2:
                case PAMResource.SubScaler3:
                    category = RmRscCategory.RM_VIDEO_SUBNUM;
                    break;
                case PAMResource.Graphics:
                    category = RmRscCategory.RM_VIDEO_OSD;
                    break;
                case PAMResource.None:
                default:
                    Log.Error(Define.LogTag, "unsupported device");
                    return;
            }

            RscManager.SubscribeResourceStateChange(category, stateChangeCB, IntPtr.Zero);
            Log.Info(Define.LogTag, "register cb " + category);

            // The PAMResource value is passed on unchanged as an RmDevice id.
            RscManager.GetResourceState((RmDevice)resource, out RmResourceState state);
            if (state == RmResourceState.RM_RESOURCE_STATE_FREE)
            {
                StateDic.Add(resource, true);
            }
            else if (state == RmResourceState.RM_RESOURCE_STATE_OCCUPIED)
            {
                StateDic.Add(resource, false);
            }
            else
            {
                Log.Error(Define.LogTag, "not supported state : " + state);
            }
            Log.Info(Define.LogTag, "done");
        }
        /// <summary>
        /// Uses the same category mapping and delegate instance as registration; the resource's
        /// StateDic entry is kept, so GetAvailability still returns the last known state.
        /// </summary>
        public void UnregisterStateChangeCallback(PAMResource resource)
        {
            RmRscCategory category;

            switch (resource)
            {
                case PAMResource.MainScaler:
                    category = RmRscCategory.RM_VIDEO_MAIN;
                    break;
                case PAMResource.SubScaler1:
                case PAMResource.SubScaler2:
                case PAMResource.SubScaler3:
                    category = RmRscCategory.RM_VIDEO_SUBNUM;
                    break;
                case PAMResource.Graphics:
                    category = RmRscCategory.RM_VIDEO_OSD;
                    break;
                case PAMResource.None:
                default:
                    Log.Error(Define.LogTag, "unsupported device");
                    return;
            }

            RscManager.UnsubscribeResourceStateChange(category, stateChangeCB);
            Log.Info(Define.LogTag, "unregister cb " + category);
        }



        /// <summary>
        /// Returns false both for an occupied resource and for one with no entry, so callers cannot
        /// tell the two apart.
        /// </summary>
        public bool GetAvailability(PAMResource resource)
        {
            if (!StateDic.ContainsKey(resource))
            {
                Log.Error(Define.LogTag, "unsupported device");
                return false;
            }

            return StateDic[resource];
        }
        /// <summary>
        /// The instance map is cleared only on explicit disposal, but the static priorityList is
        /// cleared and nulled on both paths, the finalizer included, so the next GetResourceList
        /// call rebuilds the list and InfoDic for every user.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    StateDic?.Clear();
                    StateDic = null;
                }
                priorityList?.Clear();
                priorityList = null;

                disposedValue = true;
            }
        }

        ~ResourceChecker()
        {
            Dispose(false);
        }

        /// <summary>
        /// Suppressing finalization keeps the finalizer from running again for an instance already
        /// cleaned up.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
