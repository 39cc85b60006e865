using Tizen.TV.Service.IoT.Client.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Tizen.TV.Service.IoT.Client
{
    /// <summary>
    /// Group of devices in ThingsPlugIn
    /// </summary>
    /// <remarks>
    /// Users can create your own groups and put them in a place.
    /// A group must have place.
    /// A place has at least one group called "DefaultGroup".
    /// </remarks>
    internal class Group : Base, IGroup
    {
        private ThreadSafeList<Device> _Devices;
        private bool _IsDefaultGroup;

        /// <summary>
        /// Initializes a new instance of the <see cref="Group"/> class.
        /// Constructor
        /// </summary>
        internal Group(){
            // A new group starts as the default group; BuildDetailInfo recomputes the flag from
            // the cloud's Id and Name.
            this._Devices = new ThreadSafeList<Device>();
            this._IsDefaultGroup = true;
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="Group"/> class.
        /// Destructor
        /// </summary>
        ~Group(){
            Log.Debug(Constant.tag, "delete Group");
            RemoveAllDevices();
            this._Devices = null;
        }

        /// <summary>
        /// A collection of devices that in this group
        /// </summary>
        public IEnumerable<IDevice> Devices(OrderingOption option, string filterType = "no filtering")
        {
            // When the group is empty, this returns the internal list itself. Otherwise the caller
            // gets a copy, so filtering and sorting never reorder the stored devices.
            if (this._Devices.Count == 0) return this._Devices;
            else
            {
                List<Device> devList = new List<Device>(this._Devices);
                if (filterType != "no filtering")
                {
                    // The filter is a substring match on DeviceType, so one filter value can keep
                    // several related types. The default "no filtering" value skips this step.
                    devList.RemoveAll(x => x.DeviceType.Contains(filterType) == false);
                }
                // Sorting uses the Device ordering. With any other option, devices keep their
                // stored order, which follows the cloud order.
                if (option == OrderingOption.AsFrequentlyUsed) devList.Sort();
                return devList;
            }
        }

        /// <summary>
        /// The default group
        /// </summary>
        /// <remarks>
        /// The default group is the one that can not be removed from a place
        /// </remarks>
        public bool IsDefaultGroup
        {
            get
            {
                lock (Sync)
                {
                    return this._IsDefaultGroup;
                }
            }
            set
            {
                lock (Sync)
                {
                    this._IsDefaultGroup = value;
                }
            }
        }


        /// <summary>
        /// Applies the information by cloud to this object
        /// </summary>
        public void ApplyChanges(Group other)
        {
            // Merging is only valid for the same group Id. A mismatch is logged, and this group
            // stays untouched.
            if (this.Id != other.Id)
            {
                Log.Error(Constant.tag, "different group:" + this.SecuredId
                    + ", " + other.SecuredId);
                return;
            }
            base.ApplyChanges(other);
            // An empty cloud group empties this one as well.
            if (other._Devices.Count == 0)
            {
                RemoveAllDevices();
                return;
            }
            // The new list has exactly one slot per cloud device and keeps the cloud order.
            // Devices already known are updated in place and kept, so existing references to them
            // stay current. Unknown devices are taken from the cloud object, and local devices the
            // cloud no longer lists are dropped by the clear below.
            Device[] devices = new Device[other._Devices.Count];
            int index = 0;
            foreach (Device otherDevice in other._Devices)
            {
                // FindDevice returns an empty Device rather than null, so the match is tested with
                // IsValidObject.
                Device dev = FindDevice(otherDevice.Id);
                if (dev.IsValidObject() == true)
                {
                    dev.ApplyChanges(otherDevice);
                    devices[index++] = dev;
                    this._Devices.Remove(dev);
                }
                else
                {
                    Log.Info(Constant.tag, "add new device:" + otherDevice.SecuredId
                        + ", " + otherDevice.Name);
                    devices[index++] = otherDevice;
                }
            }
            RemoveAllDevices();
            this._Devices.AddRange(devices);
        }

        private void RemoveAllDevices()
        {
            this._Devices.Clear();
        }

        /// <summary>
        /// Adds the specified device
        /// </summary>
        /// <param name="device">Device</param>
        public void AddDevice(Device device)
        {
            // Adding a device that is already present does nothing. Otherwise the insert position
            // comes from a BaseSearch on the device Index, so the list stays arranged by Index.
            if (this._Devices.Contains(device) == false)
            {
                BaseSearch target = new BaseSearch((int)device.Index);
                int index = this._Devices.FindIndex(target.Find);
                this._Devices.Insert(index, device);
            }
        }

        /// <summary>
        /// Finds the device
        /// </summary>
        public Device FindDevice(string deviceId)
        {
            Device dev = null;
            dev = this._Devices.Find(x => x.Id == deviceId);
            // Never returns null. A miss yields an empty Device that callers detect with
            // IsValidObject.
            return dev == null ? new Device() : dev;
        }

        /// <summary>
        /// Builds the information of default group
        /// </summary>
        /// <param name="placeId"></param>
        public void BuildDefaultGroup(string placeId)
        {
            this.Name = "DefaultGroup";
            // The default group Id is derived from the place Id, e.g. place "p1" gives "p1_0".
            this.Id = placeId + "_0";
            this.IsDefaultGroup = true;
        }

        /// <summary>
        /// Builds the group with JSON message from Cloud
        /// </summary>
        /// <param name="jsonObject">JSONObject</param>
        public void BuildDetailInfo(JObject jsonObject)
        {
            try
            {
                // A field that is missing or null in the JSON leaves the current value unchanged.
                if (!JToken.IsNull(jsonObject["Name"]))
                {
                    this.Name = jsonObject["Name"].ToString();
                }
                if (!JToken.IsNull(jsonObject["Nickname"]))
                {
                    this.Nickname = jsonObject["Nickname"].ToString();
                }
                if (!JToken.IsNull(jsonObject["Id"]))
                {
                    this.Id = jsonObject["Id"].ToString();
                }
                if (!JToken.IsNull(jsonObject["Icon"]))
                {
                    this.Icon = jsonObject["Icon"].ToString();
                }
                if (!JToken.IsNull(jsonObject["Index"]))
                {
                    // Index must be an unsigned integer string, and it is parsed
                    // culture-independently.
                    this.Index = uint.Parse(jsonObject["Index"].ToString(), CultureInfo.InvariantCulture);
                    Log.Debug(Constant.tag, " - Group [" + this.Name + "/" + this.Index + "]");
                }
            }
            catch (JsonException je)
            {
                Log.Info(Constant.tag, je.Message);
                //ignore group errors.
            }
            finally
            {
                // This runs even when parsing stopped early. A group counts as default only if its
                // Id contains "_0" and its Name is "DefaultGroup"; every other group is marked
                // non-default.
                if(this.Id.Contains("_0") && this.Name == "DefaultGroup")
                {
                    this.IsDefaultGroup = true;
                }
                else
                {
                    this.IsDefaultGroup = false;
                }
            }
        }
    }
}
