using System;
using System.Collections.Generic;
using System.Linq;
using Tizen;

namespace Quavilor.Tizen.SmartThings.Client
{
    /// <summary>
    /// This class provides the information of common group
    /// </summary>
    public abstract class CommonGroup
    {
        /// <summary>
        /// The list starts empty and is replaced, never nulled, so DeviceList always has a
        /// collection to wrap.
        /// </summary>
        private List<String> _deviceList;

        /// <summary>
        /// This construct initialize CommonGroup object.
        /// </summary>
        internal CommonGroup() {
            _deviceList = new List<String>();
        }

        /// <summary>
        /// Gets the Id attribute of common group.
        /// </summary>
        public string Id { get; internal set; }

        /// <summary>
        /// Gets the name attribute of common group.
        /// </summary>
        public string Name { get; internal set; }

        /// <summary>
        /// Gets the nick attribute of common group.
        /// </summary>
        public string Nick { get; internal set; }

        /// <summary>
        /// Gets the owner attribute of common group.
        /// </summary>
        public string Owner { get; internal set; }

        /// <summary>
        /// Gets the type attribute of common group.
        /// </summary>
        public string Type { get; internal set; }

        /// <summary>
        /// Gets the device list attribute of common group.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<string> DeviceList
        {
            get
            {
                // The read-only view wraps the list that exists at call time. After
                // AddUpdateDeviceList swaps in a new list, a view taken earlier no longer follows
                // it.
                return _deviceList.AsReadOnly();
            }
        }

        internal void AddDeviceList(string[] deviceList, int listCnt)
        {
            // listCnt must not exceed the array length, or indexing throws. Duplicates are kept
            // here.
            for(int i = 0; i < listCnt; i++)
            {
                _deviceList.Add(deviceList[i]);
            }
        }

        internal void AddUpdateDeviceList(string[] deviceList, int listCnt, out string removeDevice)
        {
            removeDevice = String.Empty;
            // The old list is scanned before any additions, because adding while enumerating would
            // throw. The whole array is searched, not just the first listCnt entries. If several
            // devices are missing, removeDevice holds the last one found.
            foreach (var device in _deviceList)
            {
                if (!deviceList.Contains(device))
                {
                    removeDevice = device;
                    Log.Debug(SmartThingsClientError.LogTag, "Remove Device ID : " + removeDevice);
                }
            }

            for (int i = 0; i < listCnt; i++)
            {
                _deviceList.Add(deviceList[i]);
            }

            // Devices the update no longer lists are dropped, and Distinct keeps the first
            // occurrence in order. For example, [a,b] updated with [b,c] becomes [b,c].
            _deviceList = _deviceList.Where(deviceList.Contains).Distinct().ToList();
        }
    }
}
