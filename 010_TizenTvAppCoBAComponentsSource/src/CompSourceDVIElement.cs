/*
 * Source element that refreshes its icon path before each base state update, reports the tv-viewer
 * app ID as its only interest, and adds a current-source monitor once base events are registered.
 */
using System.Collections.Generic;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    internal class CompSourceDVIElement : CompSourceElementBase
    {
        public override bool Update(TV.Service.CoBA.Core.Manager.CurrentSourceState currentSourceState)
        {
            UpdateIconPath();
            return base.Update(currentSourceState);
        }

        /// <summary>
        /// A new list is built on every call, so callers get their own copy.
        /// </summary>
        public override List<string> GetInterestAPPIDs()
        {
            return new List<string> { "org.tizen.tv-viewer" };
        }

        public override void RegisterEvent()
        {
            base.RegisterEvent();

            CreateCurrentSourceMonitor();
        }

        public CompSourceDVIElement(TV.Service.CoBA.BPI.Entity entity)
            : base(entity, true)
        {
        }
    }
}
