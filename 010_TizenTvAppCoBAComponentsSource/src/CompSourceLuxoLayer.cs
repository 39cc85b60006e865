/*
 * Defines the LUXO layer component, "s/source.luxolayer". It reads a JSON list of instance IDs
 * from the vconf key Globals.VCONF_KEY_TV_TO_LUXO_INSTANCEID_LIST and turns each ID into a
 * component ID. It then publishes that list through SourceData, where
 * CompSourceLuxoLayerList.GetItems reads it. The constructor does one read-and-publish pass. Run
 * subscribes to key changes, and each change repeats the pass and reloads the control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.System;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    public class CompSourceLuxoLayer : Tizen.TV.Service.CoBA.Core.Component
    {
        public static readonly string CLASS_ID = "s/source.luxolayer";
        private CompSourceLuxoLayerList layerList = null;
        /// <summary>
        /// Working list rebuilt by GetLuxoVconfData. It is only copied out to SourceData, never
        /// shared by reference.
        /// </summary>
        List<string> currentLuxoDeviceList = new List<string>();

        public CompSourceLuxoLayer(Tizen.TV.Service.CoBA.Core.Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            Elements = new Element[] { new CompSourceLuxoLayerElement(this) };
            CurrentElement = Elements[0] as CompSourceLuxoLayerElement;

            m_control = new ComponentControl(this, layerList = new CompSourceLuxoLayerList());

            // Reading and publishing before any load means GetItems already sees the current
            // devices the first time it runs.
            GetLuxoVconfData();
            UpdateLuxoDeviceList();
        }

        public static Tizen.TV.Service.CoBA.Core.Component Alloc(Tizen.TV.Service.CoBA.Core.Component parent, string instanceId)
        {
            return new CompSourceLuxoLayer(parent, instanceId);
        }

        public override void Run(int syncCount = 0)
        {
            base.Run(syncCount);

            // Only from Run onward do vconf changes refresh the list. IntPtr.Zero is passed as the
            // user data.
            Vconf.NotifyKeyChanged(Globals.VCONF_KEY_TV_TO_LUXO_INSTANCEID_LIST, OnLuxoVconfCallback, global::System.IntPtr.Zero);
        }

        private void OnLuxoVconfCallback(IntPtr node, IntPtr userData)
        {
            FSLogger.DebugC();
            GetLuxoVconfData();
            UpdateLuxoDeviceList();
            // Load runs after SourceData is updated, so the cache's GetItems reads the new device
            // list.
            m_control.Load();
        }

        private void UpdateLuxoDeviceList()
        {
            // The old list object is emptied and then replaced by a copy made with ToList. A later
            // Clear of currentLuxoDeviceList therefore does not affect the published list.
            SourceData.GetInstance().LuxoDeviceList.Clear();
            SourceData.GetInstance().LuxoDeviceList = currentLuxoDeviceList.ToList();
        }

        private void GetLuxoVconfData()
        {
            // Cleared first, so an empty or null vconf string results in an empty device list.
            currentLuxoDeviceList.Clear();

            string TVToLuxoDeviceInfo = Vconf.GetString(Globals.VCONF_KEY_TV_TO_LUXO_INSTANCEID_LIST);
            if (!string.IsNullOrEmpty(TVToLuxoDeviceInfo))
            {
                // The value is expected to be a JSON array of objects. For example,
                // [{"instanceid":"a"},{"instanceid":"b"}] yields two entries.
                List<Dictionary<string, string>> data = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(TVToLuxoDeviceInfo);

                if (data != null)
                {
                    foreach (Dictionary<string, string> jSonParam in data)
                    {
                        string instancdId;
                        // If an object has no "instanceid" key, TryGetValue leaves instancdId
                        // null, and that null is still passed to ComponentID.
                        jSonParam.TryGetValue("instanceid", out instancdId);

                        string componentId = ComponentID(Globals.CLASS_ID_EXTERNAL_TV_TO_LUXO, instancdId);
                        currentLuxoDeviceList.Add(componentId);
                        FSLogger.InfoC("Add Device for LUXO - {0}", componentId);
                    }
                }
            }
        }
    }
}
