/*
 * Defines a placeholder component that stays hidden, has one element and an empty item list. The
 * constructor hides the component, wires a ComponentControl to a cache that yields no items, and
 * installs a single element. That element's Update hides its parent again and sets UIJson to an
 * object whose only field is type Dummy.
 */
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Newtonsoft.Json.Linq;

namespace Tizen.TV.Service.CoBA.Core
{
    // Component that does not have a entity
    internal class CompDummy : Component
    {
        public CompDummy(Component parent, string classId, string instanceId) : base(parent, classId, instanceId)
        {
            FSLogger.DebugC("CompDummy ClassID: {0}, InstanceID:{1}", classId, instanceId);

            base.Visible = false;
            m_control = new ComponentControl(this, new CompDummyCache());

            Elements = new Element[] { new CompDummyElement(this) };
            // CurrentElement must be set after Elements, since it refers to the one element
            // created just above.
            CurrentElement = Elements[0];
        }
    }

    internal class CompDummyElement : Element
    {
        public CompDummyElement(Entity parent, string json = null) : base(parent, json) { }
        public override void Update()
        {
            // Runs on each update, so any visibility set elsewhere is reset to hidden.
            Parent.Visible = false;
            var json = new JObject() { { "type", "Dummy" } };
            UIJson = json.ToString();
        }
    }

    internal class CompDummyCache : ComponentCache
    {
        public override bool GetItems(out string[] items)
        {
            items = new string[0];
            return true;
        }
    }
}
