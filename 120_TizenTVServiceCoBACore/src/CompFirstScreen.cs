/*
 * Defines a first-screen component that has exactly one element, whose UI JSON is a fixed config
 * entry, and a cache that names three component classes. The constructor ties these together: it
 * builds the control with that cache, then creates the single element and makes it current.
 */
using Newtonsoft.Json.Linq;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.TV.Service.CoBA.Core
{
    internal class CompFirstScreenCache : ComponentCache
    {
        /// <summary>
        /// Always succeeds with a fixed list: the system-layer class id, the app-layer class id and
        /// the literal "s/service".
        /// </summary>
        public override bool GetItems(out string[] items)
        {
            items = new string[]
            {
                ComponentSystemLayerBase.CLASS_ID,
                ComponentAppLayerBase.CLASS_ID,
                "s/service"
            };

            return true;
        }
    }

    internal class CompFirstScreenElement : Element
    {
        public CompFirstScreenElement(Entity parent, string json = null)
            : base(parent, json) { }

        /// <summary>
        /// Rebuilds UIJson from scratch on each call. Only the mode string is localized through
        /// ResourceHelper; the other three values are constants.
        /// </summary>
        public override void Update()
        {
            JObject json = new JObject();

            json.Add("mode", ResourceHelper.Text("TV_SID_THEWALL_ENTERTAINMENT"));
            json.Add("title", "Smart Hub");
            json.Add("type", "Config");
            json.Add("hide_priority", "window");

            UIJson = json.ToString();
        }
    }

    internal class ComponentFirstScreen : Component
    {
        public static readonly string CLASS_ID = "s/firstscreen";

        public ComponentFirstScreen(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            FSLogger.DebugC("Create ComponentFirstScreen");
            m_control = new ComponentControl(this, new CompFirstScreenCache());

            Elements = new Element[]
            {
                new CompFirstScreenElement(this)
            };

            // Elements holds exactly one entry, so index 0 is the only possible current element.
            CurrentElement = Elements[0];
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new ComponentFirstScreen(parent, instanceId);
        }

        public override void OnShow()
        {
            FSLogger.DebugC("FirstScreen OnShow");
            base.OnShow();
        }

        public override void OnPrepare()
        {
            FSLogger.DebugC("FirstScreen OnPrepare");
            base.OnPrepare();
        }
    }
}
