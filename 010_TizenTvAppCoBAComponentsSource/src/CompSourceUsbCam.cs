/*
 * Provides a USB camera source layer with one element. It refreshes itself when a source-list
 * change names its own instance ID.
 */
using Core = Tizen.TV.Service.CoBA.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static Tizen.Tv.App.CoBA.Components.Source.ResourceSource;
using System;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.Core.Util;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    public class CompSourceUsbCam : CompSourceBase
    {
        public static readonly string CLASS_ID = "s/source.layer.usbcam";

        public CompSourceUsbCam(Core.Component parent, string instanceId, SourceInfo sourceInfo) :
            base(parent, CLASS_ID, instanceId, sourceInfo) {
            Elements = new Element[]
            {
                new CompSourceUsbCamElement(this)
            };

            CurrentElement = Elements[0];
        }

        public static Component Alloc(Core.Component parent, string instanceId) {
            return CreateSourceInstance(typeof(CompSourceUsbCam), parent, instanceId);
        }

        public override void HandleSourceListChangedEvent(object sender, SourceListChangedEventArgs e) {
            // Events that don't list this instance are ignored.
            if(e.modifiedList.Contains(InstanceID)) 
            {
                FSLogger.InfoC("Modified Source : %s1", InstanceID);

                // The source info is stored before UpdateItem runs, so the refresh uses the new
                // data.
                UpdateSourceInfo(e.sourceInfoList[InstanceID], true);
                UpdateItem();
            }
        }
    }
}
