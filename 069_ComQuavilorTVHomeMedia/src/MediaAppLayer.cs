/*
 * Defines an app-layer component that has no child items and shows one element whose UI JSON is a
 * fixed config object. The constructor wires a ComponentControl with an empty cache, builds the
 * single element and makes it current, and Alloc is the factory that creates an instance for a
 * given parent and instance ID.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Com.Quavilor.TV.Home.Media
{
    public class MediaAppLayerCache : ComponentCache
    {
        /// <summary>
        /// Reports success with an empty array, so this layer has no child component IDs to load.
        /// </summary>
        public override bool GetItems(out string[] items)
        {
            items = new string[] { };
            return true;
        }
    }

    public class AppLayerElement : Element
    {
        public AppLayerElement(Entity parent, string json = null) : base(parent, json)
        {
            FSLogger.ErrorC("UpdateItem: parent=%s1, json: %s2", parent?.ID, json);
        }

        /// <summary>
        /// Rebuilds UIJson on each call from three constant keys, so every update produces the same
        /// serialized object.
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

    public class MediaAppLayer : Component
    {
        public static readonly string CLASS_ID = "s/app.layer";

        public MediaAppLayer(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            m_control = new ComponentControl(this, new MediaAppLayerCache());
            Elements = new Element[] { new AppLayerElement(this) };
            // CurrentElement must point into Elements, and index 0 is the only entry.
            CurrentElement = Elements[0];
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new MediaAppLayer(parent, instanceId);
        }
    }

}
