/*
 * Gives the featured layer element its UI JSON, taken unchanged from
 * ResourceSource.FeaturedPreviewLayer on each Update.
 */
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    public class CompSourceFeaturedLayerElement : Tizen.TV.Service.CoBA.BPI.Element
    {
        public CompSourceFeaturedLayerElement(Entity parent) :
             base(parent, null)
        {
        }

        public override void Update()
        {
            UIJson = ResourceSource.FeaturedPreviewLayer();
        }
    }
}
