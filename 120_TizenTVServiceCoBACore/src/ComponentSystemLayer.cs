using System.Linq;

using Tizen.TV.Service.CoBA.BPI;

using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.UIFW.UIConfig;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Tizen.TV.Service.CoBA.Core
{
    /// <summary>
    /// Component cache for the system layer.
    /// </summary>
    /// <seealso cref="Tizen.TV.Service.CoBA.Core.ComponentCache" />
    internal class CompSystemLayerCache : ComponentCache
    {
        /// <summary>
        /// Provides the component ID list of the system layer to the component control.
        /// </summary>
        SystemLayerCache layerSystem = null;
        public CompSystemLayerCache(SystemLayerCache cache)
        {
            layerSystem = cache;
        }

        override public bool GetItems(out string[] items)
        {
            items = layerSystem.Components().ToArray();
            return true;
        }
    }

    internal class SystemLayerElement : Element
    {
        public SystemLayerElement(Entity parent, string json = null) : base(parent, json)
        {
        }

        /// <summary>
        /// Builds the layer JSON: a "hamburger" composition whose icon is PNG on Tizen Lite and SVG
        /// otherwise.
        /// </summary>
        public override void Update()
        {
            JObject o = new JObject();
            o.Add("type", "Layer");

            JObject uiComposition = new JObject();
            uiComposition.Add("type", "hamburger");
            uiComposition.Add("unfocused_icon", ResourceUtility.GetResourcePath("com.quavilor.tv.coba.edenview", $"eden_lt_icon_ham.{(FSSystemProperty.IsTizenLite ? "png" : "svg")}"));
            o.Add("composition", uiComposition);

            UIJson = o.ToString();
            FSLogger.DebugC($"UIJson: [{UIJson}]");
        }
    }

    /// <summary>
    /// Represents a system layer component class displaying entry button.
    /// </summary>
    /// <seealso cref="Tizen.TV.Service.CoBA.Core.ComponentSystemLayerBase" />
    /// <seealso cref="Tizen.TV.Service.CoBA.BPI.OnBPIListener" />
    internal class ComponentSystemLayer : ComponentSystemLayerBase, OnBPIListener
    {
        SystemLayerCache layerSystem = null;

        bool testMode = false;
        /// <summary>
        /// The BPI listener is registered only in test mode, so system layer info is published only
        /// then.
        /// </summary>
        public ComponentSystemLayer(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            layerSystem = new SystemLayerCache(this);
            m_control = new ComponentControl(this, new CompSystemLayerCache(layerSystem));
            Elements = new Element[]
            {
                new SystemLayerElement(this) {}
            };
            CurrentElement = Elements[0];
            testMode = CheckTestMode();
            if(testMode)
            {
                BPIFactory.GetInstance().RegisterEvent(this);
            }
        }

        /// <summary>
        /// The finalizer unregisters under the same condition, so registration and unregistration
        /// stay paired.
        /// </summary>
        ~ComponentSystemLayer()
        {
            if (testMode)
            {
                BPIFactory.GetInstance().UnregisterEvent(this);
            }
        }
        /// <summary>
        /// Allocates a new instance of ComponentSystemLayer class. 
        /// </summary>
        /// <param name="parent">The parent component.</param>
        /// <param name="instanceId">The instance ID.</param>
        /// <returns>The newly allocated instance of ComponentSystemLayer.</returns>
        public static new Component Alloc(Component parent, string instanceId)
        {
            return new ComponentSystemLayer(parent, instanceId);
        }

        /// <summary>
        /// Reload smart hub entries.
        /// </summary>
        /// <param name="force">force flag.</param>
        /// <returns>void.</returns>
        public override void ReloadSmartHub(bool force = false)
        {
            // The force flag is ignored; the layer cache is always reset.
            layerSystem.Reset(true);
        }

        /// <summary>
        /// Called when system layer info is updated.
        /// </summary>
        /// <param name="e">event value.</param>
        /// <returns>void.</returns>
        public void OnBPIEvent(BPIEvent e)
        {
            switch (e)
            {
                case BPIEvent.SYSTEM_LAYER_INFO_UPDATED:
                    UpdateSystemLayerInfo();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Checks whether system is test mode.
        /// </summary>
        /// <returns>true if the system is test mode; otherwise, false.</returns>
        private bool CheckTestMode()
        {
            // Test mode depends only on whether this file exists, and it is checked once, at
            // construction.
            global::System.IO.FileInfo fileInfo = new global::System.IO.FileInfo("/home/owner/share/eden_auto_test");
            return fileInfo.Exists;
        }

        /// <summary>
        /// Updates system layer info.
        /// </summary>
        /// <returns>void.</returns>
        void UpdateSystemLayerInfo()
        {
            using (CheckTime ct = new CheckTime())
            {
                // Visible component IDs are joined with a trailing "|" after each ID, e.g. "A|B|".
                // An empty list gives "".
                string strResult = "";
                // If m_control is null, the null-conditional yields null and foreach throws.
                foreach (var comp in m_control?.listComponent)
                {
                    if (comp.Visible == true)
                        strResult += comp.ID + "|";
                }

                FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.VBC_SYSLAYER_COMPLIST, strResult);
            }
        }
    }
}
