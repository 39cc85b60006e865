/*
 * Supplies the menu item shown under subtitle elements. Selecting it sends a KPI menu-select event
 * with its parent element and opens the accessibility-shortcuts page of the settings app,
 * relocated below. A helper decides whether to show the disabled-menu message. It returns true
 * only when the enable checker succeeds and reports subtitle support as off.
 */
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class SubtitleMenuItem : CompSettingMenuBase
    {
        Element parent;

        public SubtitleMenuItem(Element parent, bool enable)
        {
            this.parent = parent;
            ID = "SubtitleSetting";
            Enable = true;
            SelectLoadingTime = 20;
        }

        public override void Update()
        {
            Title = ResourceSubtitle.Text(ResourceSubtitle.TextType.Subtitle);
        }

        public override string VoiceMenuCommandSid()
        {
            return "UID_ACCESSIBILITY_SHORTCUTS";
        }

        public override void OnSelected()
        {
            base.OnSelected();
            KPIManager.SendMenuSelect(this, parent);
            CompSettingCommon.LaunchSettingApp("accessibility-shortcuts", CompSettingCommon.RelocateType.Below, false);
        }
    }

    public sealed class SubtitleCommon
    {
        public static bool ShowDisableInfomation()
        {
            bool flagSupport;
            // A failed lookup logs an error and returns false, the same result as when subtitles
            // are supported.
            if (!Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnable(CompSettingEnableChecker.SUBTITLE_MENU_ID, out flagSupport)) {
                FSLogger.ErrorC("CompSettingEnableChecker.FlagMenuEnable return false");
                return false;
            }

            if (flagSupport) {
                return false;
            }

            // Reached only when the lookup succeeded and the support flag is false.
            CompSettingCommon.ShowDisableMessage();
            return true;
        }
    }
}
