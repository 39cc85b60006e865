/*
 * Provides the shared lifecycle, selection handling and KPI reporting for PIG tile components,
 * leaving the KPI payload and its delivery to subclasses. Run marks the component valid. OnExit
 * marks it invalid and unregisters its handlers, so UI refreshes queued through FSEventManager are
 * skipped once the tile has exited. SelectKPI events from OnNowKPI arrive in
 * OnNowKPIEventReceived. It builds a PIGInfo from the click type and focus time, lets the subclass
 * fill the rest through MakePIGInfoForKPI and the protected Set helpers, and passes the result to
 * the abstract SendSelectKPI. Parental and channel lock config changes trigger a refresh only when
 * the tile's data is locked.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using static Tizen.TV.Service.CoBA.Core.KPIManager;
using Tizen.TV.Service.CoBA.BPI;
using System.Globalization;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    public abstract class CompPIGBase : Component, IConfigBoolListener
    {
        // Tile 정보
        public PIGData tileData;

        // Const
        private readonly string SELECT_TYPE_CLICK = "click";
        /// <summary>
        /// Compared with the clickType of incoming SelectKPI events to detect an autotune, and
        /// written as the SelectType user data by OnAutoTuned.
        /// </summary>
        private readonly string SELECT_TYPE_AUTOTUNE = "autotune";

        // Activation 관련 
        private bool isValid = false;

        // Event To Play Activated-Deactivated
        private OnNowKPIEventReceived delegateOnNowKPIEventReceived = null;

        /// <summary>
        /// tileData is not set here; it must be assigned before OnShow, OnChange or any Set helper
        /// runs, since they all dereference it.
        /// </summary>
        public CompPIGBase(Component parent, string classId, string instanceId) : base(parent, classId, instanceId)
        {
        }

        /* Component SPI */
        public override void Run(int syncCount = 0)
        {
            // isValid stays true from here until OnExit; UpdateViewWithMainThread reads it when
            // its queued work executes.
            this.isValid = true;
            base.Run(syncCount);
        }

        public override void OnExit()
        {
            FSLogger.DebugC(ID);
            base.OnExit();

            // Cleared after base.OnExit, so any refresh still queued in FSEventManager sees false
            // and skips UpdateElements and UpdateItem.
            isValid = false;

            // Event (다중 사용)
            this.UnregisterEvent();
        }

        /// <summary>
        /// SelectType is set to click before base.OnSelected runs, so the user data is already in
        /// place during the base handling.
        /// </summary>
        public override void OnSelected(Element element)
        {
            FSLogger.DebugC("%s1 Selected", ID);
            Dictionary<string, string> dict = new Dictionary<string, string>
            {
                { "SelectType", "click" }
            };
            SetUserData(dict);
            base.OnSelected(element);
        }

        /// <summary>
        /// The work is queued through FSEventManager rather than done inline; the queued callback
        /// overwrites SelectType with autotune and then runs the detection pre and post condition
        /// on the current element.
        /// </summary>
        protected virtual void OnAutoTuned()
        {
            FSLogger.DebugC("%s1 AutoTuned", ID);
            FSEventManager.Send((FSEventManager.Object o) =>
            {
                Dictionary<string, string> dict = new Dictionary<string, string>
                {
                    { "SelectType", SELECT_TYPE_AUTOTUNE }
                };
                this.SetUserData(dict);
                FSLogger.DebugC("Set UserData. %s1", ID);

                // 포스터 티일(4좌석, 6좌석, 기타(오토튠 직접 호출)) 오토튠으로 인한 간헐적인 pv가 아닌 click 발생을 방지하기 위함
                Singleton<EntityObserver>.GetInstance().CheckPreCondition(EntityEventType.DETECTION_ON_NOW, base.CurrentElement);
                Singleton<EntityObserver>.GetInstance().SetPostCondition(EntityEventType.DETECTION_ON_NOW, base.CurrentElement);

            }, new FSEventManager.Object(null));
        }

        public override void OnShow()
        {
            base.OnShow();
            // Registers this tile as content with its own, parent and grandparent IDs; missing
            // ancestors yield null through ?., but tileData must be non-null.
            Singleton<ContentKPIManager>.GetInstance().SetContent(ID, Parent?.ID, Parent?.Parent?.ID, this.tileData.ProgramName);
        }

        public override void OnFocused(Element element)
        {
            FSLogger.DebugC("%s1 Focused", ID);
            base.OnFocused(element);
        }

        /// <summary>
        /// A parental-ratings change refreshes tiles that are manually or rating locked; a
        /// channels/sources change refreshes only manually locked ones; other keys are ignored.
        /// changedValue is only logged, and the refresh re-reads the current state.
        /// </summary>
        public void OnChange(FSConfigAdapter.BoolKey key, bool changedValue)
        {
            if (key == FSConfigAdapter.BoolKey.ENABLE_PARENTAL_RATINGS_USIEM)
            {
                if (this.tileData.IsManualLocked() || this.tileData.IsRatingLocked())
                {
                    FSLogger.DebugC("[%s1] ParentalLock %s2 -> Update UI", ID, changedValue ? "T" : "F");
                    UpdateViewWithMainThread();
                }
            }
            else if (key == FSConfigAdapter.BoolKey.ENABLE_CHANNELS_SOURCES_RECORDS_TIMERS)
            {
                if (this.tileData.IsManualLocked())
                {
                    FSLogger.DebugC("[%s1] ChannelLock %s2 -> Update UI", ID, changedValue ? "T" : "F");
                    UpdateViewWithMainThread();
                }
            }
        }

        /// <summary>
        /// The default never times out; subclasses can override it with their own rule.
        /// </summary>
        public virtual bool IsProgressBarTimeOut(ulong utcTime)
        {
            return false;
        }

        public override string ContentType()
        {
            return "pig"; 
        }

        #region Event
        /// <summary>
        /// The delegate is kept in a field so it stays referenced while registered; the OnNowKPI
        /// handler is keyed by ID, which UnregisterEvent uses to remove it. Both bool keys route to
        /// OnChange.
        /// </summary>
        protected virtual void RegisterEvent()
        {
            this.delegateOnNowKPIEventReceived = new OnNowKPIEventReceived(OnNowKPIEventReceived);
            Singleton<OnNowKPI>.GetInstance().RegisterEventHandler(ID, delegateOnNowKPIEventReceived);

            FSConfigAdapter.GetInstance().RegisterConfigBoolChanged(FSConfigAdapter.BoolKey.ENABLE_PARENTAL_RATINGS_USIEM, this);
            FSConfigAdapter.GetInstance().RegisterConfigBoolChanged(FSConfigAdapter.BoolKey.ENABLE_CHANNELS_SOURCES_RECORDS_TIMERS, this);
        }

        /// <summary>
        /// Undoes everything RegisterEvent sets up; OnExit calls it on every exit.
        /// </summary>
        protected virtual void UnregisterEvent()
        {
            Singleton<OnNowKPI>.GetInstance().UnregisterEventHandler(ID);
            delegateOnNowKPIEventReceived = null;

            FSConfigAdapter.GetInstance().UnregisterConfigBoolChanged(FSConfigAdapter.BoolKey.ENABLE_PARENTAL_RATINGS_USIEM, this);
            FSConfigAdapter.GetInstance().UnregisterConfigBoolChanged(FSConfigAdapter.BoolKey.ENABLE_CHANNELS_SOURCES_RECORDS_TIMERS, this);
        }

        /// <summary>
        /// Empty hook for subclasses; nothing in this class calls it.
        /// </summary>
        protected virtual void SetTVPlusCaller(bool autoTune)
        {

        }
        #endregion
        #region Protected Method
        /// <summary>
        /// Posts the refresh to FSEventManager with the given priority (NORMAL by default); isValid
        /// is checked when the callback runs, not when it is posted.
        /// </summary>
        protected void UpdateViewWithMainThread(FSEventManager.Priority priority = FSEventManager.Priority.NORMAL)
        {
            FSEventManager.Send((FSEventManager.Object obj) =>
            {
                FSLogger.DebugC("[%s1] %s2 %s3", ID, FSLogger.GetEnumName(priority), isValid ? "T" : "F");
                if (isValid)
                {
                    this.UpdateElements();
                    this.UpdateItem();
                }
            }, new FSEventManager.Object(null), priority);
        }
        #endregion

        #region Private Method
        /// <summary>
        /// Handles only the SelectKPI type; null args or null data are logged and dropped, and any
        /// other type is ignored.
        /// </summary>
        private void OnNowKPIEventReceived(OnNowKPIEventArgs args)
        {
            FSLogger.DebugC("%s1", ID);

            if (args == null)
            {
                FSLogger.ErrorC("args is null");
                return;
            }

            switch (args.type)
            {
                // SelectKPI
                case "SelectKPI":
                    {
                        if (args.data == null)
                        {
                            FSLogger.ErrorC("args.data is null");
                            break;
                        }
                        // ClickType & TimeFocus
                        string clickType = string.Empty;
                        string focusTime = string.Empty;

                        args.data.TryGetValue("clickType", out clickType);
                        args.data.TryGetValue("focusTime", out focusTime);
                        FSLogger.DebugC("clickType: %s1", clickType);
                        FSLogger.DebugC("focusTime: %s1", focusTime);

                        // An autotune select queues OnAutoTuned's user-data update and still sends
                        // the KPI below, just like a click.
                        if (clickType == SELECT_TYPE_AUTOTUNE)
                        {
                            OnAutoTuned();
                        }

                        SendSelectKPI(clickType, focusTime);

                        break;
                    }
            }
        }

        /// <summary>
        /// Sets the click type and focus time, lets the subclass complete the rest through
        /// MakePIGInfoForKPI, then hands the result to the abstract overload for delivery.
        /// </summary>
        private void SendSelectKPI(string clickType, string focusTime)
        {
            PIGInfo info = new PIGInfo();

            SetClickType(clickType, ref info);
            SetTimeFocus(focusTime, ref info);
            MakePIGInfoForKPI(ref info);

            SendSelectKPI(info);
        }

        protected abstract void SendSelectKPI(PIGInfo info);
        /// <summary>
        /// The subclass fills the remaining fields, e.g. through the protected Set helpers below.
        /// </summary>
        protected abstract void MakePIGInfoForKPI(ref PIGInfo info);

        protected void SetClickType(string clickType, ref PIGInfo info)
        {
            info.ClickType = clickType;
        }

        protected void SetTimeFocus(string focusTime, ref PIGInfo info)
        {
            // A null or non-numeric focusTime gives 0. NumberStyles.Any accepts signs, spaces and
            // separators, e.g. " 1,200" parses to 1200.
            int.TryParse(focusTime, NumberStyles.Any, CultureInfo.InvariantCulture, out int timeFocus);
            info.TimeFocus = timeFocus;
        }

        protected void SetRecentType(ref PIGInfo info)
        {
            // SourceType is null when Vdb has no "recenttype" value, through ?.
            info.SourceType = Singleton<Vdb>.GetInstance().DataCustomKey("recenttype")?.ToString();
        }

        protected void SetSourceInfo(ref PIGInfo info)
        {
            // Only the text part (Item1) of the source text and icon pair is used; MbrIndex is
            // cast to int for the lookup.
            Tuple<string, string> sourceInfo = LiveTVUtil.GetSourceTextAndIcon(tileData.SourceType, (int)tileData.MbrIndex, tileData.IsTVPlus, false);
            string sourceText = sourceInfo.Item1;

            // App tiles report AppStoreID, falling back to AppID when it is empty; other tiles
            // report the source text, or the literal "null" when that text is empty.
            info.SourceInfo = (tileData.GetPIGDataType() == PIGDataType.App) ? (string.IsNullOrEmpty(tileData.AppStoreID) ? tileData.AppID : tileData.AppStoreID) : (string.IsNullOrEmpty(sourceText) ? "null" : sourceText);
        }

        protected void SetTitle(ref PIGInfo info)
        {
            info.Title = tileData.GetPIGTitle();
        }

        protected void SetChannelInfo(ref PIGInfo info)
        {
            // E.g. number "5" and name "Movies" give "5-Movies"; a null or empty number gives
            // "null" whatever the name.
            info.ChInfo = (string.IsNullOrEmpty(tileData.ChannelNumber)) ? "null" : tileData.ChannelNumber + "-" + tileData.ChannelName;
        }

        protected void SetActionInfo(ref PIGInfo info)
        {
            // The non-app branch reads info.ChInfo, so SetChannelInfo must run first; e.g. ChInfo
            // "5-Movies" gives "tune:5-Movies". App tiles give "deeplink:" followed by AppTitle, a
            // comma, and the store id or app id.
            info.ActionInfo = (tileData.GetPIGDataType() == PIGDataType.App) ? ("deeplink:" + tileData.AppTitle + "," + (string.IsNullOrEmpty(tileData.AppStoreID) ? tileData.AppID : tileData.AppStoreID)) :
                ("tune:" + info.ChInfo);
        }
        #endregion
    };
}
