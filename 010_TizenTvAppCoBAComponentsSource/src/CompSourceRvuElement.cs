/*
 * Source element that adds nothing to its base beyond passing the entity and true.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    internal class CompSourceRvuElement : CompSourceElementBase
    {
        public CompSourceRvuElement(Entity entity) : base(entity, true)
        {
        }
    }
}
