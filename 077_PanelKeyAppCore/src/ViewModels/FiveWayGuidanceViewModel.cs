/*
 * Maps physical panel keys to channel, volume and menu actions for the five-way guide and forwards
 * them to the system manager. The constructor fills _menuItemIds from the monitor type and, on
 * game screen monitors, from the screen rotation. ConvertPanelKeyIdToMenuItemId reads from that
 * array, and ExecuteMenuItemCommand handles every id it can return. Channel and volume items send
 * a key press when pressed and a key release when released, and each release also hides the guide
 * through ExecuteSwitchToInvisibleCommand. Releasing Menu opens the menu page instead.
 */
using PanelKeyApp.Core.Infrastructures;
using PanelKeyApp.Core.Shared;
using PanelKeyAppTextResource;
using System;
using System.Text;

namespace PanelKeyApp.Core.ViewModels
{
    public class FiveWayGuidanceViewModel
    {
        private readonly ILogger _logger;
        private readonly ISystemInfoManager _sysMgr;
        private readonly INavigation _navi;
        /// <summary>
        /// When false, ExecuteSwitchToInvisibleCommand does nothing, so releases leave the current
        /// page as it is.
        /// </summary>
        private readonly bool _visible;

        /// <summary>
        /// Positions 0 to 3 hold the items for PanelKeyPlus, PanelKeyUp, PanelKeyMinus and
        /// PanelKeyDown, in that order. The constructor sets it once and
        /// ConvertPanelKeyIdToMenuItemId reads it.
        /// </summary>
        private MenuItemId[] _menuItemIds;

        public string Hint1Text
        {
            get
            {
                return Resources.TV_UP_DOWN_CHANNEL;
            }
        }

        public string Hint2Text
        {
            get
            {
                return Resources.TV_LEFT_RIGHT_VOLUME;
            }
        }

        public string Hint3Text
        {
            get
            {
                return Resources.TV_SID_PRESS_COLON_CONTROL_MENU;
            }
        }

        /// <summary>
        /// The title differs on smart monitors; the channel, volume and menu sentences that follow
        /// are separated by spaces.
        /// </summary>
        public string AppearTTSText
        {
            get
            {
                var sb = new StringBuilder();
                sb.Append(_sysMgr.IsSmartMonitor() ? Resources.TV_SID_CONTROL_MENU : Resources.TV_SID_PANELKEY_CBOCT_PANEL_BUTTONS_GUIDE);
                sb.Append(", ");
                // The channel sentence is spoken only when the channel can change, as the guide
                // shows the channel hint and the channel cases below send keys only then.
                if (CanChangeChannel())
                {
                    sb.Append(Resources.TV_SID_MOVE_UP_DOWN_CHANGE_CHANNELS);
                    sb.Append(" ");
                }
                sb.Append(Resources.TV_SID_MOVE_LEFT_RIGHT_ADJUST_VOLUME);
                sb.Append(" ");
                sb.Append(Resources.TV_SID_PANELKEY_CBOCT_PRESS_PANEL_BUTTONS_ACCESS_CONTROL_MENU);
                return sb.ToString();
            }
        }

        /// <summary>
        /// Asks the system manager on every call, so the spoken text and a later key event can see
        /// different answers.
        /// </summary>
        public bool CanChangeChannel()
        {
            return _sysMgr.CanChangeChannel();
        }

        public FiveWayGuidanceViewModel(ILogger logger, ISystemInfoManager sysMgr, INavigation navi, bool visible)
        {
            _logger = logger;
            _sysMgr = sysMgr;
            _navi = navi;
            _visible = visible;
            // On a game screen monitor with an unknown rotation this throws
            // ArgumentOutOfRangeException, and construction fails.
            InitializeMenuItemIds();
        }

        public void ExecuteMenuItemCommand(MenuItemId id, bool pressed)
        {
            // Logged for both the press and the release of every item, before the item is checked.
            _logger.Info($"{id} click-event {pressed}");
            switch (id)
            {
                case MenuItemId.ChannelUp:
                    // If the channel cannot change, neither the press nor the release sends a key
                    // and the release does not hide the guide; only a warning is logged.
                    if (CanChangeChannel())
                    {
                        if (pressed)
                        {
                            _sysMgr.SendKeyPress(PanelKeyId.ChannelUp);
                        }
                        else
                        {
                            _sysMgr.SendKeyRelease(PanelKeyId.ChannelUp);
                            ExecuteSwitchToInvisibleCommand();
                        }
                    }
                    else
                    {
                        _logger.Warn("can not change channel");
                    }
                    break;
                case MenuItemId.ChannelDown:
                    if (CanChangeChannel())
                    {
                        if (pressed)
                        {
                            _sysMgr.SendKeyPress(PanelKeyId.ChannelDown);
                        }
                        else
                        {
                            _sysMgr.SendKeyRelease(PanelKeyId.ChannelDown);
                            ExecuteSwitchToInvisibleCommand();
                        }
                    }
                    else
                    {
                        _logger.Warn("can not change channel");
                    }
                    break;
                // Volume items have no availability check and are always forwarded.
                case MenuItemId.VolumeUp:
                    if (pressed)
                    {
                        _sysMgr.SendKeyPress(PanelKeyId.VolumeUp);
                    }
                    else
                    {
                        _sysMgr.SendKeyRelease(PanelKeyId.VolumeUp);
                        ExecuteSwitchToInvisibleCommand();
                    }
                    break;
                case MenuItemId.VolumeDown:
                    if (pressed)
                    {
                        _sysMgr.SendKeyPress(PanelKeyId.VolumeDown);
                    }
                    else
                    {
                        _sysMgr.SendKeyRelease(PanelKeyId.VolumeDown);
                        ExecuteSwitchToInvisibleCommand();
                    }
                    break;
                case MenuItemId.Menu:
                    // Menu ignores the press; on release it navigates to the menu page without
                    // sending a key or hiding the guide.
                    if (!pressed)
                    {
                        _navi.SwitchTo("FiveWayMenuContentPage");
                    }
                    break;
                default:
                    // Any other id, such as a focus item, throws.
                    throw new ArgumentOutOfRangeException($"{id}");
            }
        }

        /// <summary>
        /// Enter maps to Menu on every monitor, and the other four keys come from _menuItemIds. For
        /// example, on a monitor that is not a game screen monitor, PanelKeyPlus reads index 0 and
        /// gives VolumeUp, while PanelKeyDown reads index 3 and gives ChannelDown. Keys not listed,
        /// such as PanelKeyExit, throw.
        /// </summary>
        public MenuItemId ConvertPanelKeyIdToMenuItemId(PanelKeyId keyId)
        {
            MenuItemId result;
            switch (keyId)
            {
                case PanelKeyId.PanelKeyEnter:
                    result = MenuItemId.Menu;
                    break;
                case PanelKeyId.PanelKeyMinus:
                    result = _menuItemIds[2];
                    break;
                case PanelKeyId.PanelKeyUp:
                    result = _menuItemIds[1];
                    break;
                case PanelKeyId.PanelKeyPlus:
                    result = _menuItemIds[0];
                    break;
                case PanelKeyId.PanelKeyDown:
                    result = _menuItemIds[3];
                    break;
                default:
                    throw new ArgumentOutOfRangeException($"{keyId}");
            }
            _logger.Info($"{keyId} -> {result}");
            return result;
        }

        public void ExecuteSwitchToInvisibleCommand()
        {
            if (_visible)
            {
                _navi.SwitchTo("FiveWayGuidanceInvisibleContentPage");
            }
        }

        private void InitializeMenuItemIds()
        {
            // Game screen monitors turn the layout with the screen: each 90 degree clockwise step
            // shifts the CW0 array left by one place. For example, PanelKeyPlus gives VolumeDown
            // at CW0, ChannelUp at CW90, VolumeUp at CW180 and ChannelDown at CW270.
            if (_sysMgr.IsGameScreenMonitor())
            {
                var degree = _sysMgr.GetScreenRotationDegree();
                switch (degree)
                {
                    case ScreenRotationDegree.CW0:
                        _menuItemIds = new MenuItemId[] { MenuItemId.VolumeDown, MenuItemId.ChannelUp, MenuItemId.VolumeUp, MenuItemId.ChannelDown };
                        break;
                    case ScreenRotationDegree.CW90:
                        _menuItemIds = new MenuItemId[] { MenuItemId.ChannelUp, MenuItemId.VolumeUp, MenuItemId.ChannelDown, MenuItemId.VolumeDown };
                        break;
                    case ScreenRotationDegree.CW180:
                        _menuItemIds = new MenuItemId[] { MenuItemId.VolumeUp, MenuItemId.ChannelDown, MenuItemId.VolumeDown, MenuItemId.ChannelUp };
                        break;
                    case ScreenRotationDegree.CW270:
                        _menuItemIds = new MenuItemId[] { MenuItemId.ChannelDown, MenuItemId.VolumeDown, MenuItemId.ChannelUp, MenuItemId.VolumeUp };
                        break;
                    default:
                        // An unknown degree throws from the constructor, so no instance is
                        // created.
                        throw new ArgumentOutOfRangeException($"{degree}");
                }
            }
            else
            {
                // Other monitors use a fixed layout in which plus and minus drive volume and up
                // and down drive channels.
                _menuItemIds = new MenuItemId[] { MenuItemId.VolumeUp, MenuItemId.ChannelUp, MenuItemId.VolumeDown, MenuItemId.ChannelDown };
            }
        }
    }
}
