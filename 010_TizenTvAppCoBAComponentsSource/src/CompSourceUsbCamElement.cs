/*
 * Source element that names one app of interest and adds a current-source monitor after base event
 * registration.
 */
using Tizen.TV.Service.CoBA.BPI;
using System.Collections.Generic;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    internal class CompSourceUsbCamElement : CompSourceElementBase
    {
        public CompSourceUsbCamElement(Entity entity) : base(entity,true)
        {
        }

        public override List<string> GetInterestAPPIDs() { return new List<string> { "com.quavilor.tv.UsbCameraApp" }; }

        public override void RegisterEvent()
        {
            base.RegisterEvent();

            // Runs only after base.RegisterEvent has finished.
            CreateCurrentSourceMonitor();
        }
    }
}
