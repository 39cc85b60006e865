/*
 * Builds the preview UI JSON for a setup component entity. The constructor picks a setup type from
 * the entity's instance ID. Update then regenerates UIJson: the built-in setup types need no extra
 * data, and any other ID pulls preview data for that instance from the web app setup singleton.
 */
using System;
using System.Collections.Generic;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    internal class CompSetupPreviewElement : Element
    {
        private CompSetupPreview parent = null;
        private ResourceSetup.SetupType SetupType;
        private string instanceId;
        private Dictionary<string, string> uiData = null;

        public CompSetupPreviewElement(Entity entity, Dictionary<string, string> uiData = null) : base(entity, null)
        {
            this.uiData = uiData;
            instanceId = entity.InstanceID;

            parent = entity as CompSetupPreview;
            FSLogger.DebugC("instanceId(%s1) parent.InstanceID.ToUpperInvariant():%s2", instanceId, entity.InstanceID.ToUpperInvariant());

            // Matching is case-insensitive, so an ID such as "setupTv" maps to SetupTV, and any ID
            // not listed falls to OtherSetup.
            switch (entity.InstanceID.ToUpperInvariant())
            {
                case "SETUPTV":
                    SetupType = ResourceSetup.SetupType.SetupTV;
                    break;
                case "TNCAGREE":
                    SetupType = ResourceSetup.SetupType.TnCAgree;
                    break;
                default:
                    SetupType = ResourceSetup.SetupType.OtherSetup;
                    break;
            }
        }
        ~CompSetupPreviewElement()
        {

        }
        public override void Update()
        {
            FSLogger.DebugC("SetupType:%s1", FSLogger.GetEnumName(SetupType));
            // For OtherSetup the data is fetched on every Update and replaces whatever was passed
            // to the constructor; if the fetch yields null, UIJson keeps its previous value.
            if (SetupType.Equals(ResourceSetup.SetupType.OtherSetup))
            {
                uiData = Singleton<WebAppSetup>.GetInstance().WebAppSetupPreviewData(instanceId);
                if (uiData != null)
                {
                    FSLogger.DebugC("uiData:%s1", uiData["title"]);
                    UIJson = ResourceSetup.GenerateUIJsonPreview(SetupType, uiData);
                }
            }
            else
            {
                UIJson = ResourceSetup.GenerateUIJsonPreview(SetupType, null);
            }
        }
    }
}
