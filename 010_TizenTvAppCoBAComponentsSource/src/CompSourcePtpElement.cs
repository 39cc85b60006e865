/*
 * Source element that lists three content-player application IDs as its interest and adds a
 * current-source monitor after base event registration.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    internal class CompSourcePtpElement : CompSourceElementBase
    {
        public CompSourcePtpElement(Entity entity) : base(entity, true)
        {
        }

        public override List<string> GetInterestAPPIDs()
        {
            // Each call builds a new list, so a caller changing it leaves later results
            // unaffected.
            return new List<string>(){"com.quavilor.tv.mycontents", "org.tizen.mycontent-photo-player-tv", "org.tizen.mycontent-video-player-tv"};
        }

        public override void RegisterEvent()
        {
            base.RegisterEvent();
            CreateCurrentSourceMonitor();
        }
    }
}
