/*
 * Preview-channel tile whose tuning target comes from preview JSON stored per tile ID, not from
 * the instance ID alone. SetID lets the base parse Param, fetches the JSON, hands it to an
 * ImageManager, and maps its action_type and play URL to the launch action type and action data.
 * Since the base constructor calls SetID, that mapping is in place before the channel-change
 * strategy is chosen. It also reads the title, subtitle and an optional progress-bar window, which
 * callers check with HasProgressBar and IsProgressBarTimeOut and refresh with UpdateProgressBar.
 */
using System;
using System.Globalization;
using Tizen.TV.Broadcast.Pvr;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.ScreenOnScreen.MVPreviewData;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    public class CompPreviewChLiveTV : CompChBase
    {
        public const string CLASS_ID = "s/livetv.preview_ch.livetv";

        private UIDataPreviewCh  PreviewChData = null;
        private ImageManager     imageManager = null;

        private string Title;
        private string SubTitle;

        private bool IsProgress = false;
        private bool IsPlayable = false;
        /// <summary>
        /// Bounds of the progress-bar window, compared with LiveTVUtil.GetCurrentTimeStamp; zero
        /// when missing or unparsable.
        /// </summary>
        private long DisplayFrom = 0;
        private long DisplayUntil = 0;

        public CompPreviewChLiveTV(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
        }

        ~CompPreviewChLiveTV()
        {
            FSLogger.Debug("CompPreviewChLiveTV Destructor " + ID);
        }

        public override bool WantToFocus(ref int priority)
        {
            // NOTE: When multi-view launching, If each channel informations has a background worker,  
            //       multi-view launching delay. To avoid this, used WantToFocus of SpecialLayer.
            if (Param.GetExtraActionType() == ActionType.MultiviewRequest)
            {
                // The priority is forced to 0, and focus is decided by the shared multiview
                // preview state for the SRC layer, not by this tile.
                priority = 0;
                return MVPreviewWantToFocusManager.GetValue(PreviewLayerType.PreviewLayerSRC);
            }

            return base.WantToFocus(ref priority);
        }

        public override void SetID(string instanceID)
        {
            base.SetID(instanceID);

            PreviewManager pvw = new PreviewManager();
            string json = pvw.Data(Param.TileID);

            FSLogger.Info(Param.TileID + " - " + json);

            string path;
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.LIVETV_CH_ICON_PATH, out path);
            imageManager = new ImageManager(path, Param.TileID);
            imageManager.SetJson(json);

            // When this yields null, the action-type mapping and text fields are skipped, Param
            // keeps what the base parsed, and the element is still built with the null data.
            PreviewChData = LiveTVUtil.DeserializeJson<UIDataPreviewCh>(json);
            if (PreviewChData != null)
            {
                // An action_type not listed here leaves the parsed LaunchActionType and ActionData
                // unchanged. Only TUNER_REQUEST extracts a field, serviceId, from the play URL
                // JSON; the others pass the URL as is.
                switch (PreviewChData.action_type)
                {
                    case "TUNER_REQUEST":
                        Param.LaunchActionType = ActionType.TunnerRequest;
                        Param.ActionData = LiveTVUtil.GetJsonValue(PreviewChData.action_play_url, "serviceId");
                        break;
                    case "MBR_REQUEST":
                        Param.LaunchActionType = ActionType.MbrRequest;
                        Param.ActionData = PreviewChData.action_play_url;
                        break;
                    case "HTTP_REQUEST":
                        Param.LaunchActionType = ActionType.HttpRequest;
                        Param.ActionData = PreviewChData.action_play_url;
                        break;
                    case "RVU_REQUEST":
                        Param.LaunchActionType = ActionType.RvuRequest;
                        Param.ActionData = PreviewChData.action_play_url;
                        break;
                }

                // NOTE: ActionType override
                ActionType at = Param.GetExtraActionType();
                if (at != ActionType.Unknown)
                {
                    Param.LaunchActionType = at;
                }
                
                Title = PreviewChData.title;
                SubTitle = PreviewChData.subtitle;

                // check has progress bar 
                if (PreviewChData.extension != null)
                {
                    // Only the exact string "1" counts as true.
                    IsProgress = PreviewChData.extension.is_progress == "1" ? true : false;
                    IsPlayable = PreviewChData.extension.is_playable == "1" ? true : false;
                    // A null value becomes "0" and a failed TryParse also writes 0, so a missing
                    // window runs from 0 to 0.
                    Int64.TryParse(PreviewChData.extension.display_from ?? "0", NumberStyles.Any, CultureInfo.InvariantCulture, out DisplayFrom);
                    Int64.TryParse(PreviewChData.extension.display_until ?? "0", NumberStyles.Any, CultureInfo.InvariantCulture, out DisplayUntil);
                }

                FSLogger.Debug("[LiveTV] Preview Channel " + ID);
                FSLogger.Debug("    - title:        " + PreviewChData.title);
                FSLogger.Debug("    - subtitle:     " + PreviewChData.subtitle);
                FSLogger.Debug("    - focused_icon: " + PreviewChData.focused_icon);
                FSLogger.Debug(string.Format("    - ActionType:   {0}/{1}", Param.LaunchActionType, PreviewChData.action_type));
                FSLogger.Debug("    - ActionData:   " + Param.ActionData);
                FSLogger.Debug(string.Format("    - IsPlayable:   {0}", IsPlayable));
                FSLogger.Debug(string.Format("    - IsProgress:   {0}", IsProgress));
                FSLogger.Debug(string.Format("    - DisplayFrom:  {0}", DisplayFrom));
                FSLogger.Debug(string.Format("    - DisPlayUntil: {0}", DisplayUntil));
            }

            this.Elements = new Element[]
            {
                new PreviewChElement(this, PreviewChData) // 채널
            };
            this.CurrentElement = this.Elements[0];
        }

        public bool HasProgressBar()
        {
            return IsProgress;
        }

        public bool IsProgressBarTimeOut()
        {
            // The window is inclusive: with DisplayFrom 100 and DisplayUntil 200, a current stamp
            // of 150 or 200 is not timed out and 250 is. With no window parsed, any stamp above 0
            // is timed out, and without a progress bar the result is false.
            if (IsProgress)
            {
                long cur = LiveTVUtil.GetCurrentTimeStamp();
                if (cur < DisplayFrom || cur > DisplayUntil)
                {
                    return true;
                }
            }
            return false;
        }

        public void UpdateProgressBar()
        {
            // Refreshes the element before the item, the same order CompDefaultCh uses.
            this.CurrentElement.Update();
            UpdateItem();
        }

        public override string AcceleratorInfo()
        {
            // A null title or subtitle becomes empty text in the concatenation.
            return Param.TileID + "," + Title + "," + SubTitle;
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            // Factory with the (parent, instanceId) shape used to create this component.
            return new CompPreviewChLiveTV(parent, instanceId);
        }
    }
}
