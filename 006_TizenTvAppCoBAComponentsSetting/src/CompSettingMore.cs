/*
 * Places a single "more" entry in the setting layer. Selecting it reports a KPI event and opens
 * the settings app with no target page. A MoreElement is made in the constructor unless useCache
 * is set; in that case the first UpdateByOnShow creates it, refreshes, and turns useCache off.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class CompSettingMore : CompSettingAcceleratorBase
    {
        public CompSettingMore(Component parent, string instanceId)
            : base(parent, CLASS_ID, instanceId)
        {
            if (!useCache)
            {
                Elements = new Element[] {
                    new MoreElement(this)
                };
                CurrentElement = Elements[0];
            }
        }

        ~CompSettingMore()
        {
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            FSLogger.DebugC("CompSettingMore Alloc");
            return new CompSettingMore(parent, instanceId);
        }

        public override string VoiceSelectCommandSid()
        {
            return "TV_SID_QUICK_ALL_SETTINGS";
        }

        public override void OnSelected(Element element)
        {
            FSLogger.DebugC("CompSettingMore OnSelected");
            base.OnSelected(element);

            KPIManager.SendSelect(this);

            // Called with no arguments, unlike the input-device entry, which passes a page and a
            // relocation type.
            CompSettingCommon.LaunchSettingApp();
        }

        public override string AcceleratorInfo()
        {
            return "MO";
        }

        public override bool WantToMaintainLastFocus()
        {
            // Returns true only when the caller app id is exactly org.tizen.menu.
            string callerAppId = Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.CallerAppID);
            FSLogger.DebugC($"CallerAppId: {callerAppId}");
            if (callerAppId == "org.tizen.menu")
            {
                return true;
            }
            return false;
        }

        public override void UpdateByOnShow()
        {
            if (useCache)
            {
                Elements = new Element[] {
                    new MoreElement(this)
                };
                CurrentElement = Elements[0];

                UpdateElements();
                UpdateItem();
            }

            // Turned off after the first show, so later calls go straight to the base refresh.
            useCache = false;

            base.UpdateByOnShow();
        }

        public static readonly string CLASS_ID = "s/setting.layer.more";
    }
}
