/*
 * Source element that adds nothing beyond its base class, constructed with true.
 */
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    internal class CompSourceWIDIElement : CompSourceElementBase
    {
        public CompSourceWIDIElement(Entity entity) : base(entity,true)
        {
        }
    }
}
