/*
 * Describes one input source: its type, names, icon paths, connection and power state, MBR fields,
 * USB details and condition flags. The source cache stores these records as JSON. Equality
 * compares most properties but not all, so two records can be equal while their stored data still
 * differs.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Newtonsoft.Json;

namespace Tizen.TV.Service.CoBA.Core.Manager
{
    public sealed class SourceInfo : global::System.IEquatable<SourceInfo>
    {
        /// <summary>
        /// Compares field by field. EditIconPath, MbrActivityMode and ExtraPreSourceID are not
        /// compared, and mounted is runtime only. SettingMethod matters only when both DetectedName
        /// values are PC, and Conditions are compared with the IsAvailable bit cleared, so a change
        /// in availability alone leaves two records equal. Example: two PC entries that differ only
        /// in SettingMethod are unequal, while two entries with another DetectedName that differ
        /// only in SettingMethod are equal.
        /// </summary>
        public bool Equals(SourceInfo other)
        {

            if (SourceType == other.SourceType
                && EditName == other.EditName
                && DetectedName == other.DetectedName
                && IconPath == other.IconPath
                && LauncherFocusedIconPath == other.LauncherFocusedIconPath
                && LauncherUnfocusedIconPath == other.LauncherUnfocusedIconPath
                && OrgIconPath == other.OrgIconPath
                && UniqueKey == other.UniqueKey
                && ConnectionState == other.ConnectionState
                && PowerState == other.PowerState
                && MbrActivityIndex == other.MbrActivityIndex
                && UsbCalledApp == other.UsbCalledApp
                && UsbDeviceType == other.UsbDeviceType
                && UsbDeviceName == other.UsbDeviceName
                && UsbVendorName == other.UsbVendorName
                && UsbVolumeName == other.UsbVolumeName
                && UsbDevicePath == other.UsbDevicePath
                && SourceCategory == other.SourceCategory
                && EditDeviceType == other.EditDeviceType
                && (!(DetectedName == "PC" && other.DetectedName == "PC") || SettingMethod == other.SettingMethod)
                && (Conditions & (~SourceCondition.IsAvailable)) == (other.Conditions & (~SourceCondition.IsAvailable))
                )
                return true;
            else
                return false;
        }

        /* Standard Item */
        public SourceType                   SourceType { get; set; } = SourceType.Undefined;
        public string                       EditName { get; set; } = null;
        public string                       DetectedName { get; set; } = null;
        public string                       IconPath { get; set; } = null;
        public string                       LauncherFocusedIconPath { get; set; } = null;
        public string                       LauncherUnfocusedIconPath { get; set; } = null;
        public string                       OrgIconPath { get; set; } = null;
        /// <summary>
        /// Initialized empty rather than null, and not part of Equals.
        /// </summary>
        public Dictionary<string, string>   EditIconPath { get; set; } = new Dictionary<string, string>();
        public string                       UniqueKey { get; set; } = null;
        /* Common Item - To be use most sources */
        public bool                         ConnectionState { get; set; } = false;
        public SourcePowerState             PowerState { get; set; } = SourcePowerState.Unknown;
        /// <summary>
        /// Invalid is the unset value, and IsMbrChanged treats an equal index as a change only when
        /// it is not Invalid.
        /// </summary>
        public SourceMbrActivityIndex       MbrActivityIndex { get; set; } = SourceMbrActivityIndex.Invalid;
        /* Plug-In Item to be use in below sources. */
        //USB
        public string                       UsbCalledApp { get; set; } = null;
        public string                       UsbDeviceType { get; set; } = null;
        public string                       UsbDeviceName { get; set; } = null;
        public string                       UsbVendorName { get; set; } = null;
        public string                       UsbVolumeName { get; set; } = null;
        public string                       UsbDevicePath { get; set; } = null;
        //Common
        public SourceCategory               SourceCategory { get; set; } = SourceCategory.None;
        public string                       EditDeviceType { get; set; } = null;

        /// <summary>
        /// JsonIgnore keeps this runtime flag out of the cache file, so it is false after loading.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]internal bool                       mounted = false;            // Runtime Information

        public SourceMbrActivityMode        MbrActivityMode { get; set; } = SourceMbrActivityMode.None;
        public SourceSettingMethod          SettingMethod { get; set; } = SourceSettingMethod.None;
        /// <summary>
        /// This is a public field, not a property, but Json.NET still serializes it, and Equals
        /// ignores it.
        /// </summary>
        public string                       ExtraPreSourceID = null;
        /// <summary>
        /// A flags value combined with bitwise operators, and IsAvailable is the only bit masked
        /// out in Equals.
        /// </summary>
        public SourceCondition              Conditions { get; set; } = SourceCondition.None;
    }
}
