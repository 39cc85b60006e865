/*
 * Turns panel keys into focus movement, select and back keys and sends them through the system
 * manager. The constructor builds the six-item _menuItemIds from the monitor type and rotation.
 * ConvertPanelKeyIdToMenuItemId picks from that array, and ExecuteMenuItemCommand handles every id
 * that can come out of it. Direction items forward the press and the release separately, while
 * select and back send a single key on release. Every handled release ends by hiding the guide
 * when _visible is set.
 */
using PanelKeyApp.Core.Infrastructures;
using PanelKeyApp.Core.Shared;
using PanelKeyAppTextResource;
using System;

namespace PanelKeyApp.Core.ViewModels
{
    public class FiveWayUIGuidanceViewModel
    {
        private readonly ILogger _logger;
        private readonly ISystemInfoManager _sysMgr;
        private readonly INavigation _navi;
        /// <summary>
        /// When false, ExecuteSwitchToInvisibleCommand never navigates, so handled releases keep
        /// the current page.
        /// </summary>
        private readonly bool _visible;

        /// <summary>
        /// Positions 0 to 5 belong to PanelKeyPlus, PanelKeyUp, PanelKeyMinus, PanelKeyDown,
        /// PanelKeyEnter and PanelKeyExit. Only the first four change with rotation.
        /// </summary>
        private MenuItemId[] _menuItemIds;

        public string Hint1Text
        {
            get
            {
                return Resources.TV_PRESS_SELECT;
            }
        }

        public string Hint2Text
        {
            get
            {
                // The COM_SID_RETURN label is formatted into the press-and-hold template.
                return string.Format(Resources.TV_SID_REMOTEKEY_MIX_CBSEP_PRESS_AND_HOLD_COLON, Resources.COM_SID_RETURN);
            }
        }

        public string AppearTTSText
        {
            get
            {
                // The spoken text repeats both hints after the title, separated by commas.
                return (_sysMgr.IsSmartMonitor() ? Resources.TV_SID_CONTROL_MENU : Resources.TV_SID_PANELKEY_CBOCT_PANEL_BUTTONS_GUIDE) + ", " + Hint1Text + ", " + Hint2Text;
            }
        }

        public FiveWayUIGuidanceViewModel(ILogger logger, ISystemInfoManager sysMgr, INavigation navi, bool visible)
        {
            _logger = logger;
            _sysMgr = sysMgr;
            _navi = navi;
            _visible = visible;
            InitializeMenuItemIds();
        }

        public void ExecuteSwitchToInvisibleCommand()
        {
            if (_visible)
            {
                _navi.SwitchTo("FiveWayUIGuidanceInvisibleContentPage");
            }
        }

        public void ExecuteMenuItemCommand(MenuItemId id, bool pressed)
        {
            _logger.Info($"{id} click-event {pressed}");
            switch (id)
            {
                // Direction keys are forwarded as held keys: the press sends a key press, and the
                // release sends the key release and then hides the guide.
                case MenuItemId.FocusUp:
                    if (pressed)
                    {
                        _sysMgr.SendKeyPress(PanelKeyId.FocusUp);
                    }
                    else
                    {
                        _sysMgr.SendKeyRelease(PanelKeyId.FocusUp);
                        ExecuteSwitchToInvisibleCommand();
                    }
                    break;
                case MenuItemId.FocusDown:
                    if (pressed)
                    {
                        _sysMgr.SendKeyPress(PanelKeyId.FocusDown);
                    }
                    else
                    {
                        _sysMgr.SendKeyRelease(PanelKeyId.FocusDown);
                        ExecuteSwitchToInvisibleCommand();
                    }
                    break;
                case MenuItemId.FocusLeft:
                    if (pressed)
                    {
                        _sysMgr.SendKeyPress(PanelKeyId.FocusLeft);
                    }
                    else
                    {
                        _sysMgr.SendKeyRelease(PanelKeyId.FocusLeft);
                        ExecuteSwitchToInvisibleCommand();
                    }
                    break;
                case MenuItemId.FocusRight:
                    if (pressed)
                    {
                        _sysMgr.SendKeyPress(PanelKeyId.FocusRight);
                    }
                    else
                    {
                        _sysMgr.SendKeyRelease(PanelKeyId.FocusRight);
                        ExecuteSwitchToInvisibleCommand();
                    }
                    break;
                case MenuItemId.FocusSelect:
                    // Select and Back ignore the press, send one key on release and then hide the
                    // guide.
                    if (!pressed)
                    {
                        _sysMgr.SendKey(PanelKeyId.FocusSelect);
                        ExecuteSwitchToInvisibleCommand();
                    }
                    break;
                case MenuItemId.Back:
                    if (!pressed)
                    {
                        _sysMgr.SendKey(PanelKeyId.Back);
                        ExecuteSwitchToInvisibleCommand();
                    }
                    break;
                default:
                    // Channel, volume and menu ids throw here.
                    throw new ArgumentOutOfRangeException($"{id}");
            }
        }

        /// <summary>
        /// For example, on a monitor that is not a game screen monitor, PanelKeyPlus gives
        /// FocusRight and PanelKeyMinus gives FocusLeft. Enter and Exit give FocusSelect and Back
        /// in every layout. Keys outside these six throw.
        /// </summary>
        public MenuItemId ConvertPanelKeyIdToMenuItemId(PanelKeyId keyId)
        {
            MenuItemId result;
            switch (keyId)
            {
                case PanelKeyId.PanelKeyDown:
                    result = _menuItemIds[3];
                    break;
                case PanelKeyId.PanelKeyUp:
                    result = _menuItemIds[1];
                    break;
                case PanelKeyId.PanelKeyMinus:
                    result = _menuItemIds[2];
                    break;
                case PanelKeyId.PanelKeyPlus:
                    result = _menuItemIds[0];
                    break;
                case PanelKeyId.PanelKeyEnter:
                    result = _menuItemIds[4];
                    break;
                case PanelKeyId.PanelKeyExit:
                    result = _menuItemIds[5];
                    break;
                default:
                    throw new ArgumentOutOfRangeException($"{keyId}");
            }
            _logger.Info($"{keyId} -> {result}");
            return result;
        }

        private void InitializeMenuItemIds()
        {
            // Game screen monitors turn the four directions with the screen: each 90 degree
            // clockwise step shifts them left by one place. For example, PanelKeyPlus gives
            // FocusLeft at CW0, FocusUp at CW90, FocusRight at CW180 and FocusDown at CW270.
            if (_sysMgr.IsGameScreenMonitor())
            {
                var degree = _sysMgr.GetScreenRotationDegree();
                switch (degree)
                {
                    case ScreenRotationDegree.CW0:
                        _menuItemIds = new MenuItemId[] { MenuItemId.FocusLeft, MenuItemId.FocusUp, MenuItemId.FocusRight, MenuItemId.FocusDown, MenuItemId.FocusSelect, MenuItemId.Back };
                        break;
                    case ScreenRotationDegree.CW90:
                        _menuItemIds = new MenuItemId[] { MenuItemId.FocusUp, MenuItemId.FocusRight, MenuItemId.FocusDown, MenuItemId.FocusLeft, MenuItemId.FocusSelect, MenuItemId.Back };
                        break;
                    case ScreenRotationDegree.CW180:
                        _menuItemIds = new MenuItemId[] { MenuItemId.FocusRight, MenuItemId.FocusDown, MenuItemId.FocusLeft, MenuItemId.FocusUp, MenuItemId.FocusSelect, MenuItemId.Back };
                        break;
                    case ScreenRotationDegree.CW270:
                        _menuItemIds = new MenuItemId[] { MenuItemId.FocusDown, MenuItemId.FocusLeft, MenuItemId.FocusUp, MenuItemId.FocusRight, MenuItemId.FocusSelect, MenuItemId.Back };
                        break;
                    default:
                        // An unknown degree throws from the constructor, so no instance is
                        // created.
                        throw new ArgumentOutOfRangeException($"{degree}");
                }
            }
            else
            {
                // The fixed layout maps plus to right, up to up, minus to left and down to down.
                _menuItemIds = new MenuItemId[] { MenuItemId.FocusRight, MenuItemId.FocusUp, MenuItemId.FocusLeft, MenuItemId.FocusDown, MenuItemId.FocusSelect, MenuItemId.Back };
            }
        }
    }
}
