using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Newtonsoft.Json.Linq;

namespace Com.Quavilor.TV.Home.Work
{
    /// <summary>
    /// The work category's children: the system and app layers this service registers.
    /// </summary>
    public class CompWorkCategoryCache : ComponentCache
    {
        public override bool GetItems(out string[] items)
        {
            items = new string[] { CompSystemLayer.CLASS_ID, CompAppLayer.CLASS_ID };
            return true;
        }
    }

    public class WorkCategoryElement : Element
    {
        public WorkCategoryElement(Entity parent, string json = null)
            : base(parent, json)
        {
        }

        public override void Update()
        {
            JObject obj = new JObject();
            obj.Add("title", "Business Process (Work)");
            obj.Add("type", "Config");
            obj.Add("hide_priority", "window");
            UIJson = obj.ToString();
        }
    }

    /// <summary>
    /// The category the first screen lists ("d/work.category"); the add-to-home requests of the
    /// service's app control reach it (Program.OnAppControlReceived).
    /// </summary>
    public class CompWorkCategory : Component
    {
        public static readonly string CLASS_ID = "d/work.category";

        public CompWorkCategory(Component parent, string instanceId)
            : base(parent, CLASS_ID, instanceId)
        {
            m_control = new ComponentControl(this, new CompWorkCategoryCache());
            Elements = new Element[] { new WorkCategoryElement(this) };
            CurrentElement = Elements[0];
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompWorkCategory(parent, instanceId);
        }
    }
}
