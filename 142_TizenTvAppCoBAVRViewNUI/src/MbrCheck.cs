/*
 * Keeps MBR and CEC state in static fields, which the query methods later read without touching
 * the system again. CheckMbrMode must run to fill isMBRMode, nActiveMode and activityInfo, and
 * CheckCecHasActiveSource must run to fill the CEC flag. Until then the getters return the initial
 * values false, ACTIVITY_MODE_MAX and null. IsMbrOttDevice, IsMbrBDHts and CheckMBRKeySupport
 * combine these cached values. ResourceDef.TestMbr forces MBR mode on without any real detection.
 */
using System;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Text;
using Tizen.TV.NUI.Component;
using Tizen.TV.System.Mbr;
using Tizen.TV.System.Hdmicec;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    class MbrCheck
    {
        /// <summary>
        /// Filled only by CheckMbrMode, and only when the activity index is valid.
        /// CheckMBRKeySupport treats null as no key support.
        /// </summary>
        static ActivityInfoUnit activityInfo = null;
        static bool isMBRMode = false;
        /// <summary>
        /// ACTIVITY_MODE_MAX marks that no activity mode has been read. Each real CheckMbrMode run
        /// resets it to this value first.
        /// </summary>
        static MbrActivityMode nActiveMode = MbrActivityMode.ACTIVITY_MODE_MAX;
        static bool isCecHasActiveSource = false;

        public static bool IsMbrOttDevice()
        {
            // Only ATV and DTV activity modes count, and only in MBR mode. The IP and RVU paths of
            // CheckMbrMode leave nActiveMode at ACTIVITY_MODE_MAX, so MBR mode found that way
            // gives false here.
            if (IsMbrMode())
            {
                MbrActivityMode mode = GetMbrActiveMode();
                CommLogger.Debug(string.Format(" MBR check : {0}", mode));
                if (MbrActivityMode.ACTIVITY_MODE_ATV == mode || MbrActivityMode.ACTIVITY_MODE_DTV == mode)
                {
                    CommLogger.Debug("OTT device connected !!");
                    return true;
                }
            }
            return false;
        }

        public static void ResetCecFlags()
        {
            // Clears the cached CEC result, so outside MBR mode IsMbrBDHts gives false until
            // CheckCecHasActiveSource runs again.
            isCecHasActiveSource = false;
        }

        public static void CheckCecHasActiveSource()
        {
            // On IWB products CEC is not queried and the flag is forced to false.
            if (!TVProductCheck.IsSupportIWB())
            {
                var ret = HdmiCec.CecHasActiveSource();
                CommLogger.Info(string.Format("CEC ActiveSource: {0}", ret));
                // Only a return value of exactly 1 counts as an active source.
                isCecHasActiveSource = (ret == 1);
            }
            else
            {
                CommLogger.Error("PENSEE product remove cec support!");
                isCecHasActiveSource = false;
            }
        }

        public static bool IsCecHasActiveSource()
        {
            CommLogger.Error(string.Format("CEC has activesource: {0}", isCecHasActiveSource));
            return isCecHasActiveSource;
        }

        /// <summary>
        /// HTS is activated, while watching input source (HDMI, Component, Scart,..) contents.
        ///
        /// </summary>
        public static bool IsMbrBDHts()
        {
            if (IsMbrMode())
            {
                MbrActivityMode mode = GetMbrActiveMode();
                CommLogger.Debug(string.Format(" MBR check : {0}", mode));
                // In MBR mode, five activity modes count. Outside MBR mode the cached CEC flag
                // decides, so a flag set by an earlier CheckCecHasActiveSource call still applies.
                if (MbrActivityMode.ACTIVITY_MODE_ATV == mode ||
                    MbrActivityMode.ACTIVITY_MODE_DTV == mode ||
                    MbrActivityMode.ACTIVITY_MODE_HOME == mode ||
                    MbrActivityMode.ACTIVITY_MODE_IDLE == mode ||
                    MbrActivityMode.ACTIVITY_MODE_SERVICE == mode)
                {
                    CommLogger.Debug("OTT device connected !!");
                    return true;
                }
            }
            else
            {
                if (IsCecHasActiveSource())
                {
                     return true;
                }
            }
            return false;
        }

        public static bool CheckMBRKeySupport(int keycode)
        {
            try
            {
                // keycode is used directly as an index into both key maps. A negative code is
                // rejected here, and an out-of-range index ends in the catch block, giving false.
                if (Tizen.TV.System.Mbr.Mbr.IsSupported() && activityInfo != null && keycode >= 0)
                {
                    if (activityInfo.supportedKeyMapForFirst[keycode] || activityInfo.supportedKeyMapForSecond[keycode])
                    {
                        CommLogger.Error(string.Format("KeyCode : {0} supported!!", keycode));
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                CommLogger.Error(e.Message ?? "");
            }
            CommLogger.Error(string.Format("KeyCode: {0} Not support!!", keycode));
            return false;
        }

        public static bool IsMbrMode()
        {
            // The test flag wins even before CheckMbrMode has run.
            if (ResourceDef.TestMbr)
            {
                return true;
            }
            return isMBRMode;
        }

        public static MbrActivityMode GetMbrActiveMode()
        {
            return nActiveMode;
        }

        public static ActivityInfoUnit GetMbrActiveInfo()
        {
            return activityInfo;
        }

        public static void CheckMbrMode()
        {
            // test code
            if (ResourceDef.TestMbr)
            {
                // The test path takes the active mode from ResourceDef and leaves activityInfo as
                // it was.
                isMBRMode = true;
                nActiveMode = ResourceDef.TestMbrActive;
                CommLogger.Error(string.Format("=====>>> {0}, {1}", isMBRMode, nActiveMode));
                return;
            }

            // All three fields are reset before detection, so a result from a previous run cannot
            // carry over into this one.
            isMBRMode = false;
            nActiveMode = MbrActivityMode.ACTIVITY_MODE_MAX;
            activityInfo = null;

            // IP
            String isIpValue = Tizen.TV.System.Vconf.GetString("db/mvpd_list/is_ipcontrol");
            CommLogger.Error("isIpValue : " + isIpValue);
            // IP control is checked first. A match turns MBR mode on without any activity mode or
            // info.
            if (isIpValue != null && isIpValue == "IP")
            {
                isMBRMode = true;
                CommLogger.Error(string.Format("=====>>> {0}, {1}", isMBRMode, nActiveMode));
                return;
            }

            // RVU
            String isRvuValue = Tizen.TV.System.Vconf.GetString("memory/eden/source/current_source");
            CommLogger.Error("isRvuValue : " + isRvuValue);
            // RVU is detected by a substring match on the current-source JSON text.
            if (isRvuValue != null && isRvuValue.Contains("\"source_type\":\"rvu\""))
            {
                isMBRMode = true;
                CommLogger.Error(string.Format("=====>>> {0}, {1}", isMBRMode, nActiveMode));
                return;
            }

            MbrActivityIndex mbrIndex = Tizen.TV.System.Mbr.Mbr.GetActivityIndex();
            CommLogger.Error(string.Format("Current Activity Index: {0}", mbrIndex));
            if (mbrIndex == MbrActivityIndex.ACTIVITY_INVALID_INDEX)
            {
                CommLogger.Error("Mbr Get Invalid Activity Index!!");
            }

            if (mbrIndex != MbrActivityIndex.ACTIVITY_INVALID_INDEX)
            {
                try
                {
                    // activityInfo is cleared before the out call, so an exception leaves the
                    // cached info empty.
                    activityInfo = null;
                    Tizen.TV.System.Mbr.Mbr.GetCurrentActivityInfo(out activityInfo);
                    if (activityInfo != null)
                    {
                        CommLogger.Error(string.Format("ACTIVITY_MODE_HTS_OUT : {0} , MBR check : {1}", MbrActivityMode.ACTIVITY_MODE_HTS_OUT, activityInfo.activityMode));
                        nActiveMode = activityInfo.activityMode;
                        // HTS_OUT is the one activity mode that turns MBR mode off, and
                        // nActiveMode still records it.
                        if (MbrActivityMode.ACTIVITY_MODE_HTS_OUT == activityInfo.activityMode)
                        {
                            isMBRMode = false;
                            CommLogger.Error(string.Format("=====>>> {0}, {1}", isMBRMode, nActiveMode));
                            return;
                        }
                    }
                }
                catch (Exception e)
                {
                    CommLogger.Error(string.Format("Cannot get Activity Info - Exception: {0}", e));
                }
                // Every other valid index ends with MBR mode on, including one whose info came
                // back null or whose read threw.
                isMBRMode = true;
            }

            // An invalid index leaves MBR mode off and nActiveMode at ACTIVITY_MODE_MAX.
            CommLogger.Error(string.Format("=====>>> {0}, {1}", isMBRMode, nActiveMode));
        }
    }
}
