/*
 * Defines a system-layer component that has no child items and shows one element whose UI JSON is
 * a fixed config object. The constructor wires a ComponentControl with an empty cache, creates the
 * only element and makes it current, and Alloc is the factory used to create an instance for a
 * parent and instance ID.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Com.Quavilor.TV.Home.Media
{
    public class MediaSystemLayerCache : ComponentCache
    {
        /// <summary>
        /// Always succeeds with an empty array, so no child component IDs are loaded under this
        /// layer.
        /// </summary>
        public override bool GetItems(out string[] items)
        {
            items = new string[] { };
            return true;
        }
    }

    public class SystemLayerElement : Element
    {
        public SystemLayerElement(Entity parent, string json = null) : base(parent, json)
        {
            FSLogger.ErrorC("UpdateItem: parent=%s1, json: %s2", parent?.ID, json);
        }

        /// <summary>
        /// Rebuilds UIJson from constant values on every call, so repeated updates yield an
        /// identical string.
        /// </summary>
        public override void Update()
        {
            var jsonObj = new Newtonsoft.Json.Linq.JObject();
            jsonObj.Add("title", "Home Media Business");
            jsonObj.Add("type", "Config");
            jsonObj.Add("hide_priority", "window");
            UIJson = jsonObj.ToString();
        }
    }

    public class MediaSystemLayer : Component
    {
        public static readonly string CLASS_ID = "s/system.layer";

        public MediaSystemLayer(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            m_control = new ComponentControl(this, new MediaSystemLayerCache());
            Elements = new Element[] { new SystemLayerElement(this) };
            // Elements holds one entry, and CurrentElement has to reference it.
            CurrentElement = Elements[0];
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new MediaSystemLayer(parent, instanceId);
        }
    }
}
