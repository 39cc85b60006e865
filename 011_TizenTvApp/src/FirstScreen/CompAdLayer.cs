/*
 * Defines the ad layer component and registers it under a class ID. Its children come from
 * CompAdLayerCache through a plain ComponentControl, and it has a single CompAdLayerElement. Child
 * events go straight to Parent rather than through the base handler.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.FirstScreen
{
    internal class CompAdLayer : Component
    {
        public static readonly string CLASS_ID = "d/launcher.ad.layer";
        private CSTimer timer = null;
        private static readonly uint TIMER_DELAY = 20000; //20s

        public CompAdLayer(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            m_control = new ComponentControl(this, new CompAdLayerCache());
            Elements = new Element[] { new CompAdLayerElement(this) };
            CurrentElement = Elements[0];
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompAdLayer(parent, instanceId);
        }

        public override void OnExit()
        {
            base.OnExit();
        }

        public override void Run(int syncCount = 0)
        {
            base.Run(syncCount);
        }

        /// <summary>
        /// Child events are passed to Parent directly, without calling base.OnChildEvent, so this
        /// layer does no local child bookkeeping.
        /// </summary>
        public override void OnChildEvent(ChildEvent type, Component comp)
        {
            Parent.OnChildEvent(type, comp);
        }

    }
}
