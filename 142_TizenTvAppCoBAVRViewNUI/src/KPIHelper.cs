/*
 * Turns view events into usage-log (KPI) records for the virtual remote. A lazily created
 * singleton subscribes to EventMgr's KpiProcessEvent and sends INIT, REMOVE, SHOW, HIDE and
 * SELECTED to handlers. OnInit seeds the "show.type" preference with NONE and subscribes
 * OnPreferenceChanged. OnShow then stores a launch mode chosen from the view type, pad layout and
 * toggle key; when the preference-change event reports "show.type", Show sends the show record.
 * Hide and setting-button records are built from KPIHelperData getters and sent directly through
 * SendKPILog, and OnRemove unsubscribes and deletes the key.
 */
using System;
using Tizen.TV.Device.Terms;
using Tizen.TV.Logger;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    /// declare a helper class for KPI Processing
    internal class KPIHelper : KPIHelperData
    {
        /// <summary>
        /// The subscription is made here, so only an instance created through Instance (or assigned
        /// to it) receives KPI events.
        /// </summary>
        private KPIHelper()
        {
            CommLogger.Error("<< KPIHelper >>");
            EventMgr.Instance.KpiProcessEvent += OnKpiProcessEvent;
        }

        /// <summary>
        /// Removes the handler that the constructor added.
        /// </summary>
        ~KPIHelper()
        {
            CommLogger.Error("<< ~KPIHelper >>");
            EventMgr.Instance.KpiProcessEvent -= OnKpiProcessEvent;
        }

        /// declare the instace 
        public static KPIHelper Instance
        {
            get
            {
                // The instance is created on first read. If the setter is given null, the next
                // read builds a new instance, which subscribes to KpiProcessEvent again.
                if (instance == null)
                {
                    instance = new KPIHelper();
                }
                return instance;
            }
            set
            {
                instance = value;
            }
        }

        /// the single instance
        private static KPIHelper instance = null;

        /// the KPI service name
        private static readonly string VIRTUAL_REMOTE_SERVICE_NAME = "23_virtual_remote";
        /// <summary>
        /// Set only while OnPreferenceChanged is subscribed. OnInit uses it to avoid adding the
        /// handler twice, and OnRemove uses it to remove the handler only once.
        /// </summary>
        private bool IsSetPrefrenceChangedCB = false;

        /// the members
        public enum KPI_EVENT
        {
            /// <summary>
            /// Each value below KPI_EVENT_MAX is used as an index into StrKPIEventName and
            /// StrKPIEventCategory, so both arrays must keep these four entries in this order.
            /// KPI_EVENT_MAX is the exclusive bound checked in SendKPILog.
            /// </summary>
            KPI_EVENT_SHOW = 0,                //show
            KPI_EVENT_HIDE = 1,                //hide
            KPI_EVENT_SELECT_SETTING_BUTTON = 2,   //select settingbtn
            KPI_EVENT_VM_SELECT_SETTING_BUTTON = 3,     //VirtualMouseSelectSettingBtn
            KPI_EVENT_MAX = 4
        }

        /// the KPI event names
        string[] StrKPIEventName = { "SHOW", "HIDE", "SELECT_SETTINGBTN", "VW_SELECT_SETTINGBTN" };

        /// the KPI event categories
        string[] StrKPIEventCategory = { "EV001", "EV002", "EV003", "EV003_VW" };

        /// Get and set the send KPI flag
        public bool IsSendKpi { get; set; } = true;

        /// Handle the KPI process event
        ///  the value indicates the KPI event
        ///  the reason
        ///  the object to get the related data
        private void OnKpiProcessEvent(TypeDef.KPIEvents ev, string reason, object obj)
        {
            // For SELECTED, obj is cast to EntityData. A non-null obj of another type throws
            // InvalidCastException, while null is passed on as null.
            switch (ev)
            {
                case TypeDef.KPIEvents.INIT:
                    OnInit();
                    break;
                case TypeDef.KPIEvents.REMOVE:
                    OnRemove();
                    break;
                case TypeDef.KPIEvents.SHOW:
                    OnShow();
                    break;
                case TypeDef.KPIEvents.HIDE:

                    OnHide(reason);
                    break;
                case TypeDef.KPIEvents.SELECTED:
                    OnSelectSettingBtn((EntityData)obj);
                    break;

                default:
                    CommLogger.Error($"Unknow events {ev}!");
                    break;
            }
        }

        /// Determine whether KPI is supported.
        /// Returns the value to indicate the KPI is supported or not
        private bool IsSupportKPI()
        {
            // Both flags start at 0. If no Terms instance is returned, the method therefore
            // reports false.
            int nSmartHubTermsPrivacy = 0;
            int nSmartHubPrivacy = 0;

            int ret = 0;

            Tizen.TV.Device.Terms.Terms handle = Tizen.TV.Device.Terms.Terms.GetInstance();
            if (handle != null)
            {
                // ret is only logged; the decision rests on the two ref values. For example, tnc=1
                // and pp=0 gives false, and both nonzero gives true.
                ret = handle.GetDisclaimerItemAgreement("tnc", ref nSmartHubTermsPrivacy);
                CommLogger.Debug($" Get tnc DisclaimerItemAgreement : {nSmartHubTermsPrivacy} ret: {ret}\n");

                ret = handle.GetDisclaimerItemAgreement("pp", ref nSmartHubPrivacy);
                CommLogger.Debug($" Get pp DisclaimerItemAgreement : {nSmartHubPrivacy} ret: {ret}\n");
            }

            CommLogger.Debug($"nSmartHubTermsPrivacy = {nSmartHubTermsPrivacy}, nSmartHubPrivacy = {nSmartHubPrivacy}.");

            if (nSmartHubTermsPrivacy == 0 || nSmartHubPrivacy == 0)
            {
                return false;
            }

            return true;
        }

        /// Send the event for KPI
        /// the event of KPI
        /// the json formatting string
        private void SendKPILog(KPI_EVENT eEvent, string strLog)
        {
            CommLogger.Debug("SendKPILog");
            // A false IsSendKpi suppresses exactly one event and then resets itself to true, so
            // the following call is checked normally.
            if (!IsSendKpi)
            {
                CommLogger.Error("Not Sending KPI log!!");
                IsSendKpi = true;
            }
            else if (eEvent < KPI_EVENT.KPI_EVENT_SHOW || eEvent >= KPI_EVENT.KPI_EVENT_MAX)
            {
                // This guards the array indexing below. For example, (KPI_EVENT)4 or a negative
                // cast value is rejected here.
                CommLogger.Error("eEvent value is error");
            }
            else if (!IsSupportKPI())
            {
                CommLogger.Error("Do not agree SmartHub policy");
            }
            else
            {
                // The event name and category share one index. For example,
                // KPI_EVENT_SELECT_SETTING_BUTTON (2) sends "SELECT_SETTINGBTN" with category
                // "EV003".
                Logger.AddEventLogAsync(VIRTUAL_REMOTE_SERVICE_NAME, StrKPIEventName[(int)eEvent],
                    StrKPIEventCategory[(int)eEvent], strLog, null, IntPtr.Zero);
                CommLogger.Error("[KPILOG]: end of function, the log is " + StrKPIEventName[(int)eEvent] + ", " + strLog);
            }
        }

        /// Send the show event according to the stored launch mode
        private void Show()
        {
            KPIHelperData.LaunchMode launchMode = KPIHelperData.LaunchMode.NONE;
            // The stored int is cast back to a launch mode. It is still NONE when OnShow has not
            // chosen a mode, and in that case nothing is sent.
            launchMode = (KPIHelperData.LaunchMode)PreferenceLoc.GetInt("show.type");

            if (launchMode == KPIHelperData.LaunchMode.NONE)
            {
                CommLogger.Error("Launch mode is none, Please check!");
                return;
            }
            // The getters supply the field text, and only the surrounding braces are added here.
            // The launch mode affects only the show-type part.
            string strLog = "{" + GetCategroy() + GetSourceType() + GetLayoutType() + GetShowType(launchMode) + "}";
            SendKPILog(KPI_EVENT.KPI_EVENT_SHOW, strLog);
        }

        /// Send the event when select the setting button and KPI is supported
        /// the item data
        public void OnSelectSettingBtn(EntityData itemData)
        {
            // Every selection sends two records. The second one, under the VW event, also includes
            // GetACInfo(itemData).
            string strLog = "{" + GetInRef() + GetCInfo() + GetATileCnt(itemData) + GetAPosIdx(itemData) + GetAsecInfo()
                + GetACType(itemData) + GetRCType() + GetSSOAct() + "}";

            SendKPILog(KPI_EVENT.KPI_EVENT_SELECT_SETTING_BUTTON, strLog);

            string strLog_VM = "{" + GetInRef() + GetCInfo() + GetATileCnt(itemData) + GetAPosIdx(itemData) + GetAsecInfo()
                                + GetACType(itemData) + GetACInfo(itemData) + GetRCType() + GetSSOAct() + "}";

            SendKPILog(KPI_EVENT.KPI_EVENT_VM_SELECT_SETTING_BUTTON, strLog_VM);
        }

        /// Send the hide events to the KPI
        /// the reason that hide
        public void OnHide(string hideReason)
        {
            Hide(hideReason);
        }

        /// Send the hide event with the hide reason
        private void Hide(string hideReason)
        {
            // The same hideReason drives both the hide type and the done/timeout field.
            string strLog = "{" + GetCategroy() + GetSourceType() + GetLayoutType() + GetHideType(hideReason)
                + GetDoneTypeTimeout(hideReason) + "}";

            SendKPILog(KPI_EVENT.KPI_EVENT_HIDE, strLog);
        }

        /// OnPreferenceChanged for preference properties
        /// the key
        private static void OnPreferenceChanged(string key)
        {
            CommLogger.Error(key ?? "");
            // Only the "show.type" key triggers a show record, and it is sent through the static
            // instance rather than an instance passed in.
            if (key == "show.type")
            {
                instance.Show();
            }
        }


        /// Send the init event when the service_app is created
        public void OnInit()
        {
            CommLogger.Error("");
            // The key is reset to NONE and the handler subscribed only when "show.type" is absent.
            // If the key is still present from a run without OnRemove, neither step happens.
            if (!PreferenceLoc.Contains("show.type"))
            {
                PreferenceLoc.Set("show.type", (int)KPIHelperData.LaunchMode.NONE);
                if (!IsSetPrefrenceChangedCB)
                {
                    EventMgr.Instance.PreferenceLocChangeCbEvent += OnPreferenceChanged;
                    IsSetPrefrenceChangedCB = true;
                }
            }
        }

        /// Send the show event to the KPI
        public void OnShow()
        {
            CommLogger.Error("");
            if (PreferenceLoc.Contains("show.type"))
            {
                CommLogger.Error($"{PreferenceLoc.GetInt("show.type")}");
                // The checks run in this order. A setting view hidden by an item takes priority
                // and records BY_XF86More, whatever mode was stored.
                if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_SETTING
                    && PreferenceLoc.GetBool("hide.setting.by_item"))
                {
                    PreferenceLoc.Set("show.type", (int)KPIHelperData.LaunchMode.BY_XF86More);
                }
                else if (PreferenceLoc.GetInt("show.type") == (int)KPIHelperData.LaunchMode.NONE)
                {
                    CommLogger.Error("");
                    // When no mode was stored yet, the numeric IP, PIN, SPIN and ZIP layouts
                    // record BY_XF86More, and any other layout records BY_VR_TILE.
                    if (ViewTypes.realPadType != ResourceDef.LayoutNumIp
                        && ViewTypes.realPadType != ResourceDef.LayoutNumPin
                        && ViewTypes.realPadType != ResourceDef.LayoutNumSpin
                        && ViewTypes.realPadType != ResourceDef.LayoutNumZip)
                    {
                        PreferenceLoc.Set("show.type", (int)KPIHelperData.LaunchMode.BY_VR_TILE);
                    }
                    else
                    {
                        PreferenceLoc.Set("show.type", (int)KPIHelperData.LaunchMode.BY_XF86More);
                    }
                }
                else
                {
                    CommLogger.Error("");
                    // When a mode was already stored, the playback, color and secret views count
                    // as app-to-app launches before the toggle key is looked at.
                    if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_PLAYBACK
                        || ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_COLOR
                        || ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_SECRET)
                    {
                        CommLogger.Error("");
                        PreferenceLoc.Set("show.type", (int)KPIHelperData.LaunchMode.BY_APP_TO_APP);
                    }
                    else if (ViewSwitchMgr.Instance.ToggleKey == "XF86More")
                    {
                        CommLogger.Error("");
                        PreferenceLoc.Set("show.type", (int)KPIHelperData.LaunchMode.BY_VR_FROM_XF86MORE);
                    }
                    else if (ViewSwitchMgr.Instance.ToggleKey == ResourceDef.BtnToggleColor)
                    {
                        CommLogger.Error("");
                        // With the color toggle key, only the setting, option and number views
                        // update the mode; in other views the stored value stays unchanged.
                        if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_SETTING
                            || ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_OPTION
                            || ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_NUMBER)
                        {
                            PreferenceLoc.Set("show.type", (int)KPIHelperData.LaunchMode.BY_VR_FROM_XF86MORE);
                        }
                    }
                    else if (ViewSwitchMgr.Instance.ToggleKey == ResourceDef.UpKey ||
                             ViewSwitchMgr.Instance.ToggleKey == ResourceDef.DownKey)
                    {
                        CommLogger.Error("");
                        PreferenceLoc.Set("show.type", (int)KPIHelperData.LaunchMode.BY_VR_FROM_ARROW_KEY);
                    }
                    else
                    {
                        // An unrecognized toggle key unsubscribes the handler and deletes
                        // "show.type", so no show record is sent. Later OnShow calls then log the
                        // missing key until OnInit runs again.
                        OnRemove();
                        CommLogger.Error("Error, No Kpi event send!!");
                    }
                    CommLogger.Error("");
                }
            }
            else
            {
                CommLogger.Error("Not exist show.type, Please check !");
            }
        }

        /// Send the remove event to the KPI
        public void OnRemove()
        {
            CommLogger.Error("");
            if (PreferenceLoc.Contains("show.type"))
            {
                try
                {
                    // The unsubscribe is guarded by the flag. Any exception is logged, and the key
                    // is still removed afterwards.
                    if (IsSetPrefrenceChangedCB)
                    {
                        EventMgr.Instance.PreferenceLocChangeCbEvent -= OnPreferenceChanged;
                        IsSetPrefrenceChangedCB = false;
                    }
                }
                catch (Exception e)
                {
                    CommLogger.Error($"{IsSetPrefrenceChangedCB}, {e.Message}");
                }
                // With the key gone, the next OnInit seeds NONE again and resubscribes the
                // handler.
                PreferenceLoc.Remove("show.type");
            }
        }
    }
}
