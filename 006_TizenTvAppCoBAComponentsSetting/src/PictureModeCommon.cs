/*
 * Shared static helpers for the picture-mode setting: they query the Avoc picture service for the
 * current mode, HDR state and per-mode calibration status, and decide whether a mode is blocked
 * and which message box explains why. UpdateHdrType and UpdateCallibrate write the static HdrType
 * and the calibration cache, and FlagCallibrate reads that cache under calliLock, so the update
 * calls must run first for readers such as PictureModeElement to see current values. Avoc calls
 * are wrapped in CheckDeadlock scopes and try/catch, and failures mostly fall back to a default
 * (Dynamic mode, SDR, not calibrated) rather than throwing.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Util;
using Tizen.TV.System.Avoc;
using Tizen.TV.System.Config;
using static Tizen.TV.System.Avoc.LibavocEnum;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class PictureModeCommon
    {
        /// <summary>
        /// Cache of calibration status keyed by the int value of a PictureMode, holding an
        /// AvocSettingOnOffe value as int; replaced as a whole by UpdateCallibrate and read by
        /// FlagCallibrate, both under calliLock.
        /// </summary>
        private static Dictionary<int, int> callibrateDic = new Dictionary<int, int>();
        private static object calliLock = new object();
        /// <summary>
        /// Null until FlagMirroringLuxo first reads the system setting without an exception; after
        /// that the cached value is returned without asking again.
        /// </summary>
        private static bool? isMirroringLuxo = null;
        /// <summary>
        /// Written by UpdateHdrType and read when elements build their UI data; it keeps the value
        /// from the last update until UpdateHdrType runs again.
        /// </summary>
        public static ResourcePictureMode.HdrType HdrType { get; set; } = 0;

        /// <summary>
        /// Values are cast directly to and from AvocPictureModee, so each member must keep the same
        /// number the Avoc service uses; casting a number not listed here still succeeds and yields
        /// an unnamed value.
        /// </summary>
        public enum PictureMode
        {
            Dynamic = 65536,
            DynamicHdr = 393224,
            MultiviewDynamic = 327692,
            Entertain = 65541,
            DynamicPcHdr = 458755,

            Standard = 65537,
            MultiviewStandard = 327693,
            StandardHdr = 393216,
            PcStandard = 458753,
            PcStandardHdr = 458756,

            Movie = 65538,
            MultiviewMovie = 327695,
            MovieHdr = 393217,

            CalNight = 65539,
            CalDay = 65540,
            CalNightHdr = 393218,
            CalDayHdr = 393219,

            RetailBright = 327689,
            RetailDark = 327690,

            Game = 65547,
            GameHdr = 393222,
            GameHdrBasic = 393225,
            GameHdrAdv = 393226,
            GameHdr10p = 65549,
            GameHdr10pAdv = 65551,
            PcGame = 458754,
            PcGameHdr = 458757,
            PcGameHdr10p = 458764,
            PcGameHdr10pAdv = 458765,
            PcGameHdrBasic = 458766,
            PcGameHdrAdv = 458767,
            GameOrg = 458768,
            GameCustom1 = 458769,
            GameCustom2 = 458770,
            PcGameOrg =  458771,
            PcGameCustom1 = 458772,
            PcGameCustom2 = 458773,
            GameBoost = 524288,
            GameBoostHdr = 524289,
            GameFreeSyncPro = 327696,
            GamePCFreeSyncPro = 458759,
            GameHdrAmd = 393223,
            GamePcHdrAmd = 458758,
            GameRpg = 327701,
            GameRts = 327702,
            GameFps = 327703,
            GameSports = 327704,
            GamePcRpg = 458760,
            GamePcRts = 458761,
            GamePcFps = 458762,
            GamePcSports = 458763,

            SeeColors = 327687,

            AdativePicture = 589824,
            AdativePictureHdr = 589825,
            ComfortPicture = 589826,
            ComfortPictureHdr = 589827,
            FilmMaker = 655360,
            FilmMakerHdr = 655361,

            Eco = 65552,
            MultiviewEco =  327707,
            EcoHdr = 393227,
            NewHome = 327705
        }

        /// <summary>
        /// Asks the picture service for the active mode and casts it to PictureMode; if the query
        /// fails, Dynamic is returned instead of an error, so callers cannot tell a failed read
        /// from a real Dynamic mode.
        /// </summary>
        public static PictureMode CurrentPictureMode()
        {
            AvocPictureModee avocMode;
            if (Picture.GetCurrentPictureMode(out avocMode) == false)
            {
                return PictureMode.Dynamic;
            }

            var pictureMode = (PictureMode)avocMode;
            FSLogger.DebugC("AvocGetPictureMode: %s1 /pictureMode: %s2", s1: FSLogger.GetEnumName(avocMode), s2: FSLogger.GetEnumName(pictureMode));
            return pictureMode;
        }

        /// <summary>
        /// Shows an information box with a single Close button whose handler is null, so pressing
        /// it only dismisses the box.
        /// </summary>
        private static void ShowMessageBox(string message)
        {
            List<MessageBox.Button> btnList = new List<MessageBox.Button>
            {
                new MessageBox.Button(ResourcePictureMode.Text(ResourcePictureMode.TextType.BtnClose), null)
            };

            var msgBox = new MessageBox(ResourcePictureMode.Text(ResourcePictureMode.TextType.MsgTitleInformation),
                                                                message, btnList, 0, DimType.Small);
            msgBox.Show();
        }


        /// <summary>
        /// Returns true only when a blocking message was found and shown; false means the mode may
        /// be selected or the enable check itself could not answer.
        /// </summary>
        public static bool ShowDisableInfomation(ResourcePictureMode.UIType uiType)
        {
            string message = null;
            if (GetDisableMessage(uiType, out message))
            {
                ShowMessageBox(message);
                return true;
            }

            return false;
        }

        /// <summary>
        /// message starts as a format template and is filled in per case; the returned bool says
        /// whether the mode is blocked.
        /// </summary>
        private static bool GetDisableMessage(ResourcePictureMode.UIType uiType, out string message)
        {
            message = ResourcePictureMode.Text(ResourcePictureMode.TextType.MsgBoxModeMsg);
            bool FlagEnable = false;
            switch (uiType)
            {
                // Retail and SeeColors types are always reported as blocked, before any
                // menu-enable check, with the template filled from three text resources.
                case ResourcePictureMode.UIType.RetailBright:
                case ResourcePictureMode.UIType.RetailDark:
                case ResourcePictureMode.UIType.MultiRetailBright:
                case ResourcePictureMode.UIType.MultiRetailDark:
                    message = string.Format(message, ResourcePictureMode.Text(ResourcePictureMode.TextType.MsgTitleInformation),
                                                                ResourcePictureMode.Text(ResourcePictureMode.TextType.MenuName_DynamicContrast),
                                                                ResourcePictureMode.Text(ResourcePictureMode.TextType.Value_On) );
                    return true;
                case ResourcePictureMode.UIType.SeeColors:
                    message = string.Format(message, ResourcePictureMode.Text(ResourcePictureMode.TextType.MsgTitleInformation),
                                                                ResourcePictureMode.Text(ResourcePictureMode.TextType.Value_UsbHdd),
                                                                ResourcePictureMode.Text(ResourcePictureMode.TextType.Value_UsbHdd));
                    return true;
            }

            // If the enable checker cannot answer, the mode is treated as not blocked and no
            // message is shown.
            if (!Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnable(CompSettingEnableChecker.PICTURE_MODE_MENU_ID, out FlagEnable))
            {
                FSLogger.ErrorC("CompSettingEnableChecker.FlagMenuEnable return false");
                return false;
            }

            // When the picture-mode menu is disabled, every UI type gets the Unavailable text,
            // except that entertainment types switch to the ClockSet text if converting the
            // current time to UTC throws.
            if (!FlagEnable)
            {
                message = ResourcePictureMode.Text(ResourcePictureMode.TextType.Unavailable);
                if(uiType == ResourcePictureMode.UIType.EnterTainMent || uiType == ResourcePictureMode.UIType.MultiEnterTainMent)
                {
                    try
                    {
                        // Only whether this conversion throws matters here; a throw selects the
                        // ClockSet message.
                        DateTime utcTime = Tizen.TV.Application.Utility.TimeUtil.ConvertToUtcTime(Tizen.TV.Application.Utility.TimeUtil.CurrentTime);
                    }
                    catch (Exception)
                    {
                        message = ResourcePictureMode.Text(ResourcePictureMode.TextType.ClockSet);
                    }
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Probes support by asking whether Dynamic is available; only AvocExitNoSupport yields
        /// false, while other error codes and exceptions still return true.
        /// </summary>
        public static bool FlagSupportPictureMode()
        {
            using (var deadlockCheck = new CheckDeadlock("AvocCheckPictureModeByMode", nameof(FlagSupportPictureMode)))
            {
                try
                {
                    var result = Avocd.AvocCheckPictureModeByMode((AvocPictureModee)PictureMode.Dynamic);
                    FSLogger.ErrorC("avocError: %s1, AvocExitNoSupport means OS Licensing", s1: FSLogger.GetEnumName(result));
                    if (result == AvocErrore.AvocExitNoSupport)
                    {
                        return false;
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
            }
            return true;
        }

        /// <summary>
        /// Refreshes the shared HdrType in three steps: config support, then HDR on/off status,
        /// then the Avoc HDR type; any failed step or exception leaves Sdr.
        /// </summary>
        public static void UpdateHdrType()
        {
            if (!HdrSupport())
            {
                PictureModeCommon.HdrType = ResourcePictureMode.HdrType.Sdr;
                return;
            }

            if (!HdrStatus())
            {
                PictureModeCommon.HdrType = ResourcePictureMode.HdrType.Sdr;
                return;
            }

            using (var deadlockCheck = new CheckDeadlock("AvocGetHdrType", nameof(UpdateHdrType)))
            {
                try
                {
                    AvocHDRTypee hdrType;
                    if (Avocd.AvocGetHdrType(out hdrType) != AvocErrore.AvocExitOk)
                    {
                        FSLogger.ErrorC("AvocGetHdrType failed");
                        PictureModeCommon.HdrType = ResourcePictureMode.HdrType.Sdr;
                        return;
                    }

                    FSLogger.ErrorC("AvocGetHdrType: %s1", s1: FSLogger.GetEnumName(hdrType));

                    // Hdr10 and Hdr10p both map to Hdr10P; any type not listed falls back to Sdr.
                    switch (hdrType)
                    {
                        case AvocHDRTypee.Hdr10:
                        case AvocHDRTypee.Hdr10p:
                            PictureModeCommon.HdrType = ResourcePictureMode.HdrType.Hdr10P;
                            break;
                        case AvocHDRTypee.Hlg:
                            PictureModeCommon.HdrType = ResourcePictureMode.HdrType.Hlg;
                            break;
                        case AvocHDRTypee.DolbyVision:
                            PictureModeCommon.HdrType = ResourcePictureMode.HdrType.DolbyVision;
                            break;
                        case AvocHDRTypee.HdrAuto:
                            PictureModeCommon.HdrType = ResourcePictureMode.HdrType.Auto;
                            break;
                        default:
                            PictureModeCommon.HdrType = ResourcePictureMode.HdrType.Sdr;
                            break;
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                    PictureModeCommon.HdrType = ResourcePictureMode.HdrType.Sdr;
                }
            }
        }

        /// <summary>
        /// The Avoc call receives pictureModes by ref and its result is what gets cached; on
        /// success the cache is replaced by a new dictionary copied from it, so later edits to the
        /// caller's dictionary do not reach the cache.
        /// </summary>
        public static void UpdateCallibrate(Dictionary<int, int> pictureModes)
        {
            var ret = Avocd.AvocGetEzcalStatusByPmodeGroup(ref pictureModes);
            // On failure the cache is emptied, so FlagCallibrate reports every mode as not
            // calibrated until a later successful update.
            if (ret != AvocErrore.AvocExitOk)
            {
                FSLogger.DebugC("AvocGetEzcalStatusByPmode return false");
                lock (calliLock)
                {
                    callibrateDic.Clear();
                }
                return;
            }

            lock (calliLock)
            {
                callibrateDic.Clear();
                callibrateDic = null;
                callibrateDic = new Dictionary<int, int>(pictureModes);
            }
        }

        /// <summary>
        /// A mode missing from the cache or stored as Off reads as not calibrated; any other stored
        /// value counts as calibrated. Example: with the cache holding Movie mapped to Off,
        /// FlagCallibrate(PictureMode.Movie) returns false, and a mode never reported by the last
        /// update also returns false.
        /// </summary>
        public static bool FlagCallibrate(PictureMode mode)
        {
            lock(calliLock)
            {
                if(callibrateDic == null || !callibrateDic.ContainsKey((int)mode))
                {
                    return false;
                }

                FSLogger.DebugC("pictureMode: %s1, onOff : %s2", s1: FSLogger.GetEnumName(mode), s2: FSLogger.GetEnumName((AvocSettingOnOffe)callibrateDic[(int)mode]));
                if (callibrateDic[(int)mode] == (int)AvocSettingOnOffe.Off)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Reads the IsSupportHdr device config flag; UpdateHdrType checks it before making any
        /// Avoc call.
        /// </summary>
        private static bool HdrSupport()
        {
            bool hdrSupport;
            FSConfigAdapter.GetInstance().GetConfigBool(FSConfigAdapter.BoolKey.IsSupportHdr, out hdrSupport);
            FSLogger.DebugC("HdrSupport: %s1", s1: hdrSupport ? "T" : "F");
            return hdrSupport;
        }

        /// <summary>
        /// True only when the Avoc call succeeds and reports On; a failing call or an exception
        /// gives false, which UpdateHdrType treats as SDR.
        /// </summary>
        private static bool HdrStatus()
        {
            using (var deadlockCheck = new CheckDeadlock("HdrStatus", "HdrStatus"))
            {
                AvocSettingOnOffe status = 0;
                try
                {
                    if (Avocd.AvocGetHdrStatus(out status) != AvocErrore.AvocExitOk)
                    {
                        FSLogger.ErrorC("AvocGetHdrStatus failed");
                        return false;
                    }

                    FSLogger.DebugC("AvocGetHdrStatus: %s1", s1: FSLogger.GetEnumName(status));
                    return status == AvocSettingOnOffe.On;
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                    return false;
                }
            }
        }

        /// <summary>
        /// Looks the feature up once through system_info and caches it in isMirroringLuxo; if the
        /// lookup throws, false is returned and the cache stays null, so the next read tries again.
        /// </summary>
        public static bool FlagMirroringLuxo
        {
            get
            {
                try
                {
                    if (isMirroringLuxo == null)
                    {
                        isMirroringLuxo = system_info.GetCustomBoolean("com.quavilor/featureconf/mirroring.tv_to_luxo_support");
                        FSLogger.DebugC("MirroringLuxo? : %s1", s1: isMirroringLuxo.GetValueOrDefault() ? "T" : "F");
                    }
                    return isMirroringLuxo.Value;
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
                return false;
            }
        }
    }
}
