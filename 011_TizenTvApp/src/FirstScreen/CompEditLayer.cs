/*
 * Defines the layer component that holds the edit button. Its control takes children from
 * CompEditLayerCache, which lists only the edit class, and its single element becomes the current
 * element. The show and prepare overrides log a message and then defer to the base class.
 */
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.FirstScreen
{
    public class CompEditLayer : Component
    {
        /// <summary>
        /// Class ID
        /// </summary>
        public static readonly string CLASS_ID = "d/launcher.edit.layer";
        public CompEditLayer(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            m_control = new ComponentControl(this, new CompEditLayerCache());

            Elements = new Element[] { new CompEditLayerElement(this) };
            CurrentElement = Elements[0];
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompEditLayer(parent, instanceId);
        }

        public override void OnShow()
        {
            FSLogger.Debug("CompEditLayer OnShow");
            base.OnShow();
        }

        public override void OnPrepare()
        {
            FSLogger.Debug("CompEditLayer OnPrepare");
            base.OnPrepare();
        }
    }
}
