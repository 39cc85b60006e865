/*
 * Reports product and hardware features, mostly from system-info feature keys. Most checks read
 * their key once and keep it in a static pair of a checked flag and a value, so later calls repeat
 * the first answer for the life of the process. IsLite, IsTouchEnabled and CheckValsalinDTV read
 * fresh on every call. Both color-key checks derive from the cached sc_type value.
 * CheckValsalinDTV asks the TV service for the current broadcaster and disposes both service
 * objects it creates.
 */
using System.Runtime.CompilerServices;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.Types;
#pragma warning disable CA1416
using Tizen.TV.Broadcast.TVService.API.Interface;
#pragma warning restore CA1416

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    class TVProductCheck
    {
        /// <summary>
        /// Only the caller sets this; CheckValsalinDTV returns its result without storing it here.
        /// </summary>
        public static bool IsValsalinDTV
        {
            get; set;
        } = false;

        public static bool CheckValsalinDTV()
        {
#pragma warning disable CA1416
            // The using blocks dispose both service objects on every return path, including the
            // early false returns.
            using (IServiceOperatorSpecControl pSospecControl = TVServiceAPI.Instance().CreateServiceOperatorSpecControl())
#pragma warning restore CA1416
            {
                if (pSospecControl == null)
                {
                    CommLogger.Error("pSospecControl is NULL !!");
                    return false;
                }

#pragma warning disable CA1416
                using (IServiceNavigation pServiceNavigation = TVServiceAPI.Instance().CreateServiceNavigation(Profile.Domestic, 0))
#pragma warning restore CA1416
                {
                    // broadcaster starts as None and is passed by ref, so GetBroadcaster can
                    // overwrite it.
                    BroadCaster broadcaster = BroadCaster.None;

                    if (pServiceNavigation == null)
                    {
                        CommLogger.Error("pServiceNavigation is NULL !!");
                        return false;
                    }

                    TvMode tvMode = new TvMode();
#pragma warning disable CA1806
                    // GetTvMode fills the passed TvMode object. Its return code is ignored, so a
                    // failed fill still goes on to GetBroadcaster.
                    pServiceNavigation.GetTvMode(tvMode);
#pragma warning restore CA1806
                    CommLogger.Error(string.Format("{0}", tvMode));
                    int ret = pSospecControl.GetBroadcaster(tvMode, ref broadcaster);

                    CommLogger.Error(string.Format("ret is: {0}, {1}", ret, broadcaster));
                    // Only a positive return is taken as success; zero or negative counts as not
                    // Valsalin, even if broadcaster was set.
                    if (ret > 0)
                    {
                        if (broadcaster == BroadCaster.Valsalin)
                        {
                            CommLogger.Error("Valsalin TV!!!");
                            return true;
                        }
                    }
                }
            }
            CommLogger.Error("Not Valsalin TV!!!");
            return false;
        }

        /// <summary>
        /// -1 marks "not yet read". If the feature key itself yields -1, the key is read again on
        /// every call.
        /// </summary>
        static int scType = -1;

        public static int GetSCTypeValue()
        {
            if (scType == -1)
                scType = Tizen.TV.System.Config.system_info.GetCustomInt("com.quavilor/featureconf/sc_type");

            CommLogger.Debug(string.Format("sc_type: {0}", scType));
            return scType;
        }

        public static bool IsLite()
        {
            string value = Tizen.TV.System.Config.system_info.GetCustomString("com.quavilor/featureconf/uifw.theme_type");
            CommLogger.Info(value + " !");
            return value == "lite";
        }

        static bool isIrrcChecked = false;
        static bool isIrrc = false;
        public static bool IsIRController()
        {
            if (!isIrrcChecked)
            {
                // The checked flag is set before the read, so if the read throws, later calls
                // return the initial false without retrying.
                isIrrcChecked = true;
                isIrrc = Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/simple_ir_rc_supported");
            }
            CommLogger.Debug(string.Format("is_irrc : {0}", isIrrc));
            return isIrrc;
        }

        static bool isSmartMonitor = false;
        static bool isSmartMonitorChecked = false;
        public static bool IsSmartMonitor()
        {
            if (!isSmartMonitorChecked)
            {
                // The same read-once pattern applies: the flag is set first and the feature key is
                // read at most once.
                isSmartMonitorChecked = true;
                isSmartMonitor = Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/product.smart_monitor_feature_support");
            }
            CommLogger.Debug(string.Format("is_smartMonitor : {0}", isSmartMonitor));
            return isSmartMonitor;
        }

        static bool isFreestyle = false;
        static bool isFreestyleChecked = false;
        public static bool IsFreestyle()
        {
            if (!isFreestyleChecked)
            {
                // The value is cached after the first call, so a later change to the feature key
                // is not seen.
                isFreestyleChecked = true;

                isFreestyle = Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/luxo.lighthome_support");
            }

            CommLogger.Debug(string.Format("is_freestyle : {0}", isFreestyle));
            return isFreestyle;
        }

        static bool isAot = false;
        static bool isAotChecked = false;
        public static bool IsAOTModel()
        {
            if (!isAotChecked)
            {
                // The key is read once, and every later call returns the cached value.
                isAotChecked = true;
                isAot = Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/android_on_tizen.support");
            }
            CommLogger.Debug(string.Format("AOT Tv Model: {0}", isAot));

            return isAot;
        }

        static bool isPenSeeChecked = false;
        static bool isPenSee = false;
        public static bool IsPenSeeProduct()
        {
            if (!isPenSeeChecked)
            {
                // This flag comes from a standard system-info key rather than a custom feature
                // key, but it uses the same caching pattern.
                isPenSeeChecked = true;
                isPenSee = Tizen.TV.System.Config.system_info.GetBoolean(Tizen.TV.System.Config.SystemInfoKeye.AssistiveTech);
            }
            CommLogger.Debug(string.Format("is pensee status: {0}", isPenSee));
            return isPenSee;
        }

        static bool isB2bChecked = false;
        /// <summary>
        /// Starts true, but the first call replaces it with the feature key's result. If that read
        /// throws, later calls report true.
        /// </summary>
        static bool isB2B = true;
        public static bool IsB2BSupport()
        {
            if (!isB2bChecked)
            {
                isB2bChecked = true;
                isB2B = Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/ep.eden_for_b2btv.support");
            }
            CommLogger.Debug(string.Format("B2B support: {0}", isB2B));
            return isB2B;
        }

        static bool isHTVChecked = false;
        /// <summary>
        /// Like isB2B, starts true, and it stays true for later calls only if the first read
        /// throws.
        /// </summary>
        static bool isHTV = true;

        public static bool IsHTV()
        {
            if (!isHTVChecked)
            {
                isHTVChecked = true;
                isHTV = Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/hospitality_tv_supported");
            }
            CommLogger.Debug(string.Format("HTV support: {0}", isHTV));
            return isHTV;
        }

        static bool isLfdChecked = false;
        static bool isLFD = false;

        public static bool IsSupportLFDProduct()
        {
            if (!isLfdChecked)
            {
                isLfdChecked = true;
                // IsSupportMouse uses this cached value, among others, to refuse mouse support.
                isLFD = Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/function_osd.use_signage_ui_style");
            }
            CommLogger.Debug(string.Format("LFD product: {0}", isLFD));
            return isLFD;
        }

        static bool isIwbChecked = false;
        static bool isIwb = false;

        public static bool IsSupportIWB()
        {
            if (!isIwbChecked)
            {
                isIwbChecked = true;
                // The cached value also decides whether MbrCheck queries CEC at all.
                isIwb = Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/iwb_support");
            }
            CommLogger.Debug(string.Format("LFD product: {0}", isIwb));
            return isIwb;
        }

        public static bool IsTouchEnabled()
        {
            int ret;
            bool isValue;
            // Read fresh on every call; a failed read counts as touch disabled.
            ret = Tizen.TV.System.Vconf.GetBool("db/menu/system/touch_control/touch_enable", out isValue);
            if (ret == (int)Tizen.TV.System.TvVconfError.None && isValue)
            {
                CommLogger.Error("VCONF_TOUCH_ENABLED ");
                return true;
            }
            return false;
        }

        /// <summary>
        ///   check skey type
        /// </summary>
        public static bool HasSeparatedColorKey()
        {
            int sctype = GetSCTypeValue();
            // Only sc_type 8 or 11 gives true.
            if (sctype == 8 || sctype == 11)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        ///   check skey type
        /// </summary>
        public static bool HasCombinedColorKey()
        {
            int sctype = GetSCTypeValue();
            // Only 10, 13, 14 or 15 gives true. Any other value, including the -1 sentinel, is
            // neither separated nor combined.
            if (sctype == 10 || sctype == 13 || sctype == 14 || sctype == 15)
            {
                return true;
            }
            return false;
        }
    }
}
