/*
 * Source element that refreshes its icon path before each base update, names one viewer
 * application ID as its interest, and adds a current-source monitor after base event registration.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    internal class CompSourceOPSElement : CompSourceElementBase
    {
        public CompSourceOPSElement(Entity entity) : base(entity, true)
        {
        }

        public override bool Update(CurrentSourceState currentSourceState)
        {
            // The icon path is refreshed first, ahead of the base update.
            UpdateIconPath();

            return base.Update(currentSourceState);
        }

        public override List<string> GetInterestAPPIDs()
        {
            return new List<string>(){"org.tizen.tv-viewer"};
        }

        public override void RegisterEvent()
        {
            base.RegisterEvent();
            CreateCurrentSourceMonitor();
        }
    }
}
