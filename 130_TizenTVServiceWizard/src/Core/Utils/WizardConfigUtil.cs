/*
 * Reads and writes the vconf keys and system-info feature values that the setup wizard uses: the
 * saved page index and page name, the wizard mode, the OOBE ending status, power suspend and
 * several device identifiers. GetFirmCode caches its first non-null read, and the default
 * eco-sensor value lives in a static field. Each vconf write logs its return code.
 * GetPNPLastPageIndex and GetResolution turn a failed read into 0.
 */
using System;
using Tizen.System;
using Tizen.TV.Application.Window;
using Tizen.TV.System;
using Config = Tizen.TV.System.Config;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.Wizard;
using Tizen.TV.Service.Wizard.Core.Dto;
using TextResource = Tizen.TV.Service.Wizard.Text.TextResource;
using Tizen.TV.System.Config;

namespace Tizen.TV.Service.Wizard.Core.Utils
{
    internal class WizardConfigUtil
    {
        /// <summary>
        /// Sentinel that SetPowerSuspend and SetPNPLastPageIndex refuse to write; it is also the
        /// starting value of the fields that record what each of them last wrote.
        /// </summary>
        private const int notSet = -99;
        private const int desktopId = 0;

        public enum ResolutionTypes
        {
            Default = 0,
            RES_21_9,
            RES_32_9,
        }

        /// <summary>
        /// Stored in vconf as its int value: HaltError 0, HaltIntended 1, Complete 2.
        /// </summary>
        public enum EndingStatus
        {
            HaltError = 0,	 // Halt(error)
            HaltIntended,    // Halt(intended)
            Complete        // Complete
        }

        private static readonly string keyOobeEndingStatus = "db/wizard/oobe_ending_status";

        private static readonly string keyPowerSuspend = "memory/boot/power_suspend";
        private static readonly string keyOobStatus = "db/btapp/oob_status";
        private static readonly string keyWizardEndingTime = "db/multiscreen/OOBE_time";
        private static readonly string keyWizardPageIndex = "db/wizard/page_step";
        private static readonly string keyWizardPageName = "db/wizard/wizard_currentpage_name";
        private static readonly string keyWizardModeKey = "memory/wizard/wizard_mode";

        /// <summary>
        /// Stay at notSet until SetPowerSuspend or SetPNPLastPageIndex writes a value other than
        /// the sentinel.
        /// </summary>
        private static int checkSetPowerSuspend = notSet;
        private static int checkSetPNPLastPageIndex = notSet;
        private static bool checkSetAutoDetectionStatus = false;

        /// <summary>
        /// Starts at desktopId (0) and changes only through SetDefaultEcoSensor.
        /// </summary>
        private static int defaultEcoSensor = desktopId;
        private static string firmCode = null;

        public static void SetPNPDimming()
        {

        }

        /// <summary>
        /// Returns desktopId (0) whatever defaultEcoSensor holds.
        /// </summary>
        public static int GetEcoSensor()
        {
            int value = desktopId;
            return value;
        }

        public static void SetEcoSensor(int val, bool dimset)
        {

        }

        public static int GetDefaultEcoSensor()
        {
            return defaultEcoSensor;
        }

        public static void SetDefaultEcoSensor(int val)
        {
            defaultEcoSensor = val;
            return;
        }

        public static bool IsReversed()
        {
            bool isreverse = false;
            return isreverse;
        }

        /// <summary>
        /// Reads vconf on each call until the read gives a non-null string. After that the cached
        /// value is returned, so later changes to the key are not seen.
        /// </summary>
        public static string GetFirmCode()
        {
            if (firmCode == null)
            {
                firmCode = Vconf.GetString("db/comss/infolinkversion");
            }
            FSLogger.Info("firmCode:" + firmCode);
            return firmCode;
        }

        public static string GetModelID()
        {
            string val = Vconf.GetString("db/comss/modelid");
            FSLogger.Error("Get vconf modelId:" + val);
            return val;
        }

        public static string GetCurrentLanguage()
        {
            string val = Vconf.GetString("db/menu_widget/language");//get it from system
            FSLogger.Error("Get vconf current language:" + val);
            return val;
        }

        public static string GetDUID()
        {
            string val = Vconf.GetString("db/comss/duid");
            FSLogger.Error("vconf duid :" + val);
            return val;
        }

        public static string GetCountryCode()
        {
            string val = Vconf.GetString("db/comss/countrycode");
            FSLogger.Error("Get vconf country code:" + val);
            return val;
        }

        public static void InitResolution()
        {
            FSLogger.Info("");
        }

        public static void SetPowerSuspend(int suspend)
        {
            int ret = 0;
            // The sentinel is logged and nothing is written, so checkSetPowerSuspend keeps its
            // previous value.
            if (suspend == notSet)
            {
                FSLogger.Error($"invalid value");
            }
            else
            {
                ret = Vconf.SetInt(keyPowerSuspend, suspend);
                FSLogger.Error($"power_suspend={suspend} set, ret={ret}");
                // Recorded even when SetInt returned a nonzero code, because ret is only logged.
                checkSetPowerSuspend = suspend;
            }
        }

        public static void SetInstantOn()
        {

            // Reads the instant-on capability and logs it; no key is written.
            bool retVal = Config.system_info.GetBoolean(SystemInfoKeye.TIZEN_TV_SUPPORT_INSTANT_ON);

            FSLogger.Error($"instant on support value [{retVal}]");

        }

        public static void SetOobStatus(int status)
        {
            int ret = 0;
            ret = Vconf.SetInt(keyOobStatus, status);
            FSLogger.Info($"oob_status={status} set, ret={ret}");
        }

        public static void SetAutoDetectionStatus()
        {
            int ret = 0;

            int value = 1001;

            ret = Vconf.SetInt("memory/device-detector-service/scan_progress", value);
            FSLogger.Info($"Auto_detection_status={value} set, ret={ret}");
        }

        public static void SetCurrentDateVconf()
        {

        }

        public static void SetPNPLastPageIndex(int index)
        {
            int ret = 0;
            if (index == notSet)
            {
                FSLogger.Error($"invalid value");
            }
            else
            {
                ret = Vconf.SetInt(keyWizardPageIndex, index);
                FSLogger.Info($"wizard_page={index} set, ret={ret}");
                checkSetPNPLastPageIndex = index;
            }
        }

        public static int GetPNPLastPageIndex()
        {
            int pageIndex = 0;
            int ret = 0;
            ret = Vconf.GetInt(keyWizardPageIndex, out pageIndex);

            // A failed read returns 0, so a caller cannot tell a failure from a stored index of 0.
            if (ret != 0)
            {
                FSLogger.Error($"(ret={ret}) get wizard page index failed");
                return 0;
            }
            return pageIndex;
        }

        public static void SetCurrentPageNameVconf(string name)
        {
            int ret = 0;
            ret = Vconf.SetString(keyWizardPageName, name);
            FSLogger.Info($"set wizard_mode={name}, ret={ret}");
        }

        public static string GetCurrentPageNameVconf()
        {
            // Gives null when the key cannot be read, so callers must handle null.
            string pageName = Vconf.GetString(keyWizardPageName);
            if (pageName == null)
            {
                FSLogger.Error("get db/wizard/wizard_page fail");
            }

            return pageName;
        }

        public static void SetOOBEEndingStatus(EndingStatus status)
        {
            int ret = 0;
            // The enum is cast to int, so the stored number follows the enum order.
            ret = Vconf.SetInt(keyOobeEndingStatus, (int)status);
            FSLogger.Info($"ending status ={status} set, ret={ret}");
        }

        public static string GetPNPSource()
        {
            string pnpSource = Vconf.GetString("db/wizard/pnp_source");

            if (pnpSource == null)
            {
                FSLogger.Error($"get pnp source fail");
            }

            return pnpSource;
        }

        /// <summary>
        /// Any mode other than "OFF" is written without checks. For "OFF", the stored mode is read
        /// first. If it differs from curtype, the method returns without writing: a stored "A" with
        /// curtype "B" leaves "A" in place. If it matches or cannot be read, "OFF" is written. With
        /// the default curtype of "", an "OFF" request is written only when the stored mode is
        /// empty or unreadable.
        /// </summary>
        public static void SetWizardTypeVconf(string mode, string curtype = "")
        {
            int ret;

            if (mode == "OFF")
            {
                string vconfVal = Vconf.GetString(keyWizardModeKey);
                if (vconfVal == null)
                {
                    FSLogger.Error("get wizard_mode fail");
                }
                else if (curtype != vconfVal)
                {
                    FSLogger.Error($"different WizardMode: current[{curtype}], vconf[{vconfVal}]");
                    return;
                }
            }

            ret = 0;
            ret = Vconf.SetString(keyWizardModeKey, mode);
            FSLogger.Error($"wizard_mode={mode} set, ret={ret}");
        }

        public static string GetDeviceName()
        {
            // The returned string is this text resource. The device sid read below is only checked
            // for "NOT_READY", empty or null and then logged. An exception from that read is
            // logged and not rethrown.
            string sid = TextResource.Resources.REP_DEVICE_TV;
            try
            {
                string deviceSid = Config.system_info.GetCustomString("com.quavilor/featureconf/product.device_sid");
                if(deviceSid == "NOT_READY" || deviceSid == "" || deviceSid == null)
                {
                    FSLogger.Error($"invalid sid");
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }

            return sid;
        }

        /// <summary>
        /// A failed read leaves resolution at 0. Values above 2 are reset to 0 before the cast, so
        /// 5 gives Default, 1 gives RES_21_9 and 2 gives RES_32_9.
        /// </summary>
        public static ResolutionTypes GetResolution()
        {
            int resolution = 0;

            try
            {
                resolution = Config.system_info.GetCustomInt("com.quavilor/featureconf/appfw.aul_extension.pillarbox_resolution");
                FSLogger.Error("com.quavilor/featureconf/appfw.aul_extension.pillarbox_resolution is failed");
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }

            FSLogger.Info($"resolution = {resolution}");

            if (resolution > 2)
            {
                resolution = 0;
            }

            return (ResolutionTypes)resolution;
        }
    }
}
