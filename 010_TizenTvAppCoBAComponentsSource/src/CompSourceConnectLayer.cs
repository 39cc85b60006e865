/*
 * Defines the component with class ID "s/source.connectlayer". Its constructor gives it exactly
 * one element, a CompSourceConnectLayerElement, which is also made the current element, and a
 * ComponentControl fed by a CompSourceConnectLayerList. Alloc is the factory form of that
 * constructor.
 */
using System;

using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    public class CompSourceConnectLayer : Tizen.TV.Service.CoBA.Core.Component
    {
        public static readonly String CLASS_ID = "s/source.connectlayer";
        private CompSourceConnectLayerList layerList = null;

        public CompSourceConnectLayer(Tizen.TV.Service.CoBA.Core.Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            Elements = new Element[] { new CompSourceConnectLayerElement(this) };
            // The cast cannot yield null here, because Elements[0] was created as a
            // CompSourceConnectLayerElement on the line above.
            CurrentElement = Elements[0] as CompSourceConnectLayerElement;

            // The list object is passed to the control and also kept in layerList by the same
            // assignment expression.
            m_control = new ComponentControl(this, layerList = new CompSourceConnectLayerList());
        }

        public static Tizen.TV.Service.CoBA.Core.Component Alloc(Tizen.TV.Service.CoBA.Core.Component parent, string instanceId)
        {
            return new CompSourceConnectLayer(parent, instanceId);
        }
    }
}
