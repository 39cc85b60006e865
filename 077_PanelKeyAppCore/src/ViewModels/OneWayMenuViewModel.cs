/*
 * Backs the one-way panel menu: it picks the menu items for the device type once, at construction,
 * supplies each item's text and spoken summary, and turns activations into system key sends or a
 * source switch. A short press goes to OnCommand. For items that CanRepeat allows, a hold goes to
 * OnContinousStart and ends at OnLongRelease, and these two share one flag so a release is sent
 * only after a press. Ids outside the seven handled ones make the text, command and repeat lookups
 * throw.
 */
using System;
using System.Collections.Generic;
using System.Text;
using PanelKeyApp.Core.Infrastructures;
using PanelKeyApp.Core.Shared;
using PanelKeyAppTextResource;

namespace PanelKeyApp.Core.ViewModels
{
    public class OneWayMenuViewModel
    {
        private readonly ILogger _logger;
        private readonly ISystemInfoManager _sysMgr;
        private readonly INavigation _navi;

        /// <summary>
        /// Set only by Initialize. MenuItems returns this same list reference, so a caller that
        /// changes it also changes what AppearTTSText counts.
        /// </summary>
        private List<MenuItemId> _menuItemIds;
        /// <summary>
        /// One flag for all items, not one per item. OnContinousStart sets it and OnLongRelease
        /// clears it, so a hold that never started sends no release.
        /// </summary>
        private bool _startContinous;

        public string Hint1Text => Resources.TV_SID_PRESS_COLON_MOVE;
        public string Hint2Text => Resources.TV_SID_PRESS_AND_HOLD_SELECT;

        public List<MenuItemId> MenuItems => _menuItemIds;

        public string AppearTTSText
        {
            get
            {
                var builder = new StringBuilder();
                builder.Append(Resources.TV_SID_CONTROL_MENU);
                builder.Append(", ");
                // The count comes from the device's list: 2 on signage, 7 on Sero, otherwise 6.
                builder.Append(string.Format(Resources.COM_TV_SID_MIX_ITEMS, MenuItems.Count));
                builder.Append(", ");

                // Every list built by Initialize has at least two items and starts with PowerOff,
                // so this index is never out of range and always reads the power-off text.
                var firstItem = MenuItems[0];
                builder.Append(GetItemText(firstItem));
                builder.Append(", ");
                builder.Append(Resources.TV_SID_TV_CONTROLLER_GUIDE);
                builder.Append(", ");
                builder.Append(Hint1Text);
                builder.Append(", ");
                builder.Append(Hint2Text);

                return builder.ToString();
            }
        }

        public OneWayMenuViewModel(ILogger logger, ISystemInfoManager sysMgr, INavigation navi)
        {
            _logger = logger;
            _sysMgr = sysMgr;
            _navi = navi;

            // The device-type checks run once, here, so the menu keeps the items chosen at
            // construction for the life of this object.
            Initialize();
        }

        /// <summary>
        /// Maps the seven handled ids to resource text. Any other id throws
        /// ArgumentOutOfRangeException with the id's name as the parameter name.
        /// </summary>
        public string GetItemText(MenuItemId id)
        {
            switch (id)
            {
                case MenuItemId.PowerOff:
                    return Resources.COM_TV_SID_CMD_POWER_OFF;
                case MenuItemId.ChannelUp:
                    return Resources.TV_SID_BUTTON_CHANNEL_UP_KR_UP;
                case MenuItemId.ChannelDown:
                    return Resources.TV_SID_BUTTON_CHANNEL_DOWN_KR_DOWN;
                case MenuItemId.VolumeUp:
                    return Resources.TV_SID_BUTTON_VOLUME_UP_KR_ONE;
                case MenuItemId.VolumeDown:
                    return Resources.TV_SID_BUTTON_VOLUME_DOWN_KR_ONE;
                case MenuItemId.Source:
                    return Resources.SID_SOURCE_KR_EXT;
                case MenuItemId.Rotation:
                    return Resources.SID_ROTATE;
                default:
                    throw new ArgumentOutOfRangeException($"{id}");
            }
        }

        public void OnCommand(MenuItemId id)
        {
            // Logs before dispatching, so an unhandled id is logged and then throws.
            _logger.Info($"{id} clicked");

            switch (id)
            {
                case MenuItemId.PowerOff:
                    _sysMgr.SendKey(PanelKeyId.Power);
                    // The power key is sent before QuitApp, so the app closes only after the
                    // power-off key has gone out.
                    _sysMgr.QuitApp();
                    break;
                case MenuItemId.ChannelUp:
                    _sysMgr.SendKey(PanelKeyId.ChannelUp);
                    break;
                case MenuItemId.ChannelDown:
                    _sysMgr.SendKey(PanelKeyId.ChannelDown);
                    break;
                case MenuItemId.VolumeUp:
                    _sysMgr.SendKey(PanelKeyId.VolumeUp);
                    break;
                case MenuItemId.VolumeDown:
                    _sysMgr.SendKey(PanelKeyId.VolumeDown);
                    break;
                case MenuItemId.Source:
                    // Source data is prepared before the check, so CanSwitchToNextSource decides
                    // on current data. When no next source exists, a "not available" toast shows
                    // for 3 seconds instead.
                    _sysMgr.PrepareSourceData();
                    if (_sysMgr.CanSwitchToNextSource())
                    {
                        _sysMgr.SwitchToNextSource();
                    }
                    else
                    {
                        _navi.OpenToast(Resources.SID_NOT_AVAILABLE, 3);
                    }
                    break;
                case MenuItemId.Rotation:
                    _sysMgr.SendKey(PanelKeyId.Rotate);
                    break;
                default:
                    throw new ArgumentOutOfRangeException($"{id}");
            }
        }

        /// <summary>
        /// Only the channel and volume ids repeat, which are the same four that OnContinousStart
        /// and OnLongRelease send press and release keys for.
        /// </summary>
        public bool CanRepeat(MenuItemId id)
        {
            switch (id)
            {
                case MenuItemId.PowerOff:
                    return false;
                case MenuItemId.ChannelUp:
                    return true;
                case MenuItemId.ChannelDown:
                    return true;
                case MenuItemId.VolumeUp:
                    return true;
                case MenuItemId.VolumeDown:
                    return true;
                case MenuItemId.Source:
                    return false;
                case MenuItemId.Rotation:
                    return false;
                default:
                    throw new ArgumentOutOfRangeException($"{id}");
            }
        }

        /// <summary>
        /// Sends a key press and sets the flag only for the four repeatable ids. Any other id is
        /// logged and leaves the flag unchanged.
        /// </summary>
        public void OnContinousStart(MenuItemId id)
        {
            _logger.Info($"{id} start continous input");

            switch (id)
            {
                case MenuItemId.ChannelUp:
                    _sysMgr.SendKeyPress(PanelKeyId.ChannelUp);
                    _startContinous = true;
                    break;
                case MenuItemId.ChannelDown:
                    _sysMgr.SendKeyPress(PanelKeyId.ChannelDown);
                    _startContinous = true;
                    break;
                case MenuItemId.VolumeUp:
                    _sysMgr.SendKeyPress(PanelKeyId.VolumeUp);
                    _startContinous = true;
                    break;
                case MenuItemId.VolumeDown:
                    _sysMgr.SendKeyPress(PanelKeyId.VolumeDown);
                    _startContinous = true;
                    break;
                default: break;
            }
        }

        public void OnLongRelease(MenuItemId id)
        {
            _logger.Info($"{id} released");

            // The flag does not record which id started the hold, so the key released is chosen by
            // the id passed here. For example, after VolumeUp starts, a release with VolumeUp
            // sends the VolumeUp release. A release with a non-repeatable id sends no key, but it
            // still clears the flag.
            if (_startContinous)
            {
                switch (id)
                {
                    case MenuItemId.ChannelUp:
                        _sysMgr.SendKeyRelease(PanelKeyId.ChannelUp);
                        break;
                    case MenuItemId.ChannelDown:
                        _sysMgr.SendKeyRelease(PanelKeyId.ChannelDown);
                        break;
                    case MenuItemId.VolumeUp:
                        _sysMgr.SendKeyRelease(PanelKeyId.VolumeUp);
                        break;
                    case MenuItemId.VolumeDown:
                        _sysMgr.SendKeyRelease(PanelKeyId.VolumeDown);
                        break;
                    default: break;
                }
                // Cleared after the release, so a second OnLongRelease call sends nothing until a
                // new hold starts.
                _startContinous = false;
            }
        }

        private void Initialize()
        {
            // Signage is checked before Sero, so a device that reports both gets the two-item
            // list. Sero gets the six standard items plus Rotation, and every other device gets
            // the six standard items.
            if (_sysMgr.IsSignage())
            {
                _menuItemIds = new List<MenuItemId>() { MenuItemId.PowerOff, MenuItemId.Source };
            }
            else if (_sysMgr.IsSero())
            {
                _menuItemIds = new List<MenuItemId>() { MenuItemId.PowerOff, MenuItemId.ChannelUp, MenuItemId.ChannelDown, MenuItemId.VolumeUp, MenuItemId.VolumeDown, MenuItemId.Source, MenuItemId.Rotation };
            }
            else
            {
                _menuItemIds = new List<MenuItemId>() { MenuItemId.PowerOff, MenuItemId.ChannelUp, MenuItemId.ChannelDown, MenuItemId.VolumeUp, MenuItemId.VolumeDown, MenuItemId.Source };
            }
        }
    }
}
