/*
 * Plain data types for the edit-source popup. EditSourceUserData groups the source being edited,
 * the fixed popup texts and the device list, matching the editSourceInfo, fixedInfo and
 * deviceDataList keys described for the uiJson payload, and DeviceListItemData wraps one
 * DeviceData with a selection flag.
 */
using System.Collections.Generic;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Components;
using Tizen.NUI.Constants;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Widget.Source
{
    class EditSourceUserData
    {
        public EditSourceInfo editSourceInfo;
        public FixedInfo fixedInfo;
        public List<DeviceData> deviceDataList;
    }

    class EditSourceInfo
    {
        public string sourceId;
        public string sourceNumber;
        public string mbrIndex;
        public string deviceType;
        public string sourceName;
        public string isSourceNameReplaced;
        public DeviceData sourceData;
    }

    class FixedInfo
    {
        public string popupTitle;
        public string deviceIcon;
        public string editName;
        public string ok;
        public string mixItems;
    }

    class DeviceData
    {
        public string enumType;
        public string name;
        public string iconPath;
        public int index;
    }

    class DeviceListItemData
    {
        DeviceData data;
        public DeviceListItemData(DeviceData data)
        {
            this.data = data;
            // Every item starts unselected; the flag changes only through the public Selected
            // setter.
            Selected = false;
        }
        public DeviceData GetDeviceData()
        {
            return this.data;
        }
        public bool Selected { get; set; }
    }
}
