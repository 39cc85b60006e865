/*
 * Keeps the client's in-memory model: lists of places, devices and modes, plus the distinct device
 * types seen. ApplyChanges(InstanceManager) merges a freshly built snapshot into it. Places are
 * matched by Id and updated in place, new ones are adopted, and places absent from the snapshot
 * are dropped. The device, mode and type lists are then rebuilt by walking each place's groups and
 * modes. Find methods return a new empty object instead of null, so callers check IsValidObject.
 */
using System;
using System.Collections.Generic;

namespace Tizen.TV.Service.IoT.Client
{
    internal class InstanceManager
    {
        private ThreadSafeList<Place> Places = null;
        private ThreadSafeList<Device> Devices = null;
        private ThreadSafeList<Mode> Modes = null;
        private ThreadSafeList<string> ConnectedDeviceTypes = null;
        /// <summary>
        /// Held across the whole place merge and rebuild, and in GetPlaces, so GetPlaces never
        /// copies Places between the Clear and AddRange inside the private ApplyChanges.
        /// </summary>
        private readonly Object placeListSync = new Object();

        /// <summary>
        /// Only ever incremented, so Error() stays true once any error has been counted.
        /// </summary>
        private int ErrorCount = 0;

        /// <summary>
        /// Constructor
        /// </summary>
        internal InstanceManager()
        {
            Log.Info(Constant.tag, "create InstanceManager");
            this.Places = new ThreadSafeList<Place>();
            this.Devices = new ThreadSafeList<Device>();
            this.Modes = new ThreadSafeList<Mode>();
            this.ConnectedDeviceTypes = new ThreadSafeList<string>();
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~InstanceManager()
        {
            // Lists are emptied before their references are dropped.
            Log.Debug(Constant.tag, "delete InstanceManager");
            this.RemoveAllPlaces();
            this.RemoveAllModes();
            this.RemoveAllDevices();
            this.ConnectedDeviceTypes.Clear();
            this.Places = null;
            this.Devices = null;
            this.Modes = null;
            this.ConnectedDeviceTypes = null;
        }

        public void IncreaseErrorCount()
        {
            ErrorCount++;
        }

        public bool Error()
        {
            return ErrorCount > 0;
        }

        private void RemoveAllPlaces()
        {
            this.Places.Clear();
        }

        private void RemoveAllModes()
        {
            this.Modes.Clear();
        }

        private void RemoveAllDevices()
        {
            this.Devices.Clear();
        }

        public void ApplyChanges(InstanceManager other)
        {
            // These three lists are derived data. They are emptied here and fully rebuilt below
            // from the merged places, so devices and modes that left the snapshot disappear.
            Devices.Clear();
            Modes.Clear();
            ConnectedDeviceTypes.Clear();
            lock (placeListSync)
            {
                // Places must be merged first, because the loop below reads the merged Places
                // rather than the snapshot's.
                this.ApplyChanges(other.Places);
                try
                {
                    foreach (Place p in this.Places)
                    {
                        // AsCloudSent leaves each group's devices unsorted. The final order in
                        // Devices then comes from AddDevice's Index-based insert.
                        OrderingOption opt = OrderingOption.AsCloudSent;
                        foreach (Group g in p.Groups)
                        {
                            foreach (Device d in g.Devices(opt))
                            {
                                // Back-references are set here, so each device points at the
                                // surviving merged place and group objects.
                                d.Place = p;
                                d.Group = g;
                                this.AddDevice(d);
                            }
                        }
                        foreach (Mode d in p.Modes(opt))
                        {
                            d.Place = p;
                            this.AddMode(d);
                        }
                    }
                }
                catch (Exception e)
                {
                    // A failure mid-rebuild is only logged. Devices and Modes keep whatever was
                    // added before the exception.
                    Log.Error(Constant.tag, e.StackTrace);
                }
            }
        }

        private void ApplyChanges(ThreadSafeList<Place> other)
        {
            // An empty snapshot means no places remain.
            if (other.Count == 0)
            {
                this.Places.Clear();
                return;
            }
            // The result follows the snapshot's order. An existing Place instance is reused and
            // updated, so references other code already holds stay current. For example, with
            // current places A and B and a snapshot of B and C, the result is the old B updated
            // from the new one, followed by the snapshot's C. A is dropped.
            Place[] places = new Place[other.Count];
            int index = 0;
            foreach (Place otherPlace in other)
            {
                Place place = FindPlace(otherPlace.Id);
                if (place.IsValidObject() == true)
                {
                    place.ApplyChanges(otherPlace);
                    places[index++] = place;
                }
                else
                {
                    places[index++] = otherPlace;
                }
            }
            this.Places.Clear();
            this.Places.AddRange(places);
        }

        /// <summary>
        /// Lists the all device types those are already connected in the plug-in.
        /// </summary>
        /// <returns>A collection of Device Types.</returns>
        public IEnumerable<string> GetConnectedDeviceTypes()
        {
            return ConnectedDeviceTypes;
        }

        /// <summary>
        /// A collection of places
        /// </summary>
        public IEnumerable<IPlace> GetPlaces(OrderingOption option = OrderingOption.AsCloudSent)
        {
            lock (placeListSync)
            {
                // The caller receives a copy, so a later merge does not change a list it is
                // enumerating.
                List<Place> place = new List<Place>(this.Places);
                if (place.Count != 0 && option == OrderingOption.AsFrequentlyUsed)
                {
                    // AsFrequentlyUsed sorts with Place's own default comparison; otherwise the
                    // stored order is kept.
                    place.Sort();
                }
                return place;
            }
        }

        /// <summary>
        /// A collection of devices
        /// </summary>
        public IEnumerable<IDevice> GetDevices(OrderingOption option = OrderingOption.AsCloudSent)
        {
            // Unlike GetPlaces, this copy is taken without placeListSync.
            List<Device> devices = new List<Device>(this.Devices);            
            if(devices.Count != 0 && option == OrderingOption.AsFrequentlyUsed)
            {
                devices.Sort();
            }
            return devices;
        }

        /// <summary>
        /// A collection of modes
        /// </summary>
        public IEnumerable<IMode> GetModes(OrderingOption option = OrderingOption.AsCloudSent)
        {
            List<Mode> modes = new List<Mode>(this.Modes);
            if (modes.Count != 0 && option == OrderingOption.AsFrequentlyUsed)
            {
                modes.Sort();
            }
            return modes;
        }

        /// <summary>
        /// Gets the place
        /// </summary>
        /// <param name="placeId">ID of the place</param>
        public Place FindPlace(string placeId)
        {
            Place place = this.Places.Find(x => x.Id == placeId);
            // A missing Id yields a new Place. The private ApplyChanges relies on this and calls
            // IsValidObject to tell existing places from new ones.
            return place == null ? new Place() : place;
        }

        /// <summary>
        /// Gets the group
        /// </summary>
        /// <param name="groupId">ID of the group</param>
        public Group FindGroup(string groupId)
        {
            Group group = null;
            // Places are searched in list order, and the first valid match wins. If none is found,
            // a new empty Group is returned.
            foreach (Place p in this.Places)
            {
                group = p?.FindGroup(groupId);
                if (group.IsValidObject() == true) return group;
            }
            return new Group();
        }

        /// <summary>
        /// Gets the device
        /// </summary>
        /// <param name="deviceId">ID of the device</param>
        public Device FindDevice(string deviceId)
        {
            Device dev = this.Devices?.Find(x => x.Id == deviceId);
            return dev == null ? new Device() : dev;
        }

        /// <summary>
        /// Gets the mode
        /// </summary>
        /// <param name="modeId">ID of the mode</param>
        public Mode FindMode(string modeId)
        {
            Mode mode = this.Modes?.Find(x => x.Id == modeId);
            return mode == null ? new Mode() : mode;
        }

        public void AddPlace(Place place)
        {
            if (this.Places.Contains(place) == false)
            {
                // The insert position is the first element that BaseSearch.Find matches for this
                // Index. Contains stops the same object from being added twice.
                BaseSearch target = new BaseSearch((int)place.Index);
                int index = this.Places.FindIndex(target.Find);
                this.Places.Insert(index, place);
            }

        }
        public void AddDevice(Device device)
        {
            if (this.Devices.Contains(device) == false)
            {
                BaseSearch target = new BaseSearch((int)device.Index);
                int index =this.Devices.FindIndex(target.Find);
                this.Devices.Insert(index, device);
                // Each device type is recorded once, in first-seen order, and only when a new
                // device is added.
                if(ConnectedDeviceTypes.Contains(device.DeviceType) == false)
                {
                    ConnectedDeviceTypes.Add(device.DeviceType);
                }
            }
        }
        public void AddMode(Mode mode)
        {
            if (this.Modes.Contains(mode) == false)
            {
                BaseSearch target = new BaseSearch((int)mode.Index);
                int index = this.Modes.FindIndex(target.Find);
                this.Modes.Insert(index, mode);
            }
        }
    }
}
