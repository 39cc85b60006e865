using System;
using System.IO;
using System.Linq;
using Tizen.TV.Service.CoBA.Core;
using Component = Tizen.TV.Service.CoBA.Core.Component;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Broadcast.TVService.Types;

using MbrIndex = Tizen.TV.Service.CoBA.Core.Manager.SourceMbrActivityIndex;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    // This is the information for PIG Live TV
    /// <summary>
    /// Live TV PIG for Recommended tile
    /// </summary>
    public class CompPIGRecommended : CompPIGBase, IChangeValue, OnBPIListener, IServiceListChangedListener, IConfigIntListener
    {
        /// <summary>Component factory class id</summary>
        public const string CLASS_ID = "s/livetv.recommended_pig";

        private SourceManager.SourceListChangedEvent delegateSourceListChangedEvent = null;
        private CurrentChannelChanged delegateCurrentChannelChanged = null;

        private bool invalidChannel = false; //visible 갱신하기 위한 invalid 정보

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parent">Parent Component Pointer</param>
        /// <param name="instanceId">Component String</param>
        public CompPIGRecommended(Component parent, string instanceId)
            : base(parent, CLASS_ID, instanceId)
        {
            FSLogger.DebugC("CompPIGRecommended: %s1", instanceId);

            tileData = new RecommendedPIGData();

            Elements = new Element[] { new RecommendedPIGElement(this, tileData) };
            CurrentElement = Elements[0];
        }

        /// <summary>
        /// manager class call this function to generate new factory instance.
        /// </summary>
        /// <param name="parent">Parent Component Pointer</param>
        /// <param name="instanceId">Component String</param>
        /// <returns>New Factory instance added to components list by manager class</returns>
        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompPIGRecommended(parent, instanceId);
        }

        /// <summary>
        /// Called when the pig was created and run.
        /// </summary>
        /// <param name="syncCount">Synchronize count</param>
        public override void Run(int syncCount = 0)
        {
            base.Run(syncCount);

            // Tile data is loaded and events are registered off the main thread. Events are
            // registered after the first update so that handlers never see data that has not been
            // loaded yet.
            FSParallelThread.Task(o =>
            {
                try
                {
                    UpdateTileData();
                    UpdateViewWithMainThread(FSEventManager.Priority.HIGH);
                    RegisterEvent();
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }

                return null;
            });
        }

        /// <summary>
        /// Called when the pig selected.
        /// </summary>
        /// <param name="element">Pig Element</param>
        public override void OnSelected(Element element)
        {
            base.OnSelected(element);

            // Launch fullscreen only, if content lock
            if (tileData.IsRatingLocked() || tileData.IsManualLocked())
            {
                FSLogger.ErrorC("Launch fullscreen for lock contents (%s1)", tileData.ProgramName);
                if (SelectContent())
                {
                    SetTVPlusCaller(false);
                }
            }


            // Records the tile's channel as the candidate current channel before the switch is
            // reported. This lets the visibility check hide the tile right away.
            if (tileData.SourceType == SourceType.TV)
            {
                Singleton<CurrentChannelChecker>.GetInstance().SetCandidateCurrentChannel(tileData.ActionData);
            }
        }

        /// <summary>
        /// Called after AutoTune ended
        /// </summary>
        protected override void OnAutoTuned()
        {
            base.OnAutoTuned();

            if (tileData.SourceType == SourceType.TV)
            {
                Singleton<CurrentChannelChecker>.GetInstance().SetCandidateCurrentChannel(tileData.ActionData);
            }
        }

        public override bool IsProgressBarTimeOut(UInt64 utcTime)
        {
            return tileData.IsTimeout(utcTime);
        }

        //TVPlus DoNotDisturb key에 대해 RecommendedPIG 기능 추가
        public void OnChange(FSConfigAdapter.IntKey key, int changedValue)
        {
            if (key == FSConfigAdapter.IntKey.IS_DO_NOT_DISTURB_MODE)
            {
                // Only leaving do-not-disturb mode (value 0) triggers a re-check. Entering it does
                // not change the tile.
                if (changedValue == 0)
                {
                    // 현재 채널 취득
                    string tmpCurrentChannel = Singleton<CurrentChannelChecker>.GetInstance().GetCachedCurrentChannel();
                    // 현재 채널과 tile의 채널 정보와 비교
                    if (tmpCurrentChannel == tileData.ActionData)
                    {
                        FSLogger.ErrorC("Update Visible false. %s1", tileData.ProgramName);
                        this.Visible = false;
                        UpdateViewWithMainThread();
                    }
                    else
                    {
                        // Re-checks the tile only if it was hidden, so a visible tile is not
                        // redrawn for nothing.
                        if (!this.Visible) // 꺼져있으면
                        {
                            FSLogger.ErrorC("Check Visible. %s1", tileData.ProgramName);
                            CheckVisibleAndUpdateView(tmpCurrentChannel);
                        }
                    }
                }
            }
        }

        public void OnBPIEvent(BPIEvent e)
        {
            switch (e)
            {
                case BPIEvent.ManualLockDone:
                    FSParallelThread.Task(o =>
                    {
                        if (tileData.UpdateManualLock())
                        {
                            UpdateViewWithMainThread(FSEventManager.Priority.HIGH);
                        }
                        return null;
                    });
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Channel list 변경시에 처리
        /// Butler에서 preview가 재구성된 이후, preview action data로 채널 검색하여 
        /// 찾으면 valid, 못찾으면 invalid 처리
        /// 채널 insert 한 후 preview 재구성하여 항상 대상 채널을 찾아 동작하도록 함
        /// </summary>
        /// <param name="args"></param>
        public void OnServiceListChanged(ServiceListChangedEventArgs args)
        {
            if (tileData.SourceType != SourceType.TV)
                return;

            FSParallelThread.Task(o =>
            {
                //Butler(Core/ex GetPreviewData)에서 Reconfig data를 직접 호출하여, 이벤트 처리 시점에 this 내부의 데이터가 이전 상태의 데이터일 수 있음.
                bool needUpdateView = (this.tileData as RecommendedPIGData)?.UpdateChannelInfo() ?? false;
                // Uses |= so that both the channel refresh and the visibility check always run,
                // even when the first one already asks for a redraw.
                needUpdateView |= this.UpdateVisible();
                if (needUpdateView)
                    UpdateViewWithMainThread();
                return null;
            });
        }

        public void OnChangeValue(string key, Object value)
        {
            if (key == "RecentSourceInfo" && tileData.SourceType == SourceType.TV)
            {
                CheckVisibleAndUpdateView();
            }
        }

        public void OnChangeValue(Vdb.StringKey key, string value)
        {
        }

        public void OnChangeValue(Vdb.IntegerKey key, int value)
        {
        }


        #region Ext APIs

        /// <summary>
        /// Rating lock event 처리: 동영상 이외
        /// </summary>
        public void UpdateRatingLock()
        {
            //obj 체크 외부에서 하여 null이면 Reconfig_Data 재구성
            FSParallelThread.Task(o =>
            {
                if ((this.tileData as RecommendedPIGData)?.UpdateRatingLock() ?? false)
                {
                    FSLogger.DebugC("[%s1] update ui", tileData.ProgramName + "/" + tileData.ChannelName);
                    UpdateViewWithMainThread();
                }
                return null;
            });
        }

        /// <summary>
        /// IP control type event 처리
        /// recommended TVPlus는 IP control이 enable 되어 있지 않는 걸로 판단
        /// </summary>
        /// <param name="ipControlType"></param>
        public void UpdateIPControlType(string ipControlType)
        {
            // TVPlus recommended tiles never have IP control enabled, so IP control events are
            // ignored for them.
            if (tileData.IsTVPlus)
            {
                return;
            }

            if (!CheckIPControlType(ipControlType))
            {
                return;
            }

            //background
            FSParallelThread.Task(o =>
            {
                FSLogger.DebugC("[%s1] update", tileData.ProgramName + "/" + tileData.ChannelName);
                UpdateTileData();
                UpdateViewWithMainThread();
                return null;
            });
        }

        /// <summary>
        /// Source Data Current 값 변경시 동작
        /// </summary>
        /// <param name="curServiceID">변경된 채널의 ID, MbrIndex는 null로 설정</param>
        public void OnCurrentChannelChanged(string curServiceID)
        {
            if (tileData.SourceType != SourceType.TV)
                return;

            // While home is showing, visibility follows the recent channel instead, so
            // current-channel events are ignored.
            if (LiveTVUtil.IsHomeShowState())
            {
                return;
            }

            FSLogger.DebugC("Check tile visibility. curServiceID: %s1", curServiceID);
            CheckVisibleAndUpdateView(curServiceID);
        }

        public bool UpdateTileData()
        {
            bool needUpdateView = (this.tileData as RecommendedPIGData)?.UpdateByPreviewData(InstanceID) ?? false;
            // Visibility is checked after the preview data has been refreshed, so the
            // channel-exist check uses the new ActionData.
            needUpdateView |= this.UpdateVisible();

            return needUpdateView;
        }
        #endregion

        #region Protected Functions

        protected override void RegisterEvent()
        {
            base.RegisterEvent();

            BPIFactory.GetInstance().RegisterEvent(this);
            Singleton<TVServiceManager>.GetInstance().RegisterServiceListChangedHandler(this);
            // The delegate is kept in a field so that the very same instance can be passed to
            // UnregisterEventHandler later.
            delegateSourceListChangedEvent = new SourceManager.SourceListChangedEvent(OnSourceListChangedEvent);
            SourceManager.GetInstance().RegisterEventHandler(delegateSourceListChangedEvent);
            Singleton<Vdb>.GetInstance().RegisterListener("RecentSourceInfo", this);

            delegateCurrentChannelChanged = new CurrentChannelChanged(OnCurrentChannelChanged);
            Singleton<CurrentChannelChecker>.GetInstance().RegisterEventHandler(delegateCurrentChannelChanged);
            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.IS_DO_NOT_DISTURB_MODE, this);
        }

        protected override void UnregisterEvent()
        {
            base.UnregisterEvent();

            BPIFactory.GetInstance().UnregisterEvent(this);
            Singleton<TVServiceManager>.GetInstance().UnregisterServiceListChangedHandler(this);
            Singleton<Vdb>.GetInstance().UnregisterListener("RecentSourceInfo", this);
            SourceManager.GetInstance().UnregisterEventHandler(delegateSourceListChangedEvent);
            delegateSourceListChangedEvent = null;

            Singleton<CurrentChannelChecker>.GetInstance().UnregisterEventHandler(delegateCurrentChannelChanged);
            delegateCurrentChannelChanged = null;
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.IS_DO_NOT_DISTURB_MODE, this);
        }

        protected override void SetTVPlusCaller(bool autoTune)
        {
            if (tileData.IsTVPlus)
            {
                FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.TVPLUS_CALLER, autoTune ? "eden_on_now_auto" : "eden_on_now_click");
            }
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// IPControl type이 다르면 재구성 함.
        /// Case 1. IP + HTTP
        /// Case 2. MBR + HTTP
        /// Case 3. RF + ??? : 이 경우는, UpdateIPControlType 이벤트가 발생하는 대신 Vdb의 SourceInfo가 업데이트 됨
        /// 
        /// ActionType의 None은 고려하지 않음. 왜냐하면 None 타입은 어떤 IPControlType 에 대해서도 재구성이 필요 없기 때문임
        /// </summary>
        private bool CheckIPControlType(string ipControl)
        {
            switch (ipControl)
            {
                case "RF":
                    return (tileData.ActionType == ActionType.MbrRequest || tileData.ActionType == ActionType.HttpRequest) ? true : false;
                case "MBR":
                    return (tileData.ActionType == ActionType.None || tileData.ActionType == ActionType.HttpRequest) ? true : false;
                case "IP":
                    return (tileData.ActionType == ActionType.None || tileData.ActionType == ActionType.MbrRequest) ? true : false;
                default:
                    return false;
            }
        }

        /// <summary>
        /// 컨텐츠 동작을 실행함
        /// rating lock 된 것은 full screen만 실행하므로 콜 체인이 끊겨있어서, 중복적인 code가 존재함
        /// </summary>
        private bool SelectContent()
        {
            FSLogger.InfoC("[%s5] ActionType: %s1, Source: %s2/%s3, isTVPlus: %s4",
                FSLogger.GetEnumName(tileData.ActionType), FSLogger.GetEnumName(tileData.SourceType), FSLogger.GetEnumName(tileData.MbrIndex),
                tileData.IsTVPlus ? "T" : "F", tileData.ActionData);

            //Full screen 실행 조건 - ADBL
            //1. 아이템 클릭시 타겟 창에 full screen이 실행
            //2. 아이템 클릭시 현재 창이 다른 컨텐츠 full screen 실행 상태
            //3. Home dashboard 상태
            if (!LiveTVUtil.IsCurrentFullScreen())
            {
                FSLogger.ErrorC("SKip to select [%s1|%s2]. current full screen app is not Home", FSLogger.GetEnumName(tileData.SourceType), tileData.ActionData);
                return false;
            }

            //TVPlus의 경우 tv mode change and wait
            if (tileData.IsTVPlus && tileData.HasValidActionPlayUrl())
            {
                TVServiceManager svcMgr = Singleton<TVServiceManager>.GetInstance();
                if (svcMgr.GetServiceData(tileData.ActionData) == null)
                {
                    FSLogger.InfoC("%s1 is not exist in current tvmode. Need to change tvMode", tileData.ActionData);
                    LiveTVUtil.CheckAndChangeTvModeForLiveTV(ParamSource.TVPlus, null);
                }
            }

            // The channel ID is passed to ChangeSource only for ActionType.None. MBR and HTTP
            // tiles tune through the action that follows.
            LaunchHelper.ChangeSource(tileData.SourceType, (int)tileData.MbrIndex, tileData.IsTVPlus,
                tileData.ActionType == ActionType.None ? tileData.ActionData : null);

            //2. 이 전에 액션을 실행
            if (tileData.HasValidActionPlayUrl())
            {
                switch (tileData.ActionType)
                {
                    case ActionType.MbrRequest:
                        LiveTVUtil.DecodeChToMajorMinor(tileData.ActionData, out int major, out int minor);
                        // A negative minor, meaning the channel has no minor part, is sent to the
                        // set-top box as 0.
                        minor = minor < 0 ? 0 : minor;
                        Singleton<MbrManager>.GetInstance().SendSTBChannelKey(tileData.SourceType, major, minor);
                        break;

                    case ActionType.HttpRequest:
                        LaunchHelper.DoHttpRequestAsync(tileData.ActionData);
                        break;

                    default:
                        break;
                }
            }

            return true;
        }

        /// <summary>
        /// SourceList changed event
        /// MBR change event 처리: RF/MBR only in recommended pig
        /// </summary>
        /// <param name="sender">SourceManager의 object</param>
        /// <param name="e">SourceListChange에서 인자로 넘어오는 내용이 변경된 리스트</param>
        private void OnSourceListChangedEvent(object sender, Tizen.TV.Service.CoBA.Core.Manager.SourceListChangedEventArgs e)
        {
            // TV tiles follow channel-list and current-channel events instead, so only RF/MBR
            // source tiles react to source list changes here.
            if (tileData.SourceType == SourceType.TV)
                return;

            var sourceID = LiveTVUtil.GetSourceIDForSourceManager(tileData.SourceType, (int)tileData.MbrIndex);
            // Skips the rebuild only when this source's ID is in neither the MBR-changed list nor
            // the modified list and the MbrIndex is already known. A tile whose MbrIndex is still
            // Unknown is always rebuilt, so a set-top box that is just being configured can still
            // fill in its data.
            if (e.mbrChangedList.Where(item => item.Key == sourceID).FirstOrDefault().Key == null &&
                e.modifiedList.Contains(sourceID) == false &&
                tileData.MbrIndex != MbrIndex.Unknown)
            {
                return;
            }

            FSParallelThread.Task(o =>
            {
                //Core::SourceMgr의 SourceInfoChanged 내부에 Core::demander 처리가 먼저 오기 때문에 상탯값이 변경되지 전이라서 changed event 안 함
                if (UpdateTileData())
                {
                    FSLogger.DebugC(" SourceInfo is Updated! %s1", ID);
                    UpdateViewWithMainThread();
                }

                return null;
            });
        }

        /// <summary>
        /// Process event.
        /// 변경된 source 정보로 tile 정보(채널 정보, helper text 등 변경된 정보, 여기서는 채널 설정 정보만) 갱신한다
        /// 변경된 source 정보로 tile 상태 변경함
        /// </summary>
        /// <param name="checkChannelValidation">채널 유효성 체크 유무</param>
        /// <param name="curServiceID">현재 채널의 service ID, null 이면 내부에서 가져옴</param>
        /// <returns> visible change true/false </returns>
        private bool UpdateVisible(bool checkChannelValidation = true, string curServiceID = null)
        {
            bool visible = this.Visible;

            if (checkChannelValidation)
            {
                invalidChannel = !IsChannelExist();
                visible = !invalidChannel;
            }

            //채널 유효함 and PIG instance가 BV에 포함됨(tileData.SourceType == SourceType.TV)
            if (!invalidChannel && tileData.SourceType == SourceType.TV)
            {
                // While home is showing, the recent channel decides visibility. Otherwise the live
                // current channel does. In both cases the tile hides when its channel is the one
                // already being watched.
                if (LiveTVUtil.IsHomeShowState())
                {
                    visible = !LiveTVUtil.IsRecentChannel(tileData.SourceType, tileData.ActionData);
                }
                else
                {
                    // A null or empty curServiceID falls back to the cached current channel, so
                    // callers may pass nothing.
                    if (string.IsNullOrEmpty(curServiceID))
                    {
                        curServiceID = Singleton<CurrentChannelChecker>.GetInstance().GetCachedCurrentChannel();
                    }
                    visible = curServiceID != tileData.ActionData;
                }
            }

            if (this.Visible != visible)
            {
                FSLogger.InfoC("[%s1] Update Visible %s2 -> %s3",
                    tileData.ProgramName + "(" + tileData.ChannelName + ")",
                    this.Visible ? "T" : "F", visible ? "T" : "F");
                this.Visible = visible;
                return true;
            }

            return false;
        }

        //#65 서비스 삭제됨/유보됨/call sign 변경
        //서비스 삭제됨/유보됨/call sign 변경인 경우 채널 여부 판단
        private bool IsChannelExist()
        {
            // An app shown on the TV screen has no live channel behind it, so the tile is always
            // treated as invalid.
            if (tileData.SourceType == SourceType.OtherApp) // No livetv: APP on TV screen
            {
                return false;
            }

            if (tileData.SourceType == SourceType.TV) //Live TV:BV
            {
                // Until tv-service has written its ready marker, a lookup cannot be trusted.
                // Returning true keeps the tile from being hidden at boot.
                if (!File.Exists("/run/tvs_ready"))
                {
                    FSLogger.DebugC("tv-service not ready");
                    return true; //tv service not ready면 기존 값 사용한다.
                }

                if (string.IsNullOrEmpty(tileData.ActionData))
                {
                    FSLogger.ErrorC("%s1 action data is null or empty", ID);
                    return false;
                }

                TVServiceManager tvManager = Singleton<TVServiceManager>.GetInstance();
                if (tvManager.GetServiceData(tileData.ActionData) != null)
                {
                    FSLogger.DebugC("[ID:%s1 | ServiceID:%s2] is exist in current tvmode", ID, tileData.ActionData);
                    return true;
                }

                //ASD live is registered on full scan channel list
                if (tileData.IsTVPlus)
                {
                    using (ServiceData data = tvManager.FindService(tileData.ActionData))
                    {
                        if (data != null)
                        {
                            FSLogger.DebugC("[ID:%s1 | ServiceID:%s2] is exist in full scanned service list", ID, tileData.ActionData);
                            return true;
                        }
                    }
                }

                FSLogger.DebugC("[ID:%s1 | ServiceID:%s2] is not exist", ID, tileData.ActionData);
                return false;
            }

            //for currentchannel check, can pass the mbr check
            if (tileData.MbrIndex == MbrIndex.Unknown)
            {
                FSLogger.ErrorC("MbrIndex is invalide. %s1", ID);
                return false;
            }

            string sourceID = LiveTVUtil.GetSourceIDForSourceManager(tileData.SourceType, (int)tileData.MbrIndex);
            SourceManager.GetInstance().GetSourceInfo(sourceID, out SourceInfo info);
            if (info == null)
            {
                FSLogger.ErrorC("%s1 no source info. %s2", sourceID, ID);
                return false;
            }

            FSLogger.DebugC("%s1 is valid. %s2", sourceID, ID);
            return true;
        }

        //svc ready 이후 visible 아닐 때는 갱신 무시하므로, idle 이후 visible true가 되면 갱신함
        private void CheckVisibleAndUpdateView(string serviceID = null)
        {
            FSParallelThread.Task(o =>
            {
                // Skips channel validation and reuses the last result, so that a change of the
                // current channel only toggles the already-playing rule.
                if (UpdateVisible(false, serviceID))
                {
                    UpdateViewWithMainThread();
                }

                return null;
            });
        }
        #endregion

        #region KPI
        protected override void SendSelectKPI(KPIManager.PIGInfo info)
        {
            FSParallelThread.Task(o =>
            {
                try
                {
                    Singleton<Tizen.TV.Service.CoBA.Core.ContentKPIManager>.GetInstance().SendClickContent(this, info);
                }
                catch (Exception e)
                {
                    FSLogger.Error(e);
                };
                return null;
            });
        }

        protected override void MakePIGInfoForKPI(ref KPIManager.PIGInfo info)
        {
            SetTitle(ref info);
            SetChannelInfo(ref info);
            SetActionInfo(ref info);
        }
        #endregion
    }
}
