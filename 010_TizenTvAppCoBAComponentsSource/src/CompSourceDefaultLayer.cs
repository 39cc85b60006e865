/*
 * Defines the component with class ID "s/source.defaultlayer", built the same way as the connect
 * layer. It has one CompSourceDefaultLayerElement as its only and current element, and a
 * ComponentControl backed by a CompSourceDefaultLayerList, which is also kept in layerList. Alloc
 * wraps the constructor.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    public class CompSourceDefaultLayer : Tizen.TV.Service.CoBA.Core.Component
    {
        public static readonly string CLASS_ID = "s/source.defaultlayer";
        private CompSourceDefaultLayerList layerList = null;
        public CompSourceDefaultLayer(Tizen.TV.Service.CoBA.Core.Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            Elements = new Element[] { new CompSourceDefaultLayerElement(this) };
            CurrentElement = Elements[0] as CompSourceDefaultLayerElement;
            // The children this control works with come from CompSourceDefaultLayerList.GetItems.
            m_control = new ComponentControl(this, layerList = new CompSourceDefaultLayerList());
        }

        public static Tizen.TV.Service.CoBA.Core.Component Alloc(Tizen.TV.Service.CoBA.Core.Component parent, string instanceId)
        {
            return new CompSourceDefaultLayer(parent, instanceId);
        }
    }
}
