/*
 * Answers questions about the device and its build through static properties. Each property reads
 * a platform source once and keeps the answer in a private static field for later calls. The
 * sources are FSConfigAdapter config keys, Vconf keys, system_info feature keys, and whether
 * marker files exist under /etc or under a shared resource path. Most getters catch failures from
 * their source, log them and return a fixed fallback. Whether that fallback is cached differs per
 * property, so some retry on the next call and others do not. A few properties build on others,
 * such as IsMLED on TheWallVersion and the debug and develop modes on IsSdkEmulator, so one call
 * can trigger several reads.
 */
using System;
using System.Globalization;
using System.IO;
using Tizen.TV.System.Config;

namespace Tizen.TV.Service.CoBA.Common
{
    /// <summary>
    /// A static holder with no instances. All state lives in static fields for the life of the
    /// process, and no shown member resets a cached field. A value that changes on the device is
    /// seen only after a restart, except the enforce-login setting that IsAccoutSignInMandatory
    /// reads on every call.
    /// </summary>
    public static class FSSystemProperty
    {
        /// <summary>
        /// A null nullable field means its source has not been read yet. The first successful read
        /// stores a value that every later call returns unchanged.
        /// </summary>
        private static bool? isTizenLite = null;
        private static bool? isAnimationSupport = null;
        private static bool? isPremiumAnimationSupport = null;
        private static bool? isSdkEmulator = null;
        /// <summary>
        /// Tri-state cache for IsDebugMode: -1 means not read yet, 0 means false and 1 means true.
        /// No other value is ever stored.
        /// </summary>
        private static int isDebugMode = -1;
        /// <summary>
        /// Same tri-state scheme as isDebugMode, used by IsDevelopMode.
        /// </summary>
        private static int isDevelopMode = -1;
        private static bool? isTheWall = null;
        private static ImageResolution? resolution = null;
        private static bool? isPerfMode = null;
        private static float? tizenVersion = null;
        /// <summary>
        /// Chipset and tizenYear treat both null and empty as not read. A config source that
        /// returns an empty chipset is therefore queried again on every call.
        /// </summary>
        private static string chipset = null;
        private static string tizenYear = null;
        private static int? numberOfTuner = null;
        private static bool? isProjector = null;
        private static bool? isPortland = null;
        private static bool? isSmartMonitor = null;
        private static bool? isMLED = null;
        /// <summary>
        /// Not read from any source. It starts false and changes only through the IsEdenProfile
        /// setter.
        /// </summary>
        private static bool edenMode = false;
        private static int? theWallVersion = null;
        private static bool? isLightHome = null;
        private static bool? isTVPLUSSupport = null;
        private static bool? isTVtoLuxo = null;
        private static bool? isContextAwareSupport = null;
        private static bool? isAndroid = null;
        private static bool? isAutoDetectionOOBESupport = null;
        private static bool? isUnpluggedSourceDisplayed = null;
        private static bool? isSignage = null;
        private static bool? isEdenForB2BTV = null;
        private static bool? isB2BSupport = null;
        private static bool? isAppDownloadable = null;
        private static bool? isVisualControllerSupport = null;
        private static bool? isBizTV = null;
        private static bool? isAccoutSignInMandatory = null;
        /// <summary>
        /// Null until IsSidebarMode first checks for its marker file.
        /// </summary>
        private static bool?    sidebarMode = null;


        /// <summary>
        /// Reads the PlatformSmartType integer, casts it to SystemInfoPlatformTypeE and reports
        /// true only for Lite. There is no try/catch here, so an exception from the adapter reaches
        /// the caller and nothing is cached.
        /// </summary>
        public static bool IsTizenLite
        {
            get
            {
                if (!isTizenLite.HasValue)
                {
                    int tmpInt;
                    FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.PlatformSmartType, out tmpInt);
                    // The cast accepts any integer. An unknown value simply fails the equality
                    // test below and yields false.
                    SystemInfoPlatformTypeE tmpType = (SystemInfoPlatformTypeE) tmpInt;
                    FSLogger.DebugC("PlatformSmartType: (%d1) %s1", tmpInt, s1: FSLogger.GetEnumName(tmpType));
                    isTizenLite = (tmpType == SystemInfoPlatformTypeE.Lite);
                }
                return isTizenLite.Value;
            }
        }

        /// <summary>
        /// Caches the AnimationSupport config flag. There is no exception handling, so a failing
        /// adapter call propagates to the caller.
        /// </summary>
        public static bool IsAnimationSupport
        {
            get
            {
                if (!isAnimationSupport.HasValue)
                {
                    bool bRet;
                    FSConfigAdapter.GetInstance().GetConfigBool(FSConfigAdapter.BoolKey.AnimationSupport, out bRet);
                    FSLogger.DebugC("AnimationSupport?: %s1", s1: bRet ? "T" : "F");
                    isAnimationSupport = bRet;
                }
                return isAnimationSupport.Value;
            }
        }

        /// <summary>
        /// True only when the ThemeType config string is exactly "premium". Equals is ordinal and
        /// case-sensitive, so "Premium", null or an empty string all give false. Either result is
        /// cached.
        /// </summary>
        public static bool IsPremiumAnimationSupport
        {
            get
            {
                if (!isPremiumAnimationSupport.HasValue)
                {
                    string tmpStr;
                    FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.ThemeType, out tmpStr);

                    FSLogger.DebugC("themetype?: %s1", s1: tmpStr);

                    // The IsNullOrEmpty test runs first so that a null string from the config
                    // never reaches the Equals call.
                    if (!string.IsNullOrEmpty(tmpStr) && tmpStr.Equals("premium"))
                    {
                        isPremiumAnimationSupport = true;
                    }
                    else
                    {
                        isPremiumAnimationSupport = false;
                    }
                }
                return isPremiumAnimationSupport.Value;
            }
        }

        /// <summary>
        /// Reads the Vconf integer db/sdk/emulator. Only the value 1 counts as an emulator; 0 or
        /// any other value gives false. The result is cached.
        /// </summary>
        public static bool IsSdkEmulator
        {
            get
            {
                if (!isSdkEmulator.HasValue)
                {
                    int tmpInt;
                    Tizen.TV.System.Vconf.GetInt("db/sdk/emulator", out tmpInt);
                    FSLogger.DebugC("sdkEmulator: %d1", tmpInt);
                    isSdkEmulator = (tmpInt == 1);
                }
                return isSdkEmulator.Value;
            }
        }

        /// <summary>
        /// Returns the cached tri-state answer if there is one. Otherwise an emulator is always
        /// reported as non-debug, and on a device the answer depends on whether /etc/debug exists.
        /// </summary>
        public static bool IsDebugMode
        {
            get
            {
                if (isDebugMode != -1)
                {
                    return isDebugMode == 1 ? true : false;
                }
                // The emulator check runs before the file check, so an emulator reports false even
                // when /etc/debug is present.
                if (IsSdkEmulator)
                {
                    isDebugMode = 0;
                    return false;
                }
                // FileInfo.Exists does not throw for a missing file, so the catch handles only
                // failures while constructing or querying the FileInfo.
                try
                {
                    FileInfo finfo = new FileInfo("/etc/debug");
                    isDebugMode = finfo.Exists ? 1 : 0;
                    return isDebugMode == 1 ? true : false;
                }
                catch (Exception ex)
                {
                    FSLogger.InfoC("Exception: %s1", s1: ex.Message);
                }
                // Reached only after an exception. Debug mode is cached as 1, so later calls
                // return true without looking at the file again.
                isDebugMode = 1;
                return true;
            }
        }

        /// <summary>
        /// A device is in develop mode when neither /etc/release nor /etc/demo exists. For example,
        /// if only /etc/demo is present, isDevelopMode becomes 0 and the property returns false. As
        /// with IsDebugMode, an emulator is always false.
        /// </summary>
        public static bool IsDevelopMode
        {
            get
            {
                if (isDevelopMode != -1)
                {
                    return isDevelopMode == 1 ? true : false;
                }
                if (IsSdkEmulator)
                {
                    isDevelopMode = 0;
                    return false;
                }
                try
                {
                    FileInfo releaseFileInfo = new FileInfo("/etc/release");
                    FileInfo demoFileInfo = new FileInfo("/etc/demo");
                    // Both marker files are checked on every first read. Either one alone is
                    // enough to leave develop mode.
                    isDevelopMode = (releaseFileInfo.Exists || demoFileInfo.Exists) ? 0 : 1;
                    FSLogger.DebugC("isDevelopMode = %d1", isDevelopMode);
                    return isDevelopMode == 1 ? true : false;
                }
                catch (Exception ex)
                {
                    FSLogger.InfoC("Exception: %s1", s1: ex.Message);
                }
                // The exception path caches develop mode as 1, so later calls return true without
                // retrying the file checks.
                isDevelopMode = 1;
                return true;
            }
        }

        /// <summary>
        /// Caches the TheWallSupport config flag. An exception thrown before the value is stored
        /// returns false without caching it, so the next call reads the config again.
        /// </summary>
        public static bool IsTheWall
        {
            get
            {
                try
                {
                    if (!isTheWall.HasValue) {
                        bool tmpTheWall;
                        FSConfigAdapter.GetInstance().GetConfigBool(FSConfigAdapter.BoolKey.TheWallSupport, out tmpTheWall);
                        FSLogger.DebugC("TheWall?: %s1", s1: tmpTheWall ? "T" : "F");
                        isTheWall = tmpTheWall;
                    }
                    return isTheWall.Value;
                }
                catch (Exception ex)
                {
                    FSLogger.InfoC("Exception: %s1", s1: ex.Message);
                }
                return false;
            }
        }

        /// <summary>
        /// Image2K (0) and Image4K (1) are the only values that Resolution returns. K4 and High
        /// share the value 1 and Normal shares 0, so these aliases compare equal to the main names.
        /// Enum.ToString on a shared value can print any of its names.
        /// </summary>
        public enum ImageResolution
        {
            Image2K = 0,
            Image4K = 1,
            // The name the Live TV resources (085) use.
            K4 = Image4K,
            // The names the Live TV component (008) uses; no resolution of the model's is Low.
            High = Image4K,
            Normal = Image2K,
            Low = 2,
        }
        /// <summary>
        /// Classifies the panel from the graphics.max_resolution_width and
        /// graphics.max_resolution_height feature integers. The result is cached once both reads
        /// succeed. If either read throws, the property returns Image2K without caching it.
        /// </summary>
        public static ImageResolution Resolution
        {
            get
            {
                try
                {
                    if (!resolution.HasValue)
                    {
                        int width = system_info.GetCustomInt("com.quavilor/featureconf/graphics.max_resolution_width");
                        int height = system_info.GetCustomInt("com.quavilor/featureconf/graphics.max_resolution_height");
                        FSLogger.DebugC("width:%d1, height:%d2", width, height);

                        // Only an exact 3840x2160 match, in either orientation, counts as 4K. For
                        // example, 2160x3840 on a rotated panel gives Image4K, while 1920x1080 and
                        // also 7680x4320 fall to Image2K.
                        if ((width == 3840 && height == 2160) || (width == 2160 && height == 3840))
                        {
                            resolution = ImageResolution.Image4K;
                        }
                        else
                        {
                            resolution = ImageResolution.Image2K;
                        }
                    }
                    return resolution.Value;
                }
                catch (Exception ex)
                {
                    FSLogger.InfoC("Exception: %s1", s1: ex.Message);
                }
                return ImageResolution.Image2K;
            }
        }

        /// <summary>
        /// Caches whether /etc/perf exists. The file is checked once per process.
        /// </summary>
        public static bool IsPerfMode
        {
            get
            {
                try
                {
                    if (!isPerfMode.HasValue)
                    {
                        isPerfMode = File.Exists("/etc/perf");
                    }
                    return isPerfMode.Value;
                }
                catch (Exception ex)
                {
                    FSLogger.DebugC("MESSAGE : %s1", s1: ex.Message);
                }
                return false;
            }
        }

        /// <summary>
        /// Parses the TizenVersion config string as a float and caches it, so "6.5" becomes 6.5f.
        /// Any failure, including a null or unparsable string, logs the exception and returns 4.0f
        /// without caching it, so the next call tries the parse again.
        /// </summary>
        public static float TizenVersion
        {
            get
            {
                try
                {
                    if (!tizenVersion.HasValue)
                    {
                        string versionString;
                        FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.TizenVersion, out versionString);
                        FSLogger.DebugC("versionString: %s1", s1: versionString);
                        // A writable copy of the current culture is made because CurrentCulture
                        // can be read-only, and changing it in place would affect every parse on
                        // the thread.
                        CultureInfo ci = (CultureInfo)CultureInfo.CurrentCulture.Clone();
                        ci.NumberFormat.CurrencyDecimalSeparator = ".";
                        tizenVersion = float.Parse(versionString, NumberStyles.Any, ci);
                        FSLogger.DebugC("tizenVersion: %f1", f1: tizenVersion.Value);
                    }
                    return tizenVersion.Value;
                }
                catch (Exception ex)
                {
                    FSLogger.Exception(ex);
                    return 4.0f;
                }
            }
        }

        /// <summary>
        /// GetConfigStr writes straight into the cache field. A null or empty result is returned as
        /// it is and read again on the next call. If an exception occurs, the property returns an
        /// empty string.
        /// </summary>
        public static string Chipset
        {
            get
            {
                try
                {
                    if (String.IsNullOrEmpty(chipset))
                    {
                        FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.ChipSet, out chipset);
                        FSLogger.DebugC("Chipset:%s1", s1: chipset);
                    }
                    return chipset;
                }
                catch (Exception ex)
                {
                    FSLogger.Error(ex);
                    return "";
                }
            }
        }

        /// <summary>
        /// Reads the TizenYear config integer and caches its decimal text, so 23 becomes "23".
        /// Int32.ToString never yields an empty string, so one successful read is enough. If an
        /// exception occurs, the property returns "18" without caching it.
        /// </summary>
        public static string TizenYear
        {
            get
            {
                try
                {
                    if (String.IsNullOrEmpty(tizenYear))
                    {
                        int year;
                        FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.TizenYear, out year);
                        FSLogger.DebugC("TvYear:%d1", year);
                        tizenYear = year.ToString();
                    }
                    return tizenYear;
                }
                catch (Exception ex)
                {
                    FSLogger.Error(ex);
                    return "18";
                }
            }
        }

        /// <summary>
        /// Caches the NumberOfTuner config integer. An exception returns 0 without caching it, so
        /// the next call reads the config again.
        /// </summary>
        public static int NumberOfTuner
        {
            get
            {
                try
                {
                    if (!numberOfTuner.HasValue)
                    {
                        int tuner_number;
                        FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.NumberOfTuner, out tuner_number);
                        numberOfTuner = tuner_number;
                        FSLogger.DebugC("numberOfTuner: %d1", tuner_number);
                    }
                    return numberOfTuner.Value;
                }
                catch (Exception ex)
                {
                    FSLogger.Exception(ex);
                    return 0;
                }
            }
        }

        /// <summary>
        /// Caches the projector_feature_support feature flag. A failing read returns false and is
        /// retried on the next call.
        /// </summary>
        public static bool IsProjector
        {
            get
            {
                try
                {
                    if (!isProjector.HasValue)
                    {
                        isProjector = system_info.GetCustomBoolean("com.quavilor/featureconf/projector_feature_support");
                        FSLogger.DebugC("Projector?: %s1", s1: isProjector.Value ? "T" : "F");
                    }
                    return isProjector.Value;
                }
                catch (Exception ex)
                {
                    FSLogger.InfoC("Exception: %s1", s1: ex.Message);
                }
                return false;
            }
        }

        /// <summary>
        /// True when display rotation is supported but the rotation accessory is not. The
        /// &amp;&amp; operator short-circuits, so the accessory key is read only when the rotator
        /// key is true. For example, rotator true with accessory true gives false, and rotator true
        /// with accessory false gives true.
        /// </summary>
        public static bool IsPortland
        {
            get
            {
                try
                {
                    if (!isPortland.HasValue)
                    {
                        isPortland = system_info.GetCustomBoolean("com.quavilor/featureconf/display_rotator_supported") && !system_info.GetCustomBoolean("com.quavilor/featureconf/product.rotation_accessory_support");
                        FSLogger.DebugC("Portland?: %s1", s1: isPortland.Value ? "T" : "F");
                    }
                    return isPortland.Value;
                }
                catch (Exception ex)
                {
                    FSLogger.InfoC("Exception: %s1", s1: ex.Message);
                }
                return false;
            }
        }

        /// <summary>
        /// Caches the smart_monitor_feature_support feature flag. A failure returns false and
        /// leaves the cache unset.
        /// </summary>
        public static bool IsSmartMonitor
        {
            get
            {
                try
                {
                    if (!isSmartMonitor.HasValue)
                    {
                        isSmartMonitor = system_info.GetCustomBoolean("com.quavilor/featureconf/product.smart_monitor_feature_support");
                        FSLogger.DebugC("SmartMonitor?: %s1", s1: isSmartMonitor.Value ? "T" : "F");
                    }
                    return isSmartMonitor.Value;
                }
                catch (Exception ex)
                {
                    FSLogger.InfoC("Exception: %s1", s1: ex.Message);
                }
                return false;
            }
        }

        /// <summary>
        /// Derived from TheWallVersion and true only when it equals 2. TheWallVersion catches its
        /// own exceptions and returns 0, so a failed version read makes this property cache false
        /// for the rest of the process.
        /// </summary>
        public static bool IsMLED
        {
            get
            {
                try
                {
                    if (!isMLED.HasValue)
                    {
                        isMLED = (TheWallVersion == 2) ? true : false;
                        FSLogger.DebugC("Micro MLED?: %s1", s1: isMLED.Value ? "T" : "F");
                    }
                    return isMLED.Value;
                }
                catch (Exception ex)
                {
                    FSLogger.InfoC("Exception: %s1", s1: ex.Message);
                }
                return false;
            }
        }

        /// <summary>
        /// A plain flag set by callers rather than read from the device. It defaults to false, and
        /// the getter logs its value on every read.
        /// </summary>
        public static bool IsEdenProfile
        {
            get
            {
                FSLogger.DebugC("IsEdenProfile : %s1", s1: edenMode ? "T" : "F");
                return edenMode;
            }
            set
            {
                edenMode = value;
            }
        }

        /// <summary>
        /// Caches the TheWallVersion config integer. An exception returns 0 without caching it, so
        /// callers that do not cache, unlike IsMLED, see the read retried.
        /// </summary>
        public static int TheWallVersion
        {
            get
            {
                try
                {
                    if (!theWallVersion.HasValue)
                    {
                        int ver;
                        FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.TheWallVersion, out ver);
                        theWallVersion = ver;
                        FSLogger.DebugC("theWallVersion: %d1", theWallVersion.Value);
                    }
                    return theWallVersion.Value;
                }
                catch (Exception ex)
                {
                    FSLogger.InfoC("Exception: %s1", s1: ex.Message);
                }
                return 0;
            }
        }

        /// <summary>
        /// Caches the lighthome_support feature flag. A failing read returns false and is retried
        /// on the next call.
        /// </summary>
        public static bool IsLightHome
        {
            get
            {
                try
                {
                    if (!isLightHome.HasValue)
                    {
                        isLightHome = system_info.GetCustomBoolean("com.quavilor/featureconf/luxo.lighthome_support");
                        FSLogger.ErrorC("IsLightHome?: %s1", s1: isLightHome.Value ? "T" : "F");
                    }
                    return isLightHome.Value;
                }
                catch (Exception ex)
                {
                    FSLogger.InfoC("Exception: %s1", s1: ex.Message);
                }
                return false;
            }
        }

        /// <summary>
        /// Caches the tvplus_support feature flag. A failure returns false and is retried on the
        /// next call.
        /// </summary>
        public static bool IsTVPLUSSupport
        {
            get
            {
                try
                {
                    if (!isTVPLUSSupport.HasValue)
                    {
                        isTVPLUSSupport = system_info.GetCustomBoolean("com.quavilor/featureconf/product.tvplus_support"); ;
                        FSLogger.InfoC("IsTVPLUSSupport?: %s1", s1: isTVPLUSSupport.Value ? "T" : "F");
                    }
                    return isTVPLUSSupport.Value;
                }
                catch (Exception ex)
                {
                    FSLogger.ErrorC("Exception: %s1", s1: ex.Message);
                }
                return false;
            }
        }

        /// <summary>
        /// Caches the tv_to_luxo_support mirroring flag. A failure returns false and leaves the
        /// cache unset.
        /// </summary>
        public static bool IsTVtoLuxo
        {
            get
            {
                try
                {
                    if (!isTVtoLuxo.HasValue)
                    {
                        isTVtoLuxo = system_info.GetCustomBoolean("com.quavilor/featureconf/mirroring.tv_to_luxo_support"); ;
                        FSLogger.ErrorC("IsTVtoLuxo?: %s1", s1: isTVtoLuxo.Value ? "T" : "F");
                    }
                    return isTVtoLuxo.Value;
                }
                catch (Exception ex)
                {
                    FSLogger.InfoC("Exception: %s1", s1: ex.Message);
                }
                return false;
            }
        }

        /// <summary>
        /// Caches the contextaware.service_enable feature flag. A failure returns false and is
        /// retried on the next call.
        /// </summary>
        public static bool IsContextAwareSupport
        {
            get
            {
                try
                {
                    if (!isContextAwareSupport.HasValue)
                    {
                        isContextAwareSupport = system_info.GetCustomBoolean("com.quavilor/featureconf/contextaware.service_enable");
                        FSLogger.InfoC("IsContextAwareSupport?: %s1", s1: isContextAwareSupport.Value ? "T" : "F");
                    }
                    return isContextAwareSupport.Value;
                }
                catch (Exception ex)
                {
                    FSLogger.ErrorC("Exception: %s1", s1: ex.Message);
                }
                return false;
            }
        }

        /// <summary>
        /// Caches the android_on_tizen.support feature flag. A failed read returns false without
        /// caching it.
        /// </summary>
        public static bool IsAndroidTV
        {
            get
            {
                try
                {
                    if (!isAndroid.HasValue)
                    {
                        isAndroid = system_info.GetCustomBoolean("com.quavilor/featureconf/android_on_tizen.support");
                        FSLogger.ErrorC("isAndroid?: %s1", s1: isAndroid.Value ? "T" : "F");
                    }
                    return isAndroid.Value;
                }
                catch (Exception ex)
                {
                    FSLogger.InfoC("Exception: %s1", s1: ex.Message);
                }
                return false;
            }
        }

        /// <summary>
        /// Caches the autodetection.mvpd_support flag. If the read throws, the property returns
        /// true without storing it, so each failing call retries and reports support.
        /// </summary>
        public static bool IsAutoDetectionOOBESupport
        {
            get
            {
                if (!isAutoDetectionOOBESupport.HasValue)
                {
                    try
                    {
                        bool bRet = system_info.GetCustomBoolean("com.quavilor/featureconf/autodetection.mvpd_support");
                        FSLogger.DebugC("[autodetection.mvpd_support|%s1]", s1: bRet ? "T":"F");
                        isAutoDetectionOOBESupport = bRet;
                    }
                    catch (Exception ex)
                    {
                        FSLogger.ErrorC("Exception:[IsAutoDetectionOOBESupport] - %s1", s1: ex.Message);
                        return true;
                    }
                }
                return isAutoDetectionOOBESupport.Value;
            }
        }

        /// <summary>
        /// Caches the display_unplugged_source flag. As with IsAutoDetectionOOBESupport, a failed
        /// read returns true uncached.
        /// </summary>
        public static bool IsUnpluggedSourceDisplayed
        {
            get
            {
                if (!isUnpluggedSourceDisplayed.HasValue)
                {
                    try
                    {
                        bool bRet = system_info.GetCustomBoolean("com.quavilor/featureconf/sourceservice.display_unplugged_source");
                        FSLogger.DebugC("[sourceservice.display_unplugged_source|%s1]", s1: bRet ? "T" : "F");
                        isUnpluggedSourceDisplayed = bRet;
                    }
                    catch (Exception ex)
                    {
                        FSLogger.ErrorC("Exception:[IsUnpluggedSourceDisplayed] - %s1", s1: ex.Message);
                        return true;
                    }
                }
                return isUnpluggedSourceDisplayed.Value;
            }
        }

        /// <summary>
        /// Signage means the product_type integer is 4 and iwb_support is false. For example, type
        /// 4 with iwb_support true gives false. Both keys are read before either is tested, so a
        /// failure in either one returns true without caching.
        /// </summary>
        public static bool IsSignage {
            get {
                if (!isSignage.HasValue) {
                    try {
                        int productType = system_info.GetCustomInt("com.quavilor/featureconf/product.product_type");
                        bool bRet = system_info.GetCustomBoolean("com.quavilor/featureconf/iwb_support");
                        FSLogger.DebugC("[product.product_type|%d1][iwb_support|%s1]", productType, s1: bRet ? "T" : "F");
                        isSignage = ((productType == 4) && !bRet);
                    }
                    catch (Exception ex) {
                        FSLogger.ErrorC("Exception:[IsSignage] - %s1", s1: ex.Message);
                        return true;
                    }
                }
                return isSignage.Value;
            }
        }

        /// <summary>
        /// Caches the eden_for_b2btv.support flag. A failure returns false and leaves the cache
        /// unset.
        /// </summary>
        public static bool IsEdenForB2BTV
        {
            get
            {
                try
                {
                    if (!isEdenForB2BTV.HasValue)
                    {
                        isEdenForB2BTV = system_info.GetCustomBoolean("com.quavilor/featureconf/ep.eden_for_b2btv.support");
                        FSLogger.ErrorC("isEdenForB2BTV?: %s1", s1: isEdenForB2BTV.Value ? "T" : "F");
                    }
                    return isEdenForB2BTV.Value;
                }
                catch (Exception ex)
                {
                    FSLogger.ErrorC("Exception:[isEdenForB2BTV] - %s1", s1: ex.Message);
                }
                return false;
            }
        }

        /// <summary>
        /// Caches the b2b_option_support flag. A failure returns false and is retried on the next
        /// call.
        /// </summary>
        public static bool IsB2BSupport
        {
            get
            {
                try
                {
                    if (!isB2BSupport.HasValue)
                    {
                        isB2BSupport = system_info.GetCustomBoolean("com.quavilor/featureconf/product.b2b_option_support");
                        FSLogger.ErrorC("isB2bSupport: %s1", s1: isB2BSupport.Value ? "T" : "F");
                    }
                    return isB2BSupport.Value;
                }
                catch (Exception ex)
                {
                    FSLogger.ErrorC("Exception:[isB2bSupport] - %s1", s1: ex.Message);
                }
                return false;
            }
        }

        /// <summary>
        /// Reads the standard TvAppDownloadable system_info key through SystemInfoKeye rather than
        /// a custom feature string. The result is cached, and a failure returns false uncached.
        /// </summary>
        public static bool IsAppDownloadable {
            get {
                try {
                    if (!isAppDownloadable.HasValue) {
                        isAppDownloadable = system_info.GetBoolean(SystemInfoKeye.TvAppDownloadable);
                        FSLogger.ErrorC("isAppDownloadable: %s1", s1: isAppDownloadable.Value ? "T" : "F");
                    }
                    return isAppDownloadable.Value;
                }
                catch (Exception ex) {
                    FSLogger.ErrorC("Exception:[isAppDownloadable] - %s1", s1: ex.Message);
                }
                return false;
            }
        }

        /// <summary>
        /// Caches the multiview.visual_controller_support flag. A failed read returns true without
        /// storing it.
        /// </summary>
        public static bool IsVisualControllerSupport {
            get {
                if (!isVisualControllerSupport.HasValue) {
                    try {
                        bool bRet = system_info.GetCustomBoolean("com.quavilor/featureconf/multiview.visual_controller_support");
                        FSLogger.DebugC("[multiview.visual_controller_support|%s1]", s1: bRet ? "T" : "F");
                        isVisualControllerSupport = bRet;
                    } catch (Exception ex) {
                        FSLogger.ErrorC("Exception:[IsVisualControllerSupport] - %s1", s1: ex.Message);
                        return true;
                    }
                }
                return isVisualControllerSupport.Value;
            }
        }

        /// <summary>
        /// The value is stored inside the try block and returned after it. An exception returns
        /// false before the cache is set, so the next call tries the read again.
        /// </summary>
        public static bool IsBizTV
        {
            get
            {
                try
                {
                    if(!isBizTV.HasValue)
                    {
                        bool bRet = system_info.GetCustomBoolean("com.quavilor/featureconf/biz_tv");
                        FSLogger.ErrorC("isBizTV ?: %s1", s1: bRet ? "T" : "F");
                        isBizTV = bRet;
                    }
                }
                catch (Exception ex)
                {
                    FSLogger.ErrorC("Exception:[IsBizTV] - %s1", s1: ex.Message);
                    return false;
                }
                return isBizTV.Value;
            }
        }

        /// <summary>
        /// The signin_mandatory feature flag is cached, but the enforce-login Vconf value is read
        /// on every call. Both must hold for a true result: the feature true with enforcelogin 0
        /// gives false, and true with 1 gives true. Any exception gives false.
        /// </summary>
        public static bool IsAccoutSignInMandatory
        {
            get
            {
                int enforceLogin;

                try
                {
                    if(!isAccoutSignInMandatory.HasValue)
                    {
                        isAccoutSignInMandatory = system_info.GetCustomBoolean("com.quavilor/featureconf/account.signin_mandatory");
                        FSLogger.DebugC("isAccoutSignInMandatory?: %s1", s1: isAccoutSignInMandatory.Value ? "T" : "F");
                    }
                    // This read is deliberately outside the cache check, so a change to the Vconf
                    // setting takes effect on the next call.
                    Tizen.TV.System.Vconf.GetInt("db/comss/enforcelogin", out enforceLogin);
                    return (isAccoutSignInMandatory.Value && (enforceLogin == 1)) ? true : false;
                }
                catch (Exception ex)
                {
                    FSLogger.InfoC("Exception: %s1", s1: ex.Message);
                }
                return false;
            }
        }

        /// <summary>
        /// Caches whether a SidebarMode marker file exists under the path built from DB.PATH_ROOT.
        /// It is visible only inside this assembly, and there is no exception handling.
        /// </summary>
        internal static bool IsSidebarMode
        {
            get
            {
                if(!sidebarMode.HasValue)
                {
                    string sidebarModeFile = DB.PATH_ROOT + "shared/res/SidebarMode";
                    sidebarMode = File.Exists(sidebarModeFile);
                    FSLogger.ErrorC("SidebarMode : %s1", s1: sidebarMode.Value ? "T" : "F");
                }
                return sidebarMode.Value;
            }
        }

    }
}
