/*
 * Sends KPI event logs through the TV logger but holds them back until the default disclaimer is
 * agreed. AddEventLog(KpiData) queues entries while the vconf agreement value is zero or cannot be
 * read. The constructor subscribes to that key, so a change replays the queue through the same
 * overload and then clears it. SendKPILog is the gated entry point and passes data on only when
 * the product-type config value is 0.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Logger;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.Wizard.Core.Dto;
using Tizen.TV.System;

namespace Tizen.TV.Service.Wizard.Core
{

    class WizardLogManager : Singleton<WizardLogManager>
    {
        private const string DEFAULT_KPI_SERVICE_NAME = "23_tvpnp";

        private const string KEY_DEFAULT_DISCLAIMER_AGREE = "db/menu/smart_hub/homedatacontrol/defaultdisclaimeragree";

        /// <summary>
        /// Holds pending entries while the disclaimer is not agreed.
        /// ProcessDefaultDisclaimerAgreementChanged flushes and clears them.
        /// </summary>
        private List<KpiData> KpiDataList = new List<KpiData>();

        public WizardLogManager()
        {
            FSLogger.Info("WizardLogManager");
            KpiDataList.Clear();
            // The finalizer unregisters this callback using the same key and delegate.
            Vconf.NotifyKeyChanged(KEY_DEFAULT_DISCLAIMER_AGREE, DefaultDisclaimerAgreementChanged, IntPtr.Zero);
        }
        ~WizardLogManager()
        {
            FSLogger.Info("~WizardLogManager");
            Vconf.IgnoreKeyChanged(KEY_DEFAULT_DISCLAIMER_AGREE, DefaultDisclaimerAgreementChanged);
        }

        public bool AddEventLog(KpiData kpiData)
        {
            FSLogger.Info("AddEventLog");
            // A queued entry is reported as success (true) even though nothing has been sent yet.
            if (false == IsDefaultDisclaimerAgreed())
            {
                KpiDataList.Add(kpiData);
                return true;
            }
            return AddEventLog(kpiData.event_name, kpiData.category_name, kpiData.value_string, kpiData.service_name);
        }

        public bool AddEventLog(string event_name, string category_name, string value_string, string service_name)
        {
            FSLogger.Info("service:" + service_name + " Event:" + event_name + " Category:" + category_name + " Value:" + value_string);
            // A null or empty service name falls back to DEFAULT_KPI_SERVICE_NAME.
            if (string.IsNullOrEmpty(service_name))
            {
                service_name = DEFAULT_KPI_SERVICE_NAME;
            }
            // The send is asynchronous. The returned true only means the event was handed off; the
            // result arrives later in ErrorCodeReceived.
            TV.Logger.Logger.AddEventLogAsync(service_name, event_name, category_name, value_string, ErrorCodeReceived, IntPtr.Zero);
            return true;
        }

        private void ErrorCodeReceived(int errorCode, IntPtr userData)
        {
            FSLogger.Info(string.Format("add event log sync:{0}", errorCode));

            // Only error code 1 counts as success; any other value logs a send failure.
            if (errorCode != 1)
                FSLogger.Error("Could not send event log");
        }

        private bool IsDefaultDisclaimerAgreed()
        {
            int agreed;
            int r = Vconf.GetInt(KEY_DEFAULT_DISCLAIMER_AGREE, out agreed);
            // A failed read (nonzero r) counts as not agreed, so entries keep queuing.
            if (r != 0)
            {
                FSLogger.Error((string.Format("(r={0} get defaultdisclaimeragree failed", r)));
                return false;
            }
            FSLogger.Info(String.Format("defaultdisclaimeragree={0}", agreed));
            return agreed != 0;
        }

        private void ProcessDefaultDisclaimerAgreementChanged()
        {
            FSLogger.Info("ProcessDefaultDisclaimerAgreementChanged");
            if (false == IsDefaultDisclaimerAgreed())
            {
                FSLogger.Error("user doesn't agree default disclaimer!");
                return;
            }

            // Each queued entry is passed back to AddEventLog, which sends it now that the
            // agreement check has passed.
            foreach(KpiData kpiData in KpiDataList)
            {
                AddEventLog(kpiData);
            }

            KpiDataList.Clear();
        }

        private void DefaultDisclaimerAgreementChanged(IntPtr node, IntPtr userData)
        {
            FSLogger.Info("DefaultDisclaimerAgreementChanged");
            ProcessDefaultDisclaimerAgreementChanged();
        }

        public bool SendKPILog(KpiData kpiData)
        {
            // For example, a product_type of 0 sends the event through AddEventLog. Any other
            // value, such as 1, returns false and the event is neither sent nor queued.
            int productType = global::Tizen.TV.System.Config.system_info.GetCustomInt("com.quavilor/featureconf/product.product_type");
            if (productType == 0)
            {
                FSLogger.Info("LogManager add event log");
                return AddEventLog(kpiData);
            }
            else
            {
                FSLogger.Info("Not TV product. Not send tvpnp log");
                return false;
            }
        }
    }
}
