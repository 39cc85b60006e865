/*
 * Provides the WIDI source layer: it builds one element and makes it current. Its Alloc method
 * creates instances through the shared CreateSourceInstance factory.
 */
using Core = Tizen.TV.Service.CoBA.Core;
using static Tizen.Tv.App.CoBA.Components.Source.ResourceSource;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    public class CompSourceWIDI : CompSourceBase
    {
        public static readonly string CLASS_ID = "s/source.layer.widi";

        public CompSourceWIDI(Core.Component parent, string instanceId, SourceInfo sourceInfo) :
            base(parent, CLASS_ID, instanceId, sourceInfo) {
            Elements = new Element[]
            {
                new CompSourceWIDIElement(this)
            };

            CurrentElement = Elements[0];
        }

        /// <summary>
        /// Instances come from the shared factory with this type, not from a direct constructor
        /// call.
        /// </summary>
        public static Core.Component Alloc(Core.Component parent, string instanceId) {
            return CreateSourceInstance(typeof(CompSourceWIDI), parent, instanceId);
        }
    }
}
