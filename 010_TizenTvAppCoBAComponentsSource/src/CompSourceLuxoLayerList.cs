/*
 * Lists the LUXO layer's children from the device IDs that CompSourceLuxoLayer publishes in
 * SourceData. It returns an empty array when TV-to-LUXO is off.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    public class CompSourceLuxoLayerList : Tizen.TV.Service.CoBA.Core.ComponentCache
    {
        public CompSourceLuxoLayerList()
        {
        }
        public override bool GetItems(out string[] items)
        {
            List<string> itemList = new List<string>();

            // Without this property no LUXO entry is listed, not even the device list component.
            if (FSSystemProperty.IsTVtoLuxo)
            {
                foreach (string instanceId in SourceData.GetInstance().LuxoDeviceList)
                {
                    // Duplicate IDs are skipped while order is kept. For example, [A, A, B] gives
                    // A, B.
                    if (!itemList.Contains(instanceId))
                    {
                        itemList.Add(instanceId);
                        FSLogger.InfoC("Add Device for LUXO - {0}", instanceId);
                    }
                }

                // The device list component is appended after all device entries, whenever the
                // feature is on.
                itemList.Add(Globals.CLASS_ID_EXTERNAL_TV_TO_LUXO_DEVICE_LIST);
            }

            items = itemList.ToArray();
            return true;
        }
    }
}
