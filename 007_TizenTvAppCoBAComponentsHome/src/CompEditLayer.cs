using Newtonsoft.Json.Linq;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Home
{
    /// <summary>
    ///  Edit Layer Cache
    /// </summary>
    public class CompEditLayerCache : ComponentCache
    {
        /// <summary>
        /// To get items.
        /// </summary>
        /// <param name="items">items</param>
        /// <returns>success/fail</returns>
        public override bool GetItems(out string[] items)
        {
            // The edit layer always holds exactly one child, the edit button.
            items = new[] { CompEdit.CLASS_ID };
            return true;
        }
    }

    /// <summary>
    /// Edit Layer Element
    /// </summary>
    public class CompEditLayerElement : Element
    {
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="json"></param>
        public CompEditLayerElement(Entity parent, string json = null) : base(parent, json)
        { }

        /// <summary>
        /// To update data model
        /// </summary>
        public override void Update()
        {
            // Static content; the title is a fixed string and carries no state from the component.
            JObject content = new JObject();
            content.Add("title", "Edit");
            UIJson = content.ToString();
        }
    }

    /// <summary>
    /// Edit Layer
    /// </summary>
    public class CompEditLayer : Component
    {
        /// <summary>
        /// Layer class id
        /// </summary>
        public static readonly string CLASS_ID = "d/launcher.edit.layer";

        /// <summary>
        /// Constructor using parent, instance id
        /// </summary>
        /// <param name="parent">Component's parent</param>
        /// <param name="instanceId">Component's instance id</param>
        public CompEditLayer(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            // The cache supplies the single edit button child that this layer will create.
            m_control = new ComponentControl(this, new CompEditLayerCache());
            Elements   = new Element[] { new CompEditLayerElement(this) };
            // Exactly one element exists, so it is always the current one.
            CurrentElement = Elements[0];
        }

        /// <summary>
        /// To allocate component's instances
        /// </summary>
        /// <param name="parent">Component's parent</param>
        /// <param name="instanceId">Component's instance id</param>
        /// <returns>instance of Component</returns>
        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompEditLayer(parent, instanceId);
        }

        /// <summary>
        /// Called when the component is on show
        /// </summary>
        public override void OnShow()
        {
            // Logs only; show behaviour is entirely the base class's.
            FSLogger.DEBUG("CompEditLayer OnShow");
            base.OnShow();
        }

        /// <summary>
        /// Called when the component is on prepare.
        /// </summary>
        public override void OnPrepare()
        {
            FSLogger.DEBUG("CompEditLayer OnPrepare");
            base.OnPrepare();
        }
    }
}
