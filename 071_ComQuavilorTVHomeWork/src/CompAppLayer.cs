/*
 * Defines the component registered under class id "s/app.layer". It holds a single element whose
 * UI description is a fixed JSON config object. Alloc builds the component, and the constructor
 * wires a control with an empty item cache and makes the one element current.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Newtonsoft.Json.Linq;

namespace Com.Quavilor.TV.Home.Work
{
    public class AppLayerElement : Element
    {
        public AppLayerElement(Entity parent, string json = null)
            : base(parent, json)
        {
            FSLogger.ErrorC("UpdateItem: parent=%s1, json: %s2", parent?.ID, json);
        }

        public override void Update()
        {
            // Each call builds a fresh object from three constant fields, so UIJson comes out the
            // same every time, whatever json was passed to the constructor.
            JObject obj = new JObject();
            obj.Add("title", "Business Process (Work)");
            obj.Add("type", "Config");
            obj.Add("hide_priority", "window");
            UIJson = obj.ToString();
            return;
        }
    }

    public class CompAppLayer : Component
    {
        public static readonly string CLASS_ID = "s/app.layer";

        public CompAppLayer(Component parent, string instanceId)
            : base(parent, CLASS_ID, instanceId)
        {
            m_control = new ComponentControl(this, new CompAppLayerCache());
            // The one-element array must exist before CurrentElement takes index 0 from it.
            Elements = new Element[] { new AppLayerElement(this) };
            CurrentElement = Elements[0];
        }

        /// <summary>
        /// Factory with the (parent, instanceId) shape that returns the concrete component typed as
        /// Component.
        /// </summary>
        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompAppLayer(parent, instanceId);
        }
    }
}
