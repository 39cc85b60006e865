/*
 * Defines the Energy Saving quick-settings accelerator and its single element. The element array
 * is built in the constructor unless the base's useCache flag is set. In that case it is built on
 * the next UpdateByOnShow, which then clears the flag so later shows skip the rebuild. Selecting
 * the entry logs the selection and opens the settings app at the power-energy-saving page.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class CompSettingEnergySaving : CompSettingAcceleratorBase
    {
        public static readonly string CLASS_ID = "s/setting.layer.energy_saving";

        public CompSettingEnergySaving(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            FSLogger.DebugC("CompSettingEnergySaving");
            if (!useCache)
            {
                Elements = new Element[] {
                        new EnergySavingElement(this),
                };
                CurrentElement = Elements[0];
            }
            // The entry is hidden when B2B support is flagged. The value is set only here, at
            // construction.
            Visible = !CompSettingCommon.FlagB2BSupport;
        }

        ~CompSettingEnergySaving()
        {

        }
        public new static Component Alloc(Component parent, string instanceId)
        {
            FSLogger.DebugC("CompSettingEnergySaving Alloc");
            return new CompSettingEnergySaving(parent, instanceId);
        }

        public override string VoiceSelectCommandSid()
        {
            return "TV_SID_SETTINGS_CANOV_POWER_ENERGY_SAVING";
        }

        public override void OnSelected(Element element)
        {
            FSLogger.DebugC("CompSettingEnergySaving OnSelected");
            base.OnSelected(element);
            KPIManager.SendSelect(this);

            CompSettingCommon.LaunchSettingApp("power-energy-saving", CompSettingCommon.RelocateType.None, true);
        }

        public override string AcceleratorInfo()
        {
            return "ES";
        }

        public override bool WantToMaintainLastFocus()
        {
            // Last focus is kept only when the caller id is exactly "org.tizen.menu"; any other or
            // null id returns false.
            string callerAppId = Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.CallerAppId);
            FSLogger.DebugC("CallerAppId: %s1", callerAppId);
            if (callerAppId == "org.tizen.menu") return true;
            return false;
        }

        public override void UpdateByOnShow()
        {
            // A cached instance gets its element only now. UpdateElements and UpdateItem then
            // refresh it before the base update runs.
            if (useCache)
            {
                Elements = new Element[] {
                        new EnergySavingElement(this),
                };
                CurrentElement = Elements[0];

                UpdateElements();
                UpdateItem();
            }

            // Cleared after the first show, so later shows keep the existing element instead of
            // building a new one.
            useCache = false;
            base.UpdateByOnShow();
        }
    };

    internal sealed class EnergySavingElement : SettingAcceleratorElementBase
    {
        public EnergySavingElement(Entity parent) : base(parent)
        {

        }

        public override void Update()
        {
            // UIJson is taken from ResourceEnergySaving on every Update, before the base processes
            // it.
            UIJson = ResourceEnergySaving.Data();
            base.Update();
        }
    }
}
