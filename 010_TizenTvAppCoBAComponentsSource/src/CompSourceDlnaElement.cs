/*
 * Source element whose state update goes through a three-argument overload with both flags true,
 * skipping the icon-path refresh the other monitored elements do, and which tracks three
 * content-player app IDs.
 */
using System.Collections.Generic;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    internal class CompSourceDlnaElement : CompSourceElementBase
    {
        public override bool Update(TV.Service.CoBA.Core.Manager.CurrentSourceState currentSourceState)
        {
            return Update(currentSourceState, true, true);
        }

        public override List<string> GetInterestAPPIDs()
        {
            return new List<string> { "com.quavilor.tv.mycontents", "org.tizen.mycontent-photo-player-tv", "org.tizen.mycontent-video-player-tv" };
        }

        public override void RegisterEvent()
        {
            base.RegisterEvent();

            // The monitor is created only after the base registration has run.
            CreateCurrentSourceMonitor();
        }

        public CompSourceDlnaElement(TV.Service.CoBA.BPI.Entity entity)
            : base(entity, true)
        {
        }
    }
}
