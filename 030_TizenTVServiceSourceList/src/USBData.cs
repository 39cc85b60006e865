using System;
using System.ComponentModel;
using System.Text.Json;
using System.Text.Json.Serialization;

using Tizen;

namespace Tizen.TV.Service.SourceList
{
    /// <summary>
    /// This is USBData class.
    /// </summary>
    public class USBData
    {
        /// <summary>
        /// Initializes a new instance of the USBData class.
        /// </summary>
        /// <param name="calledApp"></param>
        /// <param name="deviceType"></param>
        /// <param name="deviceName"></param>
        /// <param name="vendorName"></param>
        /// <param name="devicePath"></param>
        /// <remarks>Deprecated since API 4</remarks>
        [Obsolete("USBData constructor without volumename is deprecated, please use new constructor instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public USBData(string calledApp, string deviceType, string deviceName, string vendorName, string devicePath)
        {
            // volumeName stays null with this constructor.
            this.calledApp = calledApp;
            this.deviceType = deviceType;
            this.deviceName = deviceName;
            this.vendorName = vendorName;
            this.devicePath = devicePath;
        }

        /// <summary>
        /// Initializes a new instance of the USBData class.
        /// </summary>
        /// <param name="calledApp"></param>
        /// <param name="deviceType"></param>
        /// <param name="deviceName"></param>
        /// <param name="vendorName"></param>
        /// <param name="volumeName"></param>
        /// <param name="devicePath"></param>
        public USBData(string calledApp, string deviceType, string deviceName, string vendorName, string volumeName, string devicePath)
        {
            // Used by the converter, which supplies "" for any field missing from the JSON.
            this.calledApp = calledApp;
            this.deviceType = deviceType;
            this.deviceName = deviceName;
            this.vendorName = vendorName;
            this.volumeName = volumeName;
            this.devicePath = devicePath;
        }

        /// <summary>
        /// Gets the calledApp which contains the name of the APP to be called when MBR UCP user selects this device.
        /// </summary>
        public string calledApp { get; }

        /// <summary>
        /// Gets the deviceType value which is reported as a specific string when source is selected.
        /// </summary>
        public string deviceType { get; }

        /// <summary>
        /// Gets the deviceName value which is reported with a specific string when source is selected.
        /// </summary>
        public string deviceName { get; }

        /// <summary>
        /// Gets the vendorName value which is reported to have a specific string when source is selected.
        /// </summary>
        public string vendorName { get; }


        /// <summary>
        /// Gets the volumeName value of USB.
        /// </summary>
        public string volumeName { get; }

        /// <summary>
        /// Gets the devicePath value which is reported as the source path when source is selected.
        /// </summary>
        public string devicePath { get; }
    }
}
