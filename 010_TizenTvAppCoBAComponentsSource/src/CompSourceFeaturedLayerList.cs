/*
 * Builds the featured layer's child list. GetItems adds the USB camera component when that feature
 * is supported and a USB camera currently appears in SourceManager's source info list. It then
 * adds the remote workspace layer when ComponentManager reports that class ID as available, logs
 * the result and always returns true.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    public class CompSourceFeaturedLayerList : Tizen.TV.Service.CoBA.Core.ComponentCache
    {
        /// <summary>
        /// The component is passed to the base cache, and GetItems reads its IsVirtual flag through
        /// m_component.
        /// </summary>
        public CompSourceFeaturedLayerList(Component component) : base(component)
        {
        }
        public override bool GetItems(out string[] items)
        {
            List<string> itemList = new List<string>();

            if (CompSourceCommon.IsUSBCamSupported)
            {
                Dictionary<string, SourceInfo> currentDeviceList;
                SourceManager.GetInstance().GetCurrentSourceInfoList(out currentDeviceList);
                // The source info dictionary is keyed by SourceType name. A null dictionary is
                // treated as having no camera.
                if(currentDeviceList != null && currentDeviceList.ContainsKey(SourceType.USBCAM.ToString()))
                {
                    itemList.Add(CompSourceCommon.GenerateComponentID(SourceType.USBCAM));
                }
            }

            // When both checks pass, the order is the USB camera first and the remote workspace
            // second.
            if (Singleton<ComponentManager>.GetInstance().AvailableClassID("s/source.layer.remoteworkspace"))
            {
                itemList.Add("s/source.layer.remoteworkspace");
            }

            items = itemList.ToArray();

            // Logs T or F for the virtual flag, then each item on its own line.
            FSLogger.InfoC("GetItems (Virtual: {0})", this.m_component.IsVirtual ? "T" : "F");
            foreach(string name in items)
            {
                FSLogger.InfoC("  [CFL]: {0}", name);
            }

            return true;
        }
    }
}
