/*
 * Regenerates the search layer's UI JSON from ResourceSearch on every Update, always passing 0 as
 * the data argument.
 */
using Newtonsoft.Json.Linq;
using ResourceSearch;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.CoBA.Components.Search
{
    internal sealed class SearchLayerElement : Element
    {
        public SearchLayerElement(Entity parent) : base(parent)
        {
        }

        public override void Update()
        {
            this.UIJson = ResourceSearch.ResourceSearch.Data(UIType.UISearchLayer, 0); ;
        }
    };
}
