/*
 * Defines the "s/systemsource" component together with its cache. The cache always lists
 * "s/source" as the single child. The component gets one CompSystemSourceElement as its only and
 * current element. OnShow, OnPrepare and OnSelected add debug logging around the base behaviour.
 */
using System;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    public class CompSystemSourceCache : ComponentCache
    {
        public override bool GetItems(out string[] items)
        {
            // A fixed, one-item list, with success always reported.
            items = new string[] { "s/source" };
            return true;
        }
    }
    public class CompSystemSource : Tizen.TV.Service.CoBA.Core.Component
    {
        public static readonly String CLASS_ID = "s/systemsource";

        public CompSystemSource(Tizen.TV.Service.CoBA.Core.Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            // Here the control is created before the elements, unlike in the layer components.
            m_control = new ComponentControl(this, new CompSystemSourceCache());
            // The element is constructed with this component and null as its second argument.
            Elements = new Element[] { new CompSystemSourceElement(this, null) };
            CurrentElement = Elements[0] as CompSystemSourceElement;
        }

        public static Tizen.TV.Service.CoBA.Core.Component Alloc(Tizen.TV.Service.CoBA.Core.Component parent, string instanceId)
        {
            return new CompSystemSource(parent, instanceId);
        }

        public override void OnShow()
        {
            FSLogger.DebugC("");
            base.OnShow();
        }

        public override void OnPrepare()
        {
            FSLogger.DebugC("");
            base.OnPrepare();
        }

        public override void OnSelected(Element element)
        {
            // The base selection handling runs before the log line, so the log reflects a
            // completed selection call.
            base.OnSelected(element);
            FSLogger.DebugC("{0} Selected", ID);
        }
    }
}
