/*
 * Builds the setup entry shown on the home screen from two components: a layer and the preview it
 * holds. The layer's cache reports one child id, made from the preview class id and the layer's
 * own instance id. So each layer is paired with a preview of the same instance. The preview picks
 * a disclaimer launch type from its instance id, or from web-app setup data for other ids. When
 * selected, it hands that type and the action data to the disclaimer launcher.
 */
using System;
using System.Collections.Generic;

using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.Applications;

namespace Tizen.TV.Service.CoBA.Core
{
    internal class CompSetupLayer : Component
    {
        public const String CLASS_ID = "s/setup.layer";

        public CompSetupLayer(Component parent, String instanceId) : base(parent, CompSetupLayer.CLASS_ID, instanceId)
        {
            // The constructor runs SetID itself, so the element list and control exist once
            // construction returns.
            SetID(base.InstanceID);
        }

        public override void SetID(String instanceID)
        {
            base.SetID(instanceID);
            base.Elements = new Element[] { new CompSetupLayerElement(this) };
            base.CurrentElement = Elements[0];
            // The control gets a fresh cache bound to this component, so changing the id rebuilds
            // both the element and the child list.
            m_control = new ComponentControl(this, new CompCacheSetupLayer(this));
        }

        public static Component Alloc(Component parent, String instanceId)
        {
            return new CompSetupLayer(parent, instanceId);
        }
    }

    internal class CompCacheSetupLayer : ComponentCache
    {
        public CompCacheSetupLayer(Component component) : base(component)
        {
        }

        public override Boolean GetItems(out String[] items)
        {
            // Gives exactly one child, the preview component that shares this layer's instance id,
            // and always reports success.
            items = new String[] { Component.ComponentID(CompSetupPreview.CLASS_ID, m_component.InstanceID) };
            return true;
        }
    }

    internal class CompSetupLayerElement : Element
    {
        public CompSetupLayerElement(Entity parent) : base(parent, null)
        {
        }

        public override void Update()
        {
            // The layer's UI JSON comes from shared setup resources and does not depend on the
            // instance id.
            UIJson = ResourceSetup.GenerateUIJsonLayer();
        }
    }

    internal class CompSetupPreview : Component
    {
        public const String CLASS_ID = "s/setup.layer.preview";

        public CompSetupPreview(Component parent, String instanceId) : base(parent, CompSetupPreview.CLASS_ID, instanceId)
        {
            SetID(base.InstanceID);
        }

        private void CheckLauncherType()
        {
            // Only ids other than SETUPTV and TNCAGREE, compared without case, fetch web-app
            // preview and action data. For those two ids, uiData stays null and actionType keeps
            // its current value.
            if (!InstanceID.ToUpperInvariant().Equals("SETUPTV") && !InstanceID.ToUpperInvariant().Equals("TNCAGREE"))
            {
                FSLogger.DebugC("==========> Other Setup");
                launchType = Tizen.TV.Service.CoBA.Core.Util.Disclaimer.LaunchType.OtherSetup;
                uiData = Singleton<WebAppSetup>.GetInstance().WebAppSetupPreviewData(InstanceID);
                Singleton<WebAppSetup>.GetInstance().WebAppSetupActionData(InstanceID, out actionType, out application, out payload);
            }

            // For example, "setupTv" becomes TvSetup, and any other id whose fetched actionType is
            // "TV" does too. Ids whose action matches neither check keep OtherSetup.
            if (InstanceID.ToUpperInvariant().Equals("SETUPTV") || (actionType.Equals("TV")))
            {
                launchType = Tizen.TV.Service.CoBA.Core.Util.Disclaimer.LaunchType.TvSetup;
            }
            else if (InstanceID.ToUpperInvariant().Equals("TNCAGREE") || (actionType.Equals("SMARTHUB")))
            {
                launchType = Tizen.TV.Service.CoBA.Core.Util.Disclaimer.LaunchType.SmartHubSetup;
            }
        }

        public override void SetID(String instanceID)
        {
            base.SetID(instanceID);
            FSLogger.DebugC("instanceID:%s1", instanceID);
            // Must run before the element is built, because the element is created with the uiData
            // this fills in.
            CheckLauncherType();
            base.Elements = new Element[] { new CompSetupPreviewElement(this, uiData) };
            base.CurrentElement = Elements[0];
        }

        public override void OnSelected(Element element)
        {
            base.OnSelected(element);

            // Re-reads the launch data at selection time, so the launch uses current web-app
            // values and not the ones captured when the id was set.
            CheckLauncherType();
            Singleton<Util.Disclaimer>.GetInstance().Launch(launchType, actionType, application, payload);
        }

        public static Component Alloc(Component parent, String instanceId)
        {
            return new CompSetupPreview(parent, instanceId);
        }


        private Util.Disclaimer.LaunchType launchType;
        private Dictionary<String, String> uiData = null;
        /// <summary>
        /// Starts as an empty string, so the Equals checks have a value even for the two fixed ids
        /// that never fetch action data.
        /// </summary>
        private String actionType = "";
        private String application = null;
        private Dictionary<String, String> payload = null;
    }
}
