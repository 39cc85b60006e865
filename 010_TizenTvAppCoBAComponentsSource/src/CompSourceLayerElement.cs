/*
 * Builds the UI JSON for the source preview layer and, when the parent instance supports the
 * multiscreen layer feature, rewrites it with a different title and a group gap.
 */
using System;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    internal class CompSourceLayerElement : Element
    {
        private bool IsSupportMSLayer { get; set; } = false;

        public CompSourceLayerElement(Entity parent) : base(parent, null)
        {
            // Feature support is read once here, so later Update calls never re-check it.
            IsSupportMSLayer = CompSourceMultiviewCommon.HasSupportFeature(parent.InstanceID, Globals.SUPPORT_FEATURE_MULTISCREEN_LAYER);
        }

        public override void Update()
        {
            UIJson = ResourceSource.SourcePreviewLayer();

            // Must follow the assignment above, since it parses and replaces UIJson.
            UpdateMSLayer();
        }

        protected void UpdateMSLayer()
        {
            if (Parent != null && IsSupportMSLayer)
            {
                try
                {
                    var sourceJsonObj = Newtonsoft.Json.Linq.JObject.Parse(UIJson);
                    sourceJsonObj["title"] = ResourceSource.GetMSSourceLayerTitle();
                    // Add throws if "group_gap" already exists; UIJson is only reassigned
                    // afterwards, so any failure leaves the unmodified preview JSON.
                    sourceJsonObj.Add("group_gap", 2);
                    UIJson = sourceJsonObj.ToString();

                    FSLogger.Error("[MVP] [%s]:[%s]", Parent.ID, UIJson); // lock-ignore
                }
                catch (Exception ex)
                {
                    FSLogger.Error("parse error - %s", ex.Message); // lock-ignore
                }
            }
        }
    }
}
