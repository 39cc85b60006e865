/*
 * Sends virtual remote usage events (show, hide, button select) to the TV event logger, but only
 * when the user has agreed to both the "tnc" and "pp" disclaimer items. A lazily created singleton
 * holds two parallel string tables indexed by the event enum. SendKPILog checks that the event is
 * in range, checks consent through IsSupportKPI, then passes the matching name and category to the
 * asynchronous logger.
 */
using System;
using Tizen.TV.Logger;
using Tizen.TV.Device.Terms;

namespace Com.Quavilor.TV.VirtualRemote
{
    internal class KPIHelper
    {
        public enum KPI_EVENT
        {
            KPI_EVENT_SHOW = 0,
            KPI_EVENT_HIDE,
            KPI_EVENT_SELECT_BUTTON,
            /// <summary>
            /// KPI_EVENT_MAX has no entry in the string tables, and SendKPILog rejects it.
            /// </summary>
            KPI_EVENT_MAX,
        };

        private static KPIHelper instance = null;
        public static KPIHelper Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new KPIHelper();
                }
                return instance;
            }
            set
            {
                // Setting null drops the instance and forces a garbage collection; the next get
                // creates a fresh one.
                instance = value;
                if (instance == null)
                {
                    GC.Collect();
                }
            }
        }

        private KPIHelper()
        {
            CommLogger.Error("<< KPIHelper >>");
        }

        ~KPIHelper()
        {
            CommLogger.Error("<< ~KPIHelper >>");
        }

        private static readonly string VIRTUAL_REMOTE_SERVICE_NAME = "21_virtual_remote";

        /// <summary>
        /// Indexed by KPI_EVENT value, so it must keep the same order and length as
        /// StrKPIEventCategory.
        /// </summary>
        private string[] StrKPIEventName = {
            "SHOW",
            "HIDE",
            "SELECT_BUTTON"
        };

        private string[] StrKPIEventCategory = {
            "EV001",
            "EV002",
            "EV003"
        };

        private bool IsSupportKPI()
        {
            // Both flags start at 0, so if Terms.GetInstance returns null, consent counts as not
            // given.
            int nSmartHubTermsPrivacy = 0;
            int nSmartHubPrivacy = 0;
            int retTerms = 0;

            Terms Terms = Terms.GetInstance();
            if (Terms != null)
            {
                retTerms = Terms.GetDisclaimerItemAgreement("tnc", ref nSmartHubTermsPrivacy);
                CommLogger.Debug(String.Format(" Get tnc DisclaimerItemAgreement : {0} ret: {1}\n", nSmartHubTermsPrivacy, retTerms));
                retTerms = Terms.GetDisclaimerItemAgreement("pp", ref nSmartHubPrivacy);
                CommLogger.Debug(String.Format(" Get pp DisclaimerItemAgreement : {0} ret: {1}\n", nSmartHubPrivacy, retTerms));
            }
            CommLogger.Debug($"nSmartHubTermsPrivacy = {nSmartHubTermsPrivacy}, nSmartHubPrivacy = {nSmartHubPrivacy}.");

            // The return codes in retTerms are only logged; consent depends only on both flags
            // being nonzero.
            return ((nSmartHubTermsPrivacy != 0) && (nSmartHubPrivacy != 0));
        }

        public void SendKPILog(KPI_EVENT eEvent, string strLog)
        {
            CommLogger.Debug("SendKPILog");

            // Limits the event to 0..2, which keeps the index inside both string tables.
            if (eEvent < KPI_EVENT.KPI_EVENT_SHOW || eEvent > KPI_EVENT.KPI_EVENT_SELECT_BUTTON)
            {
                CommLogger.Error("eEvent value is error");
                return;
            }

            if (!IsSupportKPI())
            {
                CommLogger.Error("Do not agree SmartHub policy");
                return;
            }

            // For example, KPI_EVENT_HIDE (1) sends "HIDE" with category "EV002".
            Logger.AddEventLogAsync(VIRTUAL_REMOTE_SERVICE_NAME, StrKPIEventName[(int)eEvent], StrKPIEventCategory[(int)eEvent], strLog, null, IntPtr.Zero);

            CommLogger.Debug("end of function, the log is " + strLog);
        }
    }
}
