/*
 * Holds the five-way control menu: its item list, the labels, the text spoken when the menu
 * appears and the action each item runs. The constructor picks one of two five-item lists
 * depending on whether the monitor is non-smart. AppearTTSText, GetItemText and OnCommand all work
 * from those ids. Short presses either launch an app and move to the UI guidance page or quit the
 * app, and only Settings has a long press action.
 */
using PanelKeyApp.Core.Infrastructures;
using PanelKeyApp.Core.Shared;
using PanelKeyAppTextResource;
using System;
using System.Collections.Generic;
using System.Text;

namespace PanelKeyApp.Core.ViewModels
{
    public class FiveWayMenuViewModel
    {
        private readonly ILogger _logger;
        private readonly ISystemInfoManager _sysMgr;
        private readonly INavigation _navi;

        /// <summary>
        /// Built once in the constructor and returned by reference through MenuItemIds, so any
        /// change made to it shows up in AppearTTSText.
        /// </summary>
        private List<MenuItemId> _menuItemIds;

        public List<MenuItemId> MenuItemIds
        {
            get
            {
                return _menuItemIds;
            }
        }

        public string HintText
        {
            get
            {
                return Resources.TV_SID_SMNAT_CBSEP_PRESS_HOLE_SETTINGS_GAME_BAR_GAME_MODE;
            }
        }

        /// <summary>
        /// Speaks the title, the item count and the label at index 2, which is Back in both lists;
        /// with the current lists the count is 5. The game setting hint is added only when
        /// HasGameSettingHint is true.
        /// </summary>
        public string AppearTTSText
        {
            get
            {
                var sb = new StringBuilder();
                sb.Append(_sysMgr.IsSmartMonitor() ? Resources.TV_SID_CONTROL_MENU : Resources.TV_SID_PANELKEY_CBOCT_PANEL_BUTTONS_GUIDE);
                sb.Append(", ");
                sb.Append(string.Format(Resources.COM_TV_SID_MIX_ITEMS, MenuItemIds.Count));
                sb.Append(", ");
                var centerItem = MenuItemIds[2];
                sb.Append(GetItemText(centerItem));
                if (HasGameSettingHint())
                {
                    sb.Append(", ");
                    sb.Append(HintText);
                }
                return sb.ToString();
            }
        }

        public FiveWayMenuViewModel(ILogger logger, ISystemInfoManager sysMgr, INavigation navi)
        {
            _logger = logger;
            _sysMgr = sysMgr;
            _navi = navi;

            Initialize();
        }

        /// <summary>
        /// Game screen monitors are checked first and always show the hint, whatever the window
        /// orientation. Smart monitors show it only when the window is not portrait, and all other
        /// monitors never show it.
        /// </summary>
        public bool HasGameSettingHint()
        {
            if (_sysMgr.IsGameScreenMonitor())
            {
                return true;
            }
            else if (_sysMgr.IsSmartMonitor())
            {
                if (_sysMgr.IsWindowPortrait())
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Home, Settings and Source launch their app and then switch to the UI guidance page.
        /// Back, PowerOff and EyeSaverMode end with QuitApp, and PowerOff sends the Power key
        /// before quitting. Ids outside these six throw.
        /// </summary>
        public void OnCommand(MenuItemId id)
        {
            _logger.Info($"{id} clicked");
            switch (id)
            {
                case MenuItemId.Home:
                    _sysMgr.LaunchHomeApp();
                    _navi.SwitchTo("FiveWayUIGuidanceContentPage");
                    break;
                case MenuItemId.Settings:
                    _sysMgr.LaunchSettingApp();
                    _navi.SwitchTo("FiveWayUIGuidanceContentPage");
                    break;
                case MenuItemId.Back:
                    _sysMgr.QuitApp();
                    break;
                case MenuItemId.Source:
                    _sysMgr.LaunchSourceApp();
                    _navi.SwitchTo("FiveWayUIGuidanceContentPage");
                    break;
                case MenuItemId.PowerOff:
                    _sysMgr.SendKey(PanelKeyId.Power);
                    _sysMgr.QuitApp();
                    break;
                case MenuItemId.EyeSaverMode:
                    _sysMgr.LaunchEyeSaverModeApp();
                    _sysMgr.QuitApp();
                    break;
                default:
                    throw new ArgumentOutOfRangeException($"{id}");
            }
        }

        /// <summary>
        /// Only Settings reports long press support, which matches OnLongCommand acting only on
        /// Settings.
        /// </summary>
        public bool CanLongPress(MenuItemId id)
        {
            if (id == MenuItemId.Settings)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Other ids are logged and otherwise ignored.
        /// </summary>
        public void OnLongCommand(MenuItemId id)
        {
            _logger.Info($"{id} clicked");
            if (id == MenuItemId.Settings)
            {
                _sysMgr.LaunchGameSettingApp();
            }
        }

        /// <summary>
        /// Throws for any id outside the six menu items, so focus or channel ids have no label
        /// here.
        /// </summary>
        public string GetItemText(MenuItemId id)
        {
            string result;
            switch (id)
            {
                case MenuItemId.Home:
                    result = Resources.COM_TV_SID_HOME;
                    break;
                case MenuItemId.Settings:
                    result = Resources.COM_SID_SETTINGS;
                    break;
                case MenuItemId.Back:
                    result = Resources.COM_SID_RETURN;
                    break;
                case MenuItemId.Source:
                    result = Resources.SID_SOURCE_KR_EXT;
                    break;
                case MenuItemId.PowerOff:
                    result = Resources.COM_TV_SID_CMD_POWER_OFF;
                    break;
                case MenuItemId.EyeSaverMode:
                    result = Resources.COM_SID_SMNT_CAJUL_EYE_SAVER_MODE;
                    break;
                default:
                    throw new ArgumentOutOfRangeException($"{id}");
            }
            return result;
        }

        /// <summary>
        /// The spoken label is the same as the shown label.
        /// </summary>
        public string GetItemTTSText(MenuItemId id) => GetItemText(id);

        private void Initialize()
        {
            // Non-smart monitors start the list with Settings and use EyeSaverMode in place of
            // Home, while the other list starts with Home. Both keep Back at index 2, where
            // AppearTTSText reads it.
            if (_sysMgr.IsNonSmartMonitor())
            {
                _menuItemIds = new List<MenuItemId> { MenuItemId.Settings, MenuItemId.Source, MenuItemId.Back, MenuItemId.EyeSaverMode, MenuItemId.PowerOff };
            }
            else
            {
                _menuItemIds = new List<MenuItemId> { MenuItemId.Home, MenuItemId.Settings, MenuItemId.Back, MenuItemId.Source, MenuItemId.PowerOff };
            }
        }
    }
}
