/*
 * Source element that refreshes its icon path before the shared state update and adds a
 * current-source monitor after base event registration.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core.Manager;
using System.Collections.Generic;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    internal class CompSourceUsbCElement : CompSourceElementBase
    {
        public CompSourceUsbCElement(Entity entity) : base(entity,true)
        {
        }

        public override bool Update(CurrentSourceState currentSourceState)
        {
            // Refreshes the icon path before the base update, whose bool result is returned
            // unchanged.
            UpdateIconPath();
            return base.Update(currentSourceState);
        }

        /// <summary>
        /// Builds a new single-item list on each call.
        /// </summary>
        public override List<string> GetInterestAPPIDs() { return new List<string> { "org.tizen.tv-viewer" }; }

        public override void RegisterEvent()
        {
            base.RegisterEvent();

            CreateCurrentSourceMonitor();
        }
    }
}
