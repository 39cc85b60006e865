/*
 * Defines the component registered under class id "s/system.layer", built the same way as the app
 * layer. It has one element with a fixed JSON config as its UI, and a control backed by a cache
 * that reports no items.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Newtonsoft.Json.Linq;

namespace Com.Quavilor.TV.Home.Work
{
    public class SystemLayerElement : Element
    {
        public SystemLayerElement(Entity parent, string json = null)
            : base(parent, json)
        {
            FSLogger.ErrorC("UpdateItem: parent=%s1, json: %s2", parent?.ID, json);
        }

        public override void Update()
        {
            // Each call builds the object from the same three constants, so UIJson is identical on
            // every update and ignores the constructor's json.
            JObject obj = new JObject();
            obj.Add("title", "Business Process (Work)");
            obj.Add("type", "Config");
            obj.Add("hide_priority", "window");
            UIJson = obj.ToString();
            return;
        }
    }

    public class CompSystemLayer : Component
    {
        public static readonly string CLASS_ID = "s/system.layer";

        public CompSystemLayer(Component parent, string instanceId)
            : base(parent, CLASS_ID, instanceId)
        {
            m_control = new ComponentControl(this, new CompSystemLayerCache());
            // The array is built first because CurrentElement is taken from its only slot.
            Elements = new Element[] { new SystemLayerElement(this) };
            CurrentElement = Elements[0];
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompSystemLayer(parent, instanceId);
        }
    }
}
