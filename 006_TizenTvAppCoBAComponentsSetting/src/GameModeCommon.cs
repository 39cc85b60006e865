/*
 * Decides what happens when game mode settings are requested and whether auto game mode applies to
 * the current input. ShowDisableInfomation first asks the enable checker whether any of the three
 * game mode menus is enabled. If none is, it explains why with a disable message or an info box
 * and returns true so the caller stops. FlagSupportAutoMode combines a config value with the
 * current source and the HDBT port. That port comes from two properties that read system info on
 * first use and keep the result in static nullable fields.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Util;
using Tizen.TV.System.Avoc;
using Tizen.TV.System.Config;
using Tizen.TV.Service.Settings;
using Tizen.TV.Broadcast.TVService.Types;
using Types = Tizen.TV.Broadcast.TVService.Types;
using Core = Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class GameModeCommon
    {
		/// <summary>
		/// Null until the first read; a read that throws leaves it null, so the next access
		/// retries.
		/// </summary>
		static bool? isSupportHdbtSource = null;
		static int? hdbtPortNumber = null;

        /// <summary>
        /// Returns true only when the AVOC game mode for the local-learning save type is read
        /// without error and equals the cloud value; a failed call or an exception gives false.
        /// </summary>
        static bool IsCloudGame()
        {
            using (new CheckDeadlock("CurrentGameMode"))
            {
                try
                {
                    /// get Avoc Game Mode
                    LibavocEnum.AvocGameModee avocGameMode = (LibavocEnum.AvocGameModee)0;

                    if(Avocd.AvocGetGameMode(LibavocEnum.AvocSaveTypee.AVOC_SAVE_LOCAL_LEARNING, out avocGameMode) == (int)LibavocEnum.AvocErrore.AVOC_ERROR_NONE)
                    {
                        if(avocGameMode == LibavocEnum.AvocGameModee.AVOC_GAME_MODE_CLOUD)
                        {
                           return true;
                        }
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
                return false;
            }
        }


        /// <summary>
        /// Returns false when the caller may go on to open game mode settings. Returns true when a
        /// message has been shown instead, which covers every path that reaches the end.
        /// </summary>
        public static bool ShowDisableInfomation()
        {

            if (Settings.FlagServiceReady())
            {
                // Any one enabled flag is enough to return false; a FlagMenuEnable call that
                // reports failure counts the same as a disabled menu.
                if (Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnable(CompSettingEnableChecker.GAME_MODE, out bool gamemode))
                {
                    if (gamemode)
                    {
                        return false;
                    }
                }
                if (Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnable(CompSettingEnableChecker.GAME_MODE_AUTO, out bool automode))
                {
                    if (automode)
                    {
                        return false;
                    }
                }
                if (Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnable(CompSettingEnableChecker.GAME_MODE_SETTING, out bool setting))
                {
                    if (setting)
                    {
                        return false;
                    }
                }
            }
            else
            {
                /// Game mode check service fail case
                CompSettingCommon.ShowDisableMessage();
                return true;
            }

            /// game mode enable property is depend on timeshifting and recording etc...
            /// there is the listed menu check logic except See-Color, and use the logic below
            try
            {
                using (new CheckDeadlock("Check See Color"))
                {
                    // Stays Source.Tv if the TV service is terminated, so the picture-mode check
                    // below still runs in that case.
                    Source currentSource = Source.Tv;
                    IServiceUtility serviceUtility = TVServiceAPI.Instance().CreateServiceUtility();
                    bool isSvcTerminated = false;
                    serviceUtility.IsTvsTerminated(ref isSvcTerminated);

                    if (isSvcTerminated == false)
                    {
                        using (ISourceControl sourceControl = TVServiceAPI.Instance().CreateSourceControl(Types.Profile.SourceControlNormal, 0))
                        {
                            sourceControl.GetCurrentSourceInfo(ref currentSource);
                        }
                    }

                    FSLogger.DebugC($"currentSource: {FSLogger.GetEnumName(currentSource)}");

                    // When the source is ready and the game picture mode is active, the generic
                    // disable message is shown instead of the info box.
                    if (currentSource != Source.NotReady)
                    {
                        Tizen.TV.System.Avoc.LibavocEnum.AvocPictureModee avocPictureMode;
                        Picture.GetCurrentPictureMode(out avocPictureMode);
                        FSLogger.DebugC($"avocPictureMode: {FSLogger.GetEnumName(avocPictureMode)}");
                        if (avocPictureMode == LibavocEnum.AvocPictureModee.AVOC_PICTURE_MODE_GAME)
                        {
                            CompSettingCommon.ShowDisableMessage();
                            return true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An exception here is logged and falls through to the info box, so the method
                // still returns true.
                FSLogger.Exception(e);
            }

            // The dedicated-container text is the default; the cloud game text replaces it only
            // when IsCloudGame reports the cloud mode. The box carries one close button with no
            // handler.
            string text = ResourceGameMode.Text(ResourceGameMode.TextType.INFO_MESSAGE_DEDICATED_CONTAINER);
            if (IsCloudGame())
            {
                text = ResourceGameMode.Text(ResourceGameMode.TextType.INFO_MESSAGE_CLOUD_GAME);
            }

            List<MessageBox.Button> buttons = new List<MessageBox.Button>() { new MessageBox.Button(ResourceGameMode.Text(ResourceGameMode.TextType.BUTTON_CLOSE), null) };

            string title = ResourceGameMode.Text(ResourceGameMode.TextType.INFO_TITLE_DEDICATED_CONTAINER);
            MessageBox msgBox = new MessageBox(title, text, buttons, 0, DimType.DIM);
            msgBox.Show();
            return true;
        }

        /// <summary>
        /// Returns true only when the config read succeeds with a nonzero value and the current
        /// source is an HDMI input that is not the HDBT port.
        /// </summary>
        public static bool FlagSupportAutoMode()
        {
            // A failed config read is treated as no auto support.
            if (!FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.GameMode, out int gameMode))
            {
                FSLogger.DebugC("Get IntKey.GameMode is failed");
                return false;
            }

            FSLogger.DebugC($"gameMode, 0 do not support Auto, 1,2,3 support Auto: {gameMode}");

            if (gameMode == 0)
            {
                return false;
            }

            try
            {
                Source currentSource = CompSettingCommon.CurrentSource();
                // HdmiOne to HdmiSix map to ports 1 to 6, DtvHdmiFive to 7 and DtvHdmiSix to 8.
                // For example, with HDBT support and port 2, HdmiTwo returns false while HdmiOne
                // returns true. Without HDBT support, every listed HDMI source returns true. Any
                // other source returns false.
                switch (currentSource)
                {
                    case Source.HdmiOne:
                        if(IsSupportHdbtSource && HdbtPortNumber == 1)
                        {
                            FSLogger.InfoC("IsSupportHdbtSource && HdbtPortNumber == 1");
                            return false;
                        }
                        return true;
                    case Source.HdmiTwo:
                        if(IsSupportHdbtSource && HdbtPortNumber == 2)
                        {
                            FSLogger.InfoC("IsSupportHdbtSource && HdbtPortNumber == 2");
                            return false;
                        }
                        return true;
                    case Source.HdmiThree:
                        if(IsSupportHdbtSource && HdbtPortNumber == 3)
                        {
                            FSLogger.InfoC("IsSupportHdbtSource && HdbtPortNumber == 3");
                            return false;
                        }
                        return true;
                    case Source.HdmiFour:
                        if(IsSupportHdbtSource && HdbtPortNumber == 4)
                        {
                            FSLogger.InfoC("IsSupportHdbtSource && HdbtPortNumber == 4");
                            return false;
                        }
                        return true;
                    case Source.HdmiFive:
                        if(IsSupportHdbtSource && HdbtPortNumber == 5)
                        {
                            FSLogger.InfoC("IsSupportHdbtSource && HdbtPortNumber == 5");
                            return false;
                        }
                        return true;
                    case Source.HdmiSix:
                        if(IsSupportHdbtSource && HdbtPortNumber == 6)
                        {
                            FSLogger.InfoC("IsSupportHdbtSource && HdbtPortNumber == 6");
                            return false;
                        }
                        return true;
                    case Source.DtvHdmiFive:
                        if(IsSupportHdbtSource && HdbtPortNumber == 7)
                        {
                            FSLogger.InfoC("IsSupportHdbtSource && HdbtPortNumber == 7");
                            return false;
                        }
                        return true;
                    case Source.DtvHdmiSix:
                        if(IsSupportHdbtSource && HdbtPortNumber == 8)
                        {
                            FSLogger.InfoC("IsSupportHdbtSource && HdbtPortNumber == 8");
                            return false;
                        }
                        return true;
                    default:
                        return false;
                }
            }
            catch (Exception e)
            {
                // An exception from the CurrentSource lookup ends with false.
                FSLogger.Exception(e);
            }

            return false;
        }

        /// <summary>
        /// Read once from system info and cached; if the read throws, the catch logs and returns
        /// false without caching.
        /// </summary>
        public static bool IsSupportHdbtSource
        {
            get
            {
                try
                {
                    if(!isSupportHdbtSource.HasValue)
                    {
                        isSupportHdbtSource = system_info.GetCustomBoolean("com.quavilor/featureconf/hdbt_source_support");
                    }
                    FSLogger.ErrorC($"isSupportHdbtSource: {(isSupportHdbtSource.GetValueOrDefault() ? "T" : "F") }");
                    return isSupportHdbtSource.Value;
                }
                catch (Exception e)
                {
                    FSLogger.Error(e);
                }
                return false;
            }
        }

        /// <summary>
        /// Cached the same way as IsSupportHdbtSource. Returns -1 when the read throws, which
        /// matches no port in FlagSupportAutoMode's checks.
        /// </summary>
        public static int HdbtPortNumber
        {
            get
            {
                try
                {
                    if(!hdbtPortNumber.HasValue)
                    {
                        hdbtPortNumber = system_info.GetCustomInt("com.quavilor/featureconf/hdmi_port_for_hdbt");
                    }
                    FSLogger.ErrorC($"hdbtPortNumber: {(int)(hdbtPortNumber.HasValue ? hdbtPortNumber:-1)}");
                    return hdbtPortNumber.Value;
                }
                catch (Exception e)
                {
                    FSLogger.Error(e);
                }
                return -1;
            }
        }
    }
}
