/*
 * Source element for an AV entity that refreshes its icon path before each base update, reports a
 * single interest app ID, and adds a current-source monitor after the base event registration.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core.Manager;


namespace Tizen.Tv.App.CoBA.Components.Source
{
    internal class CompSourceAVElement : CompSourceElementBase
    {
        public CompSourceAVElement(Entity entity) : base(entity, true) {
        }

        public override bool Update(CurrentSourceState currentSourceState) {
            // Runs before the base update, whose result is returned unchanged.
            UpdateIconPath();
            return base.Update(currentSourceState);
        }

        public override List<string> GetInterestAPPIDs() {
            return new List<string> { "org.tizen.tv-viewer" };
        }

        public override void RegisterEvent() {
            base.RegisterEvent();
            // Created only after base registration, with a null argument.
            CreateCurrentSourceMonitor(null);
        }
    }
}
