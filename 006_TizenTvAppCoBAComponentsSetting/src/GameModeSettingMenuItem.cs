/*
 * A menu item that reports its selection and then opens game mode settings, unless
 * ShowDisableInfomation has already shown a message.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class GameModeSettingMenuItem : CompSettingMenuBase
    {
        /// <summary>
        /// The element passed to the KPI report alongside this item.
        /// </summary>
        Element parent;

        public GameModeSettingMenuItem(Element parent, bool enable)
        {
            this.parent = parent;

            ID = "GameModeSetting";
            Enable = enable;

            SelectLoadingTime = 20;
        }

        public override void Update()
        {
            // The title text is fetched from resources on every Update rather than once.
            Title = ResourceGameMode.Text(ResourceGameMode.TextType.MENUITEM_GAME_MODE_SETTING);
        }

        public override string VoiceMenuCommandSid()
        {
            return "TV_SID_QUICKSETTINGS_GO_TO_GAMEMODE_SETTINGS";
        }

        public override void OnSelected()
        {
            base.OnSelected();

            KPIManager.SendMenuSelect(this, parent);

            // A true result means a message was shown, so no settings page is launched.
            if (GameModeCommon.ShowDisableInfomation())
            {
                return;
            }

            // The settings app opens at the first enabled page in this order: game mode setting,
            // then auto. Otherwise it opens the plain game mode page, even when neither query
            // reports enabled.
            if (Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnable(CompSettingEnableChecker.GAME_MODE_SETTING, out bool enable) && enable)
            {
                CompSettingCommon.LaunchSettingApp( CompSettingEnableChecker.GAME_MODE_SETTING, CompSettingCommon.RelocateType.None );
            }
            else if (Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnable(CompSettingEnableChecker.GAME_MODE_AUTO, out enable) && enable)
            {
                CompSettingCommon.LaunchSettingApp( CompSettingEnableChecker.GAME_MODE_AUTO, CompSettingCommon.RelocateType.None );
            }
            else
            {
                CompSettingCommon.LaunchSettingApp( CompSettingEnableChecker.GAME_MODE, CompSettingCommon.RelocateType.None );
            }
        }
    }
}
