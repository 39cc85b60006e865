/*
 * Builds the universal remote setup source element's preview UI JSON on each Update and takes its
 * display title from that JSON.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    internal class CompSourceUniversalRemoteElement : CompSourceElementBase
    {
        public static readonly string TITLE = "Universal Remote Setup";

        public CompSourceUniversalRemoteElement(Entity parent) : base(parent,false)
        {
        }

        public override void Update()
        {
            base.UIJson = ResourceSource.SourcePreviewWithoutExtension(CompSourceUniversalRemote.UNIVERSAL_REMOTE);
            FSLogger.DebugC(base.UIJson);
            // Must follow the UIJson assignment, since the title is extracted from the JSON just
            // built, along with parent.ID and TITLE.
            title = CompSourceCommon.ExtractTitle(parent.ID, base.UIJson, TITLE);
        }
    }
}
