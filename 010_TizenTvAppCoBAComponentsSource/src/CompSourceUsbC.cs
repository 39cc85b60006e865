/*
 * Provides a USB-C source layer whose source change resolves a name and an icon, then asks
 * CompSourceCommon to switch to this instance. Resource defaults fill in whatever the element or
 * source info lack, and the component is always editable.
 */
using Core = Tizen.TV.Service.CoBA.Core;
using static Tizen.Tv.App.CoBA.Components.Source.ResourceSource;
using System;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.Core.Util;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    public class CompSourceUsbC : CompSourceBase
    {
        public static readonly string CLASS_ID = "s/source.layer.usb_c";

        public CompSourceUsbC(Core.Component parent, string instanceId, SourceInfo sourceInfo) :
            base(parent, CLASS_ID, instanceId, sourceInfo) {
            Elements = new Element[]
            {
                new CompSourceUsbCElement(this)
            };

            CurrentElement = Elements[0];
        }

        public static Component Alloc(Core.Component parent, string instanceId) {
            return CreateSourceInstance(typeof(CompSourceUsbC), parent, instanceId);
            }

        public override void DoSourceChange() {
            // Without SourceInfo, neither the resource lookup nor the name can be resolved, so the
            // call fails at once.
            if(SourceInfo == null) 
            {
                throw new Exception("Invalid Source Info : [" + ID + "]");
            }

            // This is null if the current element has another type, and then the icon and prefix
            // title fall back to the default and null.
            CompSourceUsbCElement element = this.CurrentElement as CompSourceUsbCElement;

            Tuple<string, string, string, string, string> defaultSourceInfo;
            ResourceSource.GetResourceInfoWithFullPath(ComponentType.layer, SourceInfo.SourceType.ToString(), out defaultSourceInfo);
            string sourceName = base.InstanceID;
            // The default resource name is used only when no detected name exists; otherwise the
            // source type string is used.
            string componentName = SourceInfo.DetectedName == null ? defaultSourceInfo.Item1 : SourceInfo.SourceType.ToString();
            string iconPath = element == null ? null : element.sourceIconPath;
            if (iconPath == null)
                iconPath = defaultSourceInfo.Item2;

            // The instance ID serves as the source name to switch to.
            CompSourceCommon.ChangeSource(sourceName, new Tuple<string, string>(componentName, iconPath), element == null ? null : element.prefixTitle, IsSupportMSLayer);
        }

        public override bool IsEditable()
        {
            return true;
        }

    }
}
