/*
 * Source element whose interest list holds four content and player apps, with a current-source
 * monitor added after base event registration.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    internal class CompSourceUsbElement : CompSourceElementBase
    {
        public CompSourceUsbElement(Entity entity) : base(entity,true)
        {
        }

        public override List<string> GetInterestAPPIDs() 
        { 
            // Builds a new four-item list on every call, so changing one result leaves later calls
            // unaffected.
            return new List<string>() { "com.quavilor.tv.mycontents", "org.tizen.mycontent-photo-player-tv", "org.tizen.mycontent-video-player-tv", "org.tizen.pvrplayer" }; 
        }

        public override void RegisterEvent()
        {
            base.RegisterEvent();
            CreateCurrentSourceMonitor();
        }
    }
}
