/*
 * Static helpers for the setup wizard: reading feature settings through Information, pulling
 * strings out of app-control extra data, reading and resetting vconf boot keys, and building a
 * page-history KPI record. Page timing is held in static fields shared by
 * SetCurrentPageNameForKPI, which is called on each page change, and SendPageHistoryKPI, which
 * closes the last page and sends the record. RunInitResolutionThread moves the flag-file wait and
 * the later resolution setup onto a separate thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Tizen.Applications;
using Tizen.System;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.Wizard.Core.Dto;
using Tizen.TV.Service.Wizard.Text;
using Tizen.TV.System;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.Service.Wizard.Core.Utils
{
    internal class WizardAppUtil
    {
        private static readonly string fileInitResolutionReady = "/tmp/.volume_init_ready";
        private static readonly string keyNeedSetupWizard = "db/boot/need_setup_wizard";
        private static readonly string keyFirstbootAfterOtm = "db/boot/firstboot_after_otm";

        private const int valueNeedSetupWizardInit = 0;
        private const int valueFirstbootAfterOtmInit = 0;

        /// <summary>
        /// Page-timing state shared by all callers: when the current page started, the '|'-joined
        /// names of pages already left, the current page name, and the running sum of per-page
        /// durations after each was divided by 1000.
        /// </summary>
        private static long currentPageStartTime = 0;
        private static string pageHistory = null;
        private static string currentPage = null;
        private static long totalDurataion = 0;

        private static bool waitingBGM = false;

        /// <summary>
        /// Maps direction words to PageMovingDirections values; unlike the rest of the class it
        /// belongs to each instance.
        /// </summary>
        public Dictionary<string, PageMovingDirections> PageMovingDir { get; private set; } = new Dictionary<string, PageMovingDirections>
            {
                {"next", PageMovingDirections.Next},
                {"previous", PageMovingDirections.Previous},
                {"jump", PageMovingDirections.Jump},
                {"start", PageMovingDirections.Start}
            };

        public static bool HasMultiOOBEPath()
        {
            // TryGetValue assigns the out value, so the result comes from the lookup and not from
            // this initial true.
            bool ret = true;
            if (!Information.TryGetValue("com.quavilor/featureconf/wizard.has_multi_oobe_path", out ret))
            {
                FSLogger.Error("com.quavilor/featureconf/wizard.has_multi_oobe_path is failed");
            }
            FSLogger.Info($"type:{ret}");
            return ret;

        }

        public static string GetOOBEPath()
        {
            string path;
            if (!Information.TryGetValue("com.quavilor/featureconf/wizard.oobe_pagelist_path", out path))
            {
                FSLogger.Error("com.quavilor/featureconf/wizard.oobe_pagelist_path is failed");
            }
            FSLogger.Info("path" + path);
            return (path);
        }

        public static string ExtractValue(AppControl service, string key)
        {
            // A null service or extra data gives null through null-conditional access, as does a
            // stored value that is not a string; each of these cases also logs an error.
            string value = service?.ExtraData?.Get(key) as string;
            if (value == null)
            {
                FSLogger.Error($"get data failed. key:{key}");
            }
            FSLogger.Info("key:" + key + ", value:" + value);
            return value;
        }

        public static string ExtractValue(AppControlReceivedEventArgs e, string key)
        {
            string value = null;

            if (e.ReceivedAppControl != null && e.ReceivedAppControl.ExtraData != null && e.ReceivedAppControl.ExtraData.TryGet(key, out value))
            {
                return value;
            }

            // Unlike the AppControl overload, a missing key or missing extra data gives an empty
            // string, not null.
            return "";
        }

        /// <summary>
        /// The first call only starts timing. Each later call appends the page being left to
        /// pageHistory and adds its duration to the total; for pages A, B, C the history is "A"
        /// after B and "A|B" after C.
        /// </summary>
        public static void SetCurrentPageNameForKPI(String page)
        {
            long pageDurataion = 0;
            long currentTime = FSLogger.CurrentTime();

            if (currentPage == null)
            {
                currentPageStartTime = currentTime;
                currentPage = page;
            }
            else
            {
                pageDurataion = currentTime - currentPageStartTime;

                if (pageHistory != null)
                {
                    pageHistory += "|";
                }
                pageHistory += currentPage;
                // Integer division truncates each page separately, so a difference of 7500 adds 7
                // and the fractions are never summed.
                totalDurataion += pageDurataion / 1000;

                currentPageStartTime = currentTime;
                currentPage = page;
            }
        }

        /// <summary>
        /// Returns early while timing has not started (start time still 0) or the current page is
        /// empty. Otherwise it closes the current page like a page change and sends one record;
        /// continuing A, B, C with durations 3, 4 and 5 and type OOBE gives
        /// {start=init;behavior=A|B|C;totaldu=12}.
        /// </summary>
        public static void SendPageHistoryKPI(SetupTypes type)
        {
            if (currentPage == "" || currentPageStartTime == 0)
            {
                return;
            }

            long lastPageDurataion = 0;
            long currentTime = FSLogger.CurrentTime();

            lastPageDurataion = currentTime - currentPageStartTime;
            pageHistory += "|";
            pageHistory += currentPage;
            totalDurataion += lastPageDurataion / 1000;
            string totlaDurationString = totalDurataion.ToString();

            string inputDataString = "";
            inputDataString = "{start=";
            // OOBE maps to init, Initial to menu, and every other setup type to eden.
            if (type == SetupTypes.OOBE)
            {
                inputDataString += "init";
            }
            else if (type == SetupTypes.Initial)
            {
                inputDataString += "menu";
            }
            else
            {
                inputDataString += "eden";
            }
            inputDataString += ";behavior=";
            inputDataString += pageHistory;
            inputDataString += ";totaldu=";
            inputDataString += totlaDurationString;
            inputDataString += "}";

            Singleton<WizardLogManager>.GetInstance().SendKPILog(new KpiData("OVERALLOOBE", "EV044", inputDataString, ""));
        }



        public static void SetWaitingBGM(bool wait)
        {
            waitingBGM = wait;
            return;
        }

        public static bool GetWaitingBGM()
        {
            return waitingBGM;
        }

        public static string GetDefaultAssistantAppId()
        {
            string returnVal = Vconf.GetString("db/multi-assistant/default_assistant_appid");
            FSLogger.Info("appid:" + returnVal);

            // A missing value or the voice-app id falls back to the voice-client id; any other
            // stored id is returned unchanged.
            if (returnVal == null || returnVal.CompareTo("org.tizen.voice-app") == 0 || returnVal == null)
            {
                returnVal = "org.tizen.voice-client";
            }
            return returnVal;
        }

        public static void RunInitResolutionThread()
        {
            // The wait runs on its own thread so the caller is not held up for the 10000 timeout
            // passed to WaitFlag.
            Thread watingInitResolutionThread = new Thread(WatingInitResolutionReady);
            watingInitResolutionThread.Start();
        }

        public static void WatingInitResolutionReady()
        {
            FSLogger.Error("");
            WizardFileUtil.WaitFlag(WizardAppUtil.fileInitResolutionReady, 10000);
            WizardConfigUtil.InitResolution();
        }

        public static void InitializeVconfForNeedSetupWizard()
        {
            FSLogger.Info("");
            // Writes 0, which IsOOBEStatus reads as false; a nonzero return from SetInt is only
            // logged.
            int ret = Vconf.SetInt(WizardAppUtil.keyNeedSetupWizard, valueNeedSetupWizardInit);
            if (ret != 0)
            {
                FSLogger.Error($"failed to set need_setup_wizard:{ret}");
            }
        }

        public static void InitializeVconfForFirstbootAfterOTM()
        {
            FSLogger.Info("");
            int ret = Vconf.SetInt(WizardAppUtil.keyFirstbootAfterOtm, valueFirstbootAfterOtmInit);
            if (ret != 0)
            {
                FSLogger.Error($"failed to set FIRSTBOOT_AFTER_OTM:{ret}");
            }
        }

        public static bool IsWizardMobileExceptionPage(string pageName)
        {
            if (pageName == "wizard-error" || pageName == "wizard-progress" || pageName == "wizard-delaying")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Replaces every &lt;&lt;substring&gt;&gt; marker in source; for example, "Model:
        /// &lt;&lt;NAME&gt;&gt;" with substring "NAME" and replace "TV" gives "Model: TV". A null
        /// source gives an empty string.
        /// </summary>
        public static string ConvertString(string source, string substring, string replace)
        {
            string newStr = source;
            if (source == null)
            {
                return "";
            }

            string Key = "<<";
            Key += substring;
            Key += ">>";

            newStr = newStr.Replace(Key, replace);

            return newStr;
        }

        public static bool IsOOBEStatus()
        {
            int state = 0;
            Vconf.GetInt(WizardAppUtil.keyNeedSetupWizard, out state);
            FSLogger.Error($"need_setup_wizard[{state}]");

            // Any nonzero stored value counts as OOBE. The GetInt return code is not checked, so
            // the result depends on whatever state holds after the call.
            return ((state == 0) ? false : true);
        }
    }
}
