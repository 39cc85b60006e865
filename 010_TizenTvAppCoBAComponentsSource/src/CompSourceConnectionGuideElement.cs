/*
 * Builds a connection-guide element from a resource preview JSON and takes its title from that
 * JSON, passing the parent ID and TITLE along to the extractor.
 */
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    internal class CompSourceConnectionGuideElement : CompSourceElementBase
    {
        public static readonly string TITLE = "Connection Guide";

        public override void Update()
        {
            UIJson = ResourceSource.SourcePreviewWithoutExtension(CompSourceConnectionGuide.CONNECTION_GUIDE);
            FSLogger.DebugC(UIJson);
            title = CompSourceCommon.ExtractTitle(parent.ID, UIJson, TITLE);
        }

        /// <summary>
        /// Passes false to the base, unlike the other elements here, and overrides no event
        /// registration.
        /// </summary>
        public CompSourceConnectionGuideElement(TV.Service.CoBA.BPI.Entity entity)
        : base(entity, false)
        {
        }
    }
}
