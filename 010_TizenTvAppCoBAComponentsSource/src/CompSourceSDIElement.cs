/*
 * Source element that names one viewer application ID as its interest, refreshes its icon path
 * before each base update, and creates a current-source monitor once base events are registered.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    internal class CompSourceSDIElement : CompSourceElementBase
    {
        public CompSourceSDIElement(Entity entity) : base(entity, true)
        {
        }

        public override bool Update(CurrentSourceState currentSourceState)
        {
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
            // The monitor is created only after the base registration has finished.
            CreateCurrentSourceMonitor();
        }
    }
}
