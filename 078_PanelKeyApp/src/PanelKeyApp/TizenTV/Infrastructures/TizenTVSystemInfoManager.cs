/*
 * Answers questions about the device's panel keys and turns panel key presses into virtual remote
 * key events. The constructor reads product feature flags once from custom system configuration
 * and caches them in readonly fields. It also picks the source manager by the signage flag. Later
 * flag queries only log and return the cached values, source calls go to that source manager, and
 * key sending maps a PanelKeyId through a static table onto one shared VirtualKey. The remaining
 * methods read live state (vconf keys, the focused app, the game mode, the window size), so their
 * answers can change from one call to the next.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PanelKeyApp.Core.Infrastructures;
using PanelKeyApp.Core.Shared;
using Tizen.Applications;
using Tizen.TV.Application;
using Tizen.TV.Application.Window;
using Tizen.TV.System;
using Tizen.TV.System.Avoc;
using Tizen.TV.System.Config;
using Config = Tizen.TV.System.Config;
using Tizen.TV.System.Source;
using Tizen.NUI;
using Tizen.TV.DownloadableApplications;
using Tizen.TV.Service.CoBA.Common;

namespace PanelKeyApp.TizenTV.Infrastructures
{
    public class TizenTVSystemInfoManager : ISystemInfoManager
    {
        /// <summary>
        /// Raw key code sent by LaunchGameSettingApp, only after all three of its checks pass.
        /// </summary>
        private const uint XF86PlayBackGame = 571;

        #region Dictionary

        /// <summary>
        /// Only these twelve ids have codes. For any other PanelKeyId the lookup fails, so SendKey
        /// logs an error while SendKeyPress and SendKeyRelease send nothing. Source maps to a raw
        /// number instead of a KeyCode constant.
        /// </summary>
        private static readonly Dictionary<PanelKeyId, uint> PanelKeyIdToCodeDictionary = new Dictionary<PanelKeyId, uint>
        {
            {PanelKeyId.Power, KeyCode.KeyPower},
            {PanelKeyId.ChannelPlus, KeyCode.KeyChannelUp},
            {PanelKeyId.ChannelMinus, KeyCode.KeyChannelDown},
            {PanelKeyId.VolumePlus, KeyCode.KeyVolumeUp},
            {PanelKeyId.VolumeMinus, KeyCode.KeyVolumeDown},
            {PanelKeyId.Source, 569},
            {PanelKeyId.Up, KeyCode.KeyUp},
            {PanelKeyId.Down, KeyCode.KeyDown},
            {PanelKeyId.Left, KeyCode.KeyLeft},
            {PanelKeyId.Right, KeyCode.KeyRight},
            {PanelKeyId.Ok, KeyCode.KeyOK},
            {PanelKeyId.Return, KeyCode.KeyReturn},
        };

        #endregion

        #region Fields

        private readonly ILogger _logger;
        private readonly ISourceManager _sourceMgr;
        private readonly bool _isSero;
        private readonly bool _isSignage;
        private readonly bool _isFlip;
        private readonly bool _isFiveWay;
        private readonly bool _isSmartMonitor;
        private readonly bool _isNonSmartMonitor;
        private readonly bool _isGameScreenMonitor;
        private readonly bool _isAndroidOnTizen;
        /// <summary>
        /// One VirtualKey, created in the constructor, is used by every method that sends a key.
        /// </summary>
        private readonly VirtualKey _vk;
        /// <summary>
        /// These lists are matched by IsOsdDisplaying through ArrayList.Contains, so a focused app
        /// id must equal an entry exactly.
        /// </summary>
        private readonly ArrayList tvViewerWinName;
        private readonly ArrayList unFocusableWinName;
        private readonly ArrayList channelBoundWinName;

        #endregion

        #region Constant FieldS

        /// <summary>
        /// The properties below read these vconf keys as ints and treat only one exact value as on.
        /// Any other value, including the untouched out default of 0, counts as off.
        /// </summary>
        private const string TvViewerBannerShow = "memory/tv-viewer/banner_show";

        private const string FONumberPadShow = "memory/function-osd/number_pad_show";
        private const string FOVirtualRemoteShow = "memory/function-osd/virtual_remote_show";

        private const string ChBound = "db/legacy-plugins/channelboundapp_launch";

        private const string VAPAimStatus = "memory/menu/virtualaim/status";

        /// <summary>
        /// Read by IsPanelKeyLocked and cleared by UnlockPanelKey as a boolean vconf key.
        /// </summary>
        private const string PanelKeyLock = "db/menu/system/general/panel_lock";

        #endregion

        public TizenTVSystemInfoManager(ILogger logger)
        {
            _logger = logger;
            var six = Config.system_info.GetCustomInt("com.quavilor/featureconf/panel_key_type"); // 4,6 ~ oneway, 5 ~ fiveway
            _logger.Info($"panel_key_type is {six}, 4,6 ~ oneway, 5 ~ fiveway");
            // Only exactly 5 sets five-way, so 4, 6 or any unexpected value all give false.
            _isFiveWay = six == 5;

            _isSero = Config.system_info.GetCustomBoolean("com.quavilor/featureconf/product.sero_support");
            _logger.Info($"sero_support: {_isSero}");

            _isGameScreenMonitor = Config.system_info.GetCustomBoolean("com.quavilor/featureconf/product.is_game_screen_monitor");
            _logger.Info($"is_game_screen_monitor: {_isGameScreenMonitor}");

            _isSmartMonitor = Config.system_info.GetCustomBoolean("com.quavilor/featureconf/product.smart_monitor_feature_support");
            _logger.Info($"smart_monitor_feature_support: {_isSmartMonitor}");

            _isNonSmartMonitor = Config.system_info.GetCustomBoolean("com.quavilor/featureconf/product.non_smart_feature_support");
            _logger.Info($"non_smart_feature_support: {_isNonSmartMonitor}");

            _isAndroidOnTizen = Config.system_info.GetCustomBoolean("com.quavilor/featureconf/android_on_tizen.support");
            _logger.Info($"android_on_tizen.support: {_isAndroidOnTizen}");

            // The signage flag must be assigned before IsSignage is called just below. IsSignage
            // returns this field, so reading it earlier would always see false and always pick
            // TizenTVSourceManager. The flag is logged only through IsSignage's own log line.
            _isSignage = Config.system_info.GetCustomBoolean("com.quavilor/featureconf/5way.use_signage_ui_style");
            if (IsSignage())
            {
                // Signage devices get TizenEPSourceManager, all others TizenTVSourceManager. Every
                // source query and source switch in this class goes through the chosen one.
                _sourceMgr = new TizenEPSourceManager(_logger);
            }
            else
            {
                _sourceMgr = new TizenTVSourceManager(_logger);
            }

            _isFlip = Config.system_info.GetCustomBoolean("com.quavilor/featureconf/iwb_support");
            _logger.Info($"iwb_support: {_isFlip}");
            _vk = new VirtualKey("5-way function");

            tvViewerWinName = new ArrayList { "tv-viewer", "org.tizen.tv-viewer", "tv-viewer-graphics" };
            unFocusableWinName = new ArrayList { "Epop-JazzUHD","Epop-HAWKFHD" ,"AgingApp", "p2p-asm", "org.tizen.ScreenMirroring-app-tv", "org.tizen.hbbtv", "com.quavilor.tv.airplay-app" };
            channelBoundWinName = new ArrayList { "KBS iCon", "SBS Now" };
        }

        #region Implement ISystemInfoManager Method

        /// <summary>
        /// The flag getters return the value cached by the constructor and log it on each call.
        /// They never re-read configuration.
        /// </summary>
        public bool IsFiveWay()
        {
            _logger.Info($"{ _isFiveWay}");
            return _isFiveWay;
        }

        public bool IsPanelKeyLocked()
        {
            // A nonzero return from GetBool is treated as a failed read. The lock then falls back
            // to false, so a failed read reports the panel as unlocked.
            if (Vconf.GetBool(PanelKeyLock, out bool locked) != 0)
            {
                _logger.Error($"GetBool faild. {PanelKeyLock}");
                locked = false;
            }

            _logger.Info($"{locked}");
            return locked;
        }

        public bool IsSero()
        {
            _logger.Info($"{_isSero}");
            return _isSero;
        }

        public bool IsSignage()
        {
            _logger.Info($"{_isSignage}");
            return _isSignage;
        }

        public bool IsFlip()
        {
            _logger.Info($"{_isFlip}");
            return _isFlip;
        }

        public bool IsSmartMonitor()
        {
            _logger.Info($"{_isSmartMonitor}");
            return _isSmartMonitor;
        }

        public bool IsNonSmartMonitor()
        {
            _logger.Info($"{_isNonSmartMonitor}");
            return _isNonSmartMonitor;
        }

        /// <summary>
        /// Source availability, preparation and switching are passed straight to the source manager
        /// chosen in the constructor.
        /// </summary>
        public bool IsTVPlusAvailable()
        {
            return _sourceMgr.IsTVPlusAvailable();
        }

        public void PrepareSourceData()
        {
            _sourceMgr.PrepareSourceData();
        }

        public bool CanSwitchToNextSource()
        {
            return _sourceMgr.CanSwitchToNextSource();
        }

        public void SwitchToNextSource()
        {
            _sourceMgr.SwitchToNextSource();
        }

        /// <summary>
        /// Sends a complete KeyPress. SendKeyPress and SendKeyRelease send KeyDown and KeyUp
        /// separately, so a caller using them must pair the two calls itself.
        /// </summary>
        public void SendKey(PanelKeyId keyId)
        {
            if (TryConvertKeyToCode(keyId, out var code))
            {
                _vk.Send(code, ActionType.KeyPress);
                _logger.Info($"send key {code}");
            }
            else
            {
                _logger.Error($"send wrong {keyId}");
            }
        }

        public void SendKeyPress(PanelKeyId keyId)
        {
            if(TryConvertKeyToCode(keyId, out var code))
            {
                _vk.Send(code, ActionType.KeyDown);
                _logger.Info($"send key press {code}");
            }
        }

        public void SendKeyRelease(PanelKeyId keyId)
        {
            if (TryConvertKeyToCode(keyId, out var code))
            {
                _vk.Send(code, ActionType.KeyUp);
                _logger.Info($"send key release {code}");
            }
        }

        public bool IsAndroidOnTizen()
        {
            _logger.Info($"{_isAndroidOnTizen}");
            return _isAndroidOnTizen;
        }

        /// <summary>
        /// Fails for any id missing from PanelKeyIdToCodeDictionary, and keyCode is then 0.
        /// </summary>
        private bool TryConvertKeyToCode(PanelKeyId keyId, out uint keyCode)
        {
            return PanelKeyIdToCodeDictionary.TryGetValue(keyId, out keyCode);
        }

        public void QuitApp()
        {
            // Ends the app through the Tizen application framework's current application instance.
            Tizen.Applications.Application.Current.Exit();
        }

        /// <summary>
        /// A PC or DP source blocks channel changes first. Otherwise, Android on Tizen together
        /// with a smart monitor also blocks them. For example, a smart monitor without Android on
        /// Tizen on any other source returns true.
        /// </summary>
        public bool CanChangeChannel()
        {
            var result = true;
            if (_sourceMgr.IsPCSource() || _sourceMgr.IsDPSource())
            {
                result = false;
            }
            else if (IsAndroidOnTizen() && IsSmartMonitor())
            {
                result = false;
            }
            _logger.Info($"{result}");
            return result;
        }

        /// <summary>
        /// Only exactly 0, 90, 180 or 270 degrees convert. Any other angle throws
        /// ArgumentOutOfRangeException, with the angle as the parameter name, before logging.
        /// </summary>
        public ScreenRotationDegree GetScreenRotationDegree()
        {
            var degree = ScreenController.Instance().GetCurrentAngle();
            ScreenRotationDegree rotationDegree;
            switch (degree)
            {
                case 0:
                    rotationDegree = ScreenRotationDegree.Degree0;
                    break;
                case 90:
                    rotationDegree = ScreenRotationDegree.Degree90;
                    break;
                case 180:
                    rotationDegree = ScreenRotationDegree.Degree180;
                    break;
                case 270:
                    rotationDegree = ScreenRotationDegree.Degree270;
                    break;
                default:
                    throw new ArgumentOutOfRangeException($"{degree}");
            }
            _logger.Info($"convert {degree} to {rotationDegree}");
            ScreenController.Instance().Dispose();
            return rotationDegree;
        }

        public bool IsGameScreenMonitor()
        {
            _logger.Info($"{_isGameScreenMonitor}");
            return _isGameScreenMonitor;
        }

        /// <summary>
        /// These launchers send a home, menu or source key press through the virtual key, so the
        /// system's key handling decides what opens.
        /// </summary>
        public void LaunchHomeApp()
        {
            _vk.Send(KeyCode.KeyHome, ActionType.KeyPress);
        }

        public void LaunchSettingApp()
        {
            _vk.Send(KeyCode.KeyMenu, ActionType.KeyPress);
        }

        public void LaunchSourceApp()
        {
            _vk.Send(KeyCode.KeySource, ActionType.KeyPress);
        }

        /// <summary>
        /// The checks run in order, and the first one that fails logs a warning and returns false
        /// without sending a key. The TV viewer must be resumed, the game mode must not be Off, and
        /// the current source must be external.
        /// </summary>
        public bool LaunchGameSettingApp()
        {
            if(!IsTVViewerResumed())
            {
                _logger.Warn("not tv viewer resumed, can not launch game setting app");
                return false;
            }

            if(!IsGameItemEnabled())
            {
                _logger.Warn("not game item enabled, can not launch game setting app");
                return false;
            }

            if(!_sourceMgr.IsExternalSource())
            {
                _logger.Warn("not external source, can not launch game setting app");
                return false;
            }

            _logger.Info($"send key {XF86PlayBackGame} to launch game setting app");
            _vk.Send(XF86PlayBackGame, ActionType.KeyPress);
            return true;
        }

        public void LaunchEyeSaverModeApp()
        {
            _logger.Info($"launch");
            // Launch request to the org.tizen.menu app with the default operation, telling it
            // which screen to open through the "type" extra.
            var ac = new AppControl()
            {
                Operation = "http://tizen.org/appcontrol/operation/default",
                ApplicationId = "org.tizen.menu"
            };
            // If ExtraData were null, the request would still be sent, just without the type
            // entry.
            ac.ExtraData?.Add("type", "sm-eyesaver-mode");
            AppControl.SendLaunchRequest(ac);
        }

        #endregion

        private bool IsTVViewerResumed()
        {
            // The return value of GetConfigStr is not checked. The status string counts as resumed
            // if it contains "resume" anywhere.
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.GetTVViewerStatus, out var isTVViewerResumed);
            _logger.Info("TVViewStatus : " + isTVViewerResumed);

            if(!isTVViewerResumed.Contains("resume"))
            {
                _logger.Info("TVViewer is not actived!");
                return false;
            }
            return true;
        }

        private bool IsGameItemEnabled()
        {
            // Any saved game mode other than Off counts as enabled.
            Avocd.AvocGetGameMode(LibavocEnum.AvocSaveTypee.Settings, out var gameMode);
            _logger.Info($"GameMode: {gameMode}");
            return gameMode != LibavocEnum.AvocGameModee.Off;
        }

        /// <summary>
        /// Portrait means width strictly less than height, so a square window counts as landscape.
        /// For example, 1080x1920 gives true and 1920x1080 gives false. The orientation is read
        /// only for the log and does not affect the result.
        /// </summary>
        public bool IsWindowPortrait()
        {
            var isPortrait = false;
            var winSize = Window.Instance.WindowSize;
            if (winSize.Width < winSize.Height)
            {
                isPortrait = true;
            }
            _logger.Info($"width:{winSize.Width}, height:{winSize.Height}");
            var degree = Window.Instance.GetCurrentOrientation();
            _logger.Info($"{degree}");
            _logger.Info($"{isPortrait}");
            return isPortrait;
        }

        private bool IsTVviewerBannerShow
        {
            get
            {
                Vconf.GetInt(TvViewerBannerShow, out var ret);
                return ret == 1 ? true : false;
            }
        }

        /// <summary>
        /// True if either the number pad flag or the virtual remote flag equals 1.
        /// </summary>
        private bool IsFunctionOSDShow
        {
            get
            {
                Vconf.GetInt(FONumberPadShow, out var retInt);
                Vconf.GetInt(FOVirtualRemoteShow, out var retVR);
                return (retInt == 1 || retVR == 1) ? true : false;
            }
        }

        /// <summary>
        /// Checked by IsOsdDisplaying together with the channelBoundWinName list. The flag alone is
        /// not enough.
        /// </summary>
        private bool IsChannelBoundRunning
        {
            get
            {
                Vconf.GetInt(ChBound, out var retInt);
                _logger.Info($"Channel bound is {retInt}");
                return retInt == 1 ? true : false;
            }
        }

        /// <summary>
        /// The currently showing app counts as hybrid only when the downloadable app database has a
        /// record for it with a non-null NativeID. A missing record gives false, a
        /// DownLoadableAppException gives false, and other exceptions propagate to the caller.
        /// </summary>
        private bool IsWebHybridApp
        {
            get
            {
                try
                {
                    AppLaunch apl = new AppLaunch();
                    apl.GetCurrentShowingApp(out var curApp);
                    var downloadableApp = new AppDB().GetDownloadableApp(curApp);
                    if (downloadableApp?.NativeID != null)
                    {
                        _logger.Info("current app is hybrid app " + downloadableApp.NativeID);
                        return true;
                    }
                    else
                    {
                        _logger.Info("current app is NOT hybrid app");
                        return false;
                    }
                }
                catch (DownLoadableAppException e)
                {
                    _logger.Info("exception occur " + e.ErrorMessage);
                    return false;
                }
            }
        }

        /// <summary>
        /// Only the value 2 counts as movable, which matches the "edit position" log in
        /// IsOsdDisplaying.
        /// </summary>
        private bool IsVAPaimMovable
        {
            get
            {
                Vconf.GetInt(VAPAimStatus, out var retInt);
                return retInt == 2 ? true : false;
            }
        }

        /// <summary>
        /// Going by its logs, true means directional keys should navigate an on-screen display, and
        /// false means they should act as volume/channel keys. If the focused app id cannot be
        /// read, the result is false. The branches are checked in order, so a TV viewer window is
        /// decided before any other list, and a window matching no rule defaults to true.
        /// </summary>
        public bool IsOsdDisplaying()
        {
            string focusWinName = null;

            try
            {
                focusWinName = AppManagerExtension.GetFocusedAppId();
            }
            catch (Exception e)
            {
                _logger.Error("Exception: " + e.Message);
                return false;
            }

            _logger.Info("focusWinName -> " + focusWinName);

            // When the TV viewer is focused, any one of banner, function OSD or movable aim point
            // makes the result true. Only a plain full view gives false.
            if (tvViewerWinName.Contains(focusWinName))
            {
                if (IsTVviewerBannerShow)
                {
                    _logger.Info("TV viewer banner showing,Act 4-directional way");
                    return true;
                }
                else if (IsFunctionOSDShow)
                {
                    _logger.Info("Function-Osd showing,Act 4-directional way");
                    return true;
                }
                else if (IsVAPaimMovable)
                {
                    _logger.Info("virtual aim point edit position,Act 4-directional way");
                    return true;
                }
                else
                {
                    _logger.Info("TV viewer full view mode, act volume/channel change");
                    return false;
                }
            }
            else if (unFocusableWinName.Contains(focusWinName))
            {
                _logger.Info("Unfocusable window, act volume/channel change");
                return false;
            }
            else if (IsChannelBoundRunning && channelBoundWinName.Contains(focusWinName))
            {
                _logger.Info("channel bound focused, act volume/channel change");
                return false;
            }
            else if (IsWebHybridApp)
            {
                _logger.Info("web hybrid app, act volume/channel change");
                return false;
            }
            else
            {
                _logger.Info("App OSD showing, Act 4-directional way");
                return true;
            }
        }

        /// <summary>
        /// Writes false to the panel lock key. Only a return of 0 counts as success. Any other code
        /// is logged at Info level and returns false, leaving the key unchanged.
        /// </summary>
        public bool UnlockPanelKey()
        {
            int ret = Vconf.SetBool(PanelKeyLock, false);

            if (ret != 0)
            {
                _logger.Info($"Unlock failed: {ret}");
                return false;
            }
            else
            {
                _logger.Info($"Unlock success: {ret}");
                return true;
            }
        }
    }
}
