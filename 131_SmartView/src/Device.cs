using System;
using System.Collections.Generic;

namespace SmartView
{
    /// <summary>
    /// This defines a SmartView device.
    /// </summary>
    public class Device
    {
        private const string LogTag = "smartviewsdk-api";

        private const string DUID_KEY = "duid";
        private const string MODEL_KEY = "model";
        private const string DESCRIPTION_KEY = "description";
        private const string NETWORK_TYPE_KEY = "networkType";
        private const string SSID_KEY = "ssid";
        private const string IP_KEY = "ip";
        private const string FIRMWARE_VERSION_KEY = "firmwareVersion";
        private const string NAme_KEY = "name";
        private const string ID_KEY = "id";
        private const string UDN_KEY = "udn";
        private const string RESOLUTION_KEY = "resolution";
        private const string COUNTRY_CODE_KEY = "countryCode";
        private const string PLATFORM_KEY = "OS";
        private const string WIFIMAC_KEY = "wifiMac";
        private static PrivilegeUtil privTest = new PrivilegeUtil();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data"> The device value. </param>
        private Device(Dictionary<string, object> data)
        {
            // All fourteen keys are mandatory; any missing key throws KeyNotFoundException and no
            // device is created.
            try
            {
                // Call privilege checker
                privTest.PrivilegeChecker();
                this.Duid = data[DUID_KEY].ToString();
                this.Model = data[MODEL_KEY].ToString();
                this.Description = data[DESCRIPTION_KEY].ToString();
                this.NetworkType = data[NETWORK_TYPE_KEY].ToString();
                this.Ssid = data[SSID_KEY].ToString();
                this.Ip = data[IP_KEY].ToString();
                this.FirmwareVersion = data[FIRMWARE_VERSION_KEY].ToString();
                this.Name = data[NAme_KEY].ToString();
                this.Id = data[ID_KEY].ToString();
                this.Udn = data[UDN_KEY].ToString();
                this.Resolution = data[RESOLUTION_KEY].ToString();
                this.CountryCode = data[COUNTRY_CODE_KEY].ToString();
                // The platform comes from the key "OS", unlike the lowercase camel-case keys used
                // elsewhere.
                this.Platform = data[PLATFORM_KEY].ToString();
                this.WifiMac = data[WIFIMAC_KEY].ToString();
            }
            catch (MethodAccessException e)
            {
                Tizen.Log.Fatal(LogTag, "MethodAccessException , Access Denied for Method");
                throw e;
            }


        }

        /// <summary>
        /// Creates a device instance for the SmartView service.
        /// </summary>
        /// <param name="data"> The device value. </param>
        /// <returns> A device instance for the SmartView service. </returns>
        public static Device Create(Dictionary<string, object> data)
        {
            return new Device(data);
        }

        /// <summary>
        /// Gets the Duid.
        /// </summary>
        public string Duid { get; }

        /// <summary>
        /// Gets the model of the device.
        /// </summary>
        public string Model { get; }

        /// <summary>
        /// Gets the description of the device.
        /// </summary>
        public string Description { get; }

        /// <summary>
        /// Gets the network type of the device.
        /// </summary>
        public string NetworkType { get; }

        /// <summary>
        /// Gets the ssid of the device.
        /// </summary>
        public string Ssid { get; }

        /// <summary>
        /// Gets the IP of the device.
        /// </summary>
        public string Ip { get; }

        /// <summary>
        /// Gets the firmware version of the device.
        /// </summary>
        public string FirmwareVersion { get; }

        /// <summary>
        /// Gets the name of the device.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Gets the id of the device.
        /// </summary>
        public string Id { get; }

        /// <summary>
        /// Gets the a unique identifier as defined in serial number structure of the device.
        /// </summary>
        public string Udn { get; }

        /// <summary>
        /// Gets the resolution of the device.
        /// </summary>
        public string Resolution { get; }

        /// <summary>
        /// Gets the country code of the device.
        /// </summary>
        public string CountryCode { get; }

        /// <summary>
        /// Gets the platform of the device.
        /// </summary>
        public string Platform { get; }

        /// <summary>
        /// Gets the wifi mac address of the device.
        /// </summary>
        public string WifiMac { get; }

        /// <summary>
        /// Gets the string representation for the device.
        /// </summary>
        /// <returns> A string that represents the current device object. </returns>
        public override string ToString()
        {
            // Fields are separated by blank lines; Ssid is the one property left out of this text.
            return this.Id + "\n\n" +
                this.Name + "\n\n" +
                this.Duid + "\n\n" +
                this.Model + "\n\n" +
                this.Ip + "\n\n" +
                this.Description + "\n\n" +
                this.NetworkType + "\n\n" +
                this.FirmwareVersion + "\n\n" +
                this.Udn + "\n\n" +
                this.Resolution + "\n\n" +
                this.CountryCode + "\n\n" +
                this.Platform + "\n\n" +
                this.WifiMac;
        }
    }
}
