/*
 * Chains the settings tree through cache child lists: CompSystemSetting's cache names CompSetting,
 * and CompSetting's cache names CompSettingLayer. Both components use one CompSettingElement as
 * their current element, and its Update builds UIJson from the high contrast config value. Each
 * component hands its cache to a ComponentControl and exposes a static Alloc factory.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    /// <summary>
    /// The quick-settings tile of the system layer: its child is the settings layer.
    /// </summary>
    public class CompSetting : Component
    {
        private class CompSettingCache : ComponentCache
        {
            /// <summary>
            /// Always returns true with a one-entry array, so this component's child list never
            /// varies.
            /// </summary>
            public override bool GetItems(out string[] items)
            {
                items = new string[] { CompSettingLayer.CLASS_ID };
                return true;
            }
        }

        public static readonly string CLASS_ID = "s/setting";

        public CompSetting(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            m_control = new ComponentControl(this, new CompSettingCache());
            Elements = new Element[] { new CompSettingElement(this) };
            CurrentElement = Elements[0];
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompSetting(parent, instanceId);
        }

        public override string ContentType()
        {
            // A fixed content type string for this tile; CompSystemSetting does not override
            // ContentType.
            return "settings";
        }
    }

    public class CompSettingElement : Element
    {
        public CompSettingElement(Entity parent, string json = null) : base(parent, json)
        {
        }

        public override void Update()
        {
            // Reads the high contrast setting on every Update and passes the value to
            // ResourceSettingLauncher.Data to build the tile's JSON.
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.HighContrast, out int highContrast);
            UIJson = ResourceSettingLauncher.Data(highContrast);
        }
    }

    /// <summary>
    /// The system-layer entry that holds the quick-settings tile.
    /// </summary>
    public class CompSystemSetting : Component
    {
        private class CompSystemSettingCache : ComponentCache
        {
            public override bool GetItems(out string[] items)
            {
                // The system entry's only child is the quick settings tile, so this list also has
                // exactly one entry.
                items = new string[] { CompSetting.CLASS_ID };
                return true;
            }
        }

        public static readonly string CLASS_ID = "s/systemsetting";

        public CompSystemSetting(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            m_control = new ComponentControl(this, new CompSystemSettingCache());
            Elements = new Element[] { new CompSettingElement(this) };
            CurrentElement = Elements[0];
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompSystemSetting(parent, instanceId);
        }
    }
}
