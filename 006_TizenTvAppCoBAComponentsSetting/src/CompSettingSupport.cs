/*
 * Defines a settings-layer accelerator component that shows one support entry and, when selected,
 * sends a KPI select event and opens the settings app at its support page. The constructor builds
 * the element at once unless the base class's useCache flag is set. In that case the first
 * UpdateByOnShow builds it and then clears the flag, so later shows skip the rebuild. The
 * component is hidden while CompSettingCommon.FlagB2BSupport is set, and SupportElement takes its
 * UI JSON from ResourceSupport.
 */
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Setting {
    public sealed class CompSettingSupport : CompSettingAcceleratorBase {
        /// <summary>
        /// Component class id to identify component class.
        /// </summary>
        public static readonly string CLASS_ID = "s/setting.layer.support";

        public CompSettingSupport(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId) {
            FSLogger.DebugC("CompSettingSupport");
            // When useCache is set, the element list is left unset here and UpdateByOnShow creates
            // it before the first show.
            if(!useCache)
            {
                Elements = new Element[] { new SupportElement(this) };
                CurrentElement = Elements[0];
            }
            
            Visible = !CompSettingCommon.FlagB2BSupport;
        }

        ~CompSettingSupport()
        {
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            FSLogger.DebugC("CompSettingSupport Alloc");
            return new CompSettingSupport(parent, instanceId);
        }

        public override string VoiceSelectCommandSid()
        {
            return "COM_SID_SUPPORT_ABBR_15";
        }

        public override void OnSelected(Element element)
        {
            FSLogger.DebugC("CompSettingSupport OnSelected");
            base.OnSelected(element);

            KPIManager.SendSelect(this);

            // Opens the "support" page with no relocation, passing true as the third argument,
            // where the subtitle menu item passes false.
            CompSettingCommon.LaunchSettingApp("support", CompSettingCommon.RelocateType.None, true);
        }

        public override string AcceleratorInfo()
        {
            return "SUP";
        }

        public override bool WantToMaintainLastFocus()
        {
            string callerAppId = Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.AppId);
            FSLogger.DebugC("CallerAppId: %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, callerAppId);
            // Only a caller app id exactly equal to org.tizen.menu keeps the last focus; any other
            // value, null included, gives false.
            if (callerAppId == "org.tizen.menu")
                return true;
            return false;
        }

        public override void UpdateByOnShow()
        {
            if (useCache)
            {
                Elements = new Element[] { new SupportElement(this) };
                CurrentElement = Elements[0];
                // UpdateElements and UpdateItem run only on this cached path, after the new
                // element has become current.
                UpdateElements();
                UpdateItem();
            }
            useCache = false;
            base.UpdateByOnShow();
        }
    }

    sealed class SupportElement : SettingAcceleratorElementBase {
        public SupportElement(Entity parent) : base(parent) { }

        public override void Update() {
            UIJson = ResourceSupport.Data();
            base.Update();
        }
    }
}
