/*
 * Preview tile component for a TV Plus channel. On SetID it loads the tile's stored preview JSON
 * by tile ID, deserializes it into the tile UI data and derives the launch action. A deeplink in
 * extra_data replaces the tune request with an SLive launch. It also looks up the channel number
 * from TV service and wraps the data in a PreviewChElement. Before tuning, it sets the LiveTV app
 * index config; AcceleratorInfo reports the action data and the title.
 */
using System;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Common;


namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
  public class CompPreviewChTVPlus : CompChBase
    {
        //static
        public const string CLASS_ID = "s/livetv.preview_ch.tvplus";
        //instance

        private string Title = null;
        /// <summary>
        /// Given this tile's JSON in SetID so it can manage the tile's images under the "tvplus"
        /// group.
        /// </summary>
        private ImageManager imageManager = null;
        /// <summary>
        /// Holds the deserialized tile data, or an empty object when parsing fails, so the element
        /// always has data to render.
        /// </summary>
        private UIDataPreviewCh PreviewChData = null;
        private string TvPlusDeeplink = null;

        public CompPreviewChTVPlus(Component parent, string instanceId)
            : base(parent, CLASS_ID, instanceId)
        {
        }

        ~CompPreviewChTVPlus()
        {
            FSLogger.Debug("CompPreviewChTVPlus Destructor " + this.ID);
        }

        /// <summary>
        /// When the request comes from multiview, priority is forced to 0 and the multiview
        /// manager's TVPLUS setting decides whether to focus; other cases use the base rule.
        /// </summary>
        public override bool WantToFocus(ref int priority)
        {
            if (Param.GetExtraActionType() == ActionType.MultiviewRequest)
            {
                // avoid String menu when input source is tvplus and from multiview.
                priority = 0;
                return Tizen.TV.ScreenOnScreen.MVPreviewData.MVPreviewWantToFocusManager.GetValue(Tizen.TV.ScreenOnScreen.MVPreviewData.PreviewLayerType.TVPLUS);
            }
            else
            {
                return base.WantToFocus(ref priority);
            }
        }

        public override void SetID(string instanceID)
        {
            // The base SetID parses Param first; everything below reads Param.TileID and writes
            // back into Param.
            base.SetID(instanceID);

            //PreviewCh
            PreviewManager previewManager = new PreviewManager();

            string data = previewManager.Data(Param.TileID);
            FSLogger.Info(Param.TileID + " - " + data);

            imageManager = new ImageManager("tvplus", Param.TileID);
            imageManager.SetJson(data);

            PreviewChData = LiveTVUtil.DeserializeJson<UIDataPreviewCh>(data);
            if (PreviewChData != null)
            {
                // Title is taken before the trimming below, so AcceleratorInfo uses the untrimmed
                // title.
                Title = PreviewChData.title;
                Param.ActionData = PreviewChData.action_play_url;
                // A known extra action type takes priority; otherwise the tile defaults to a tuner
                // request.
                Param.LaunchActionType = Param.GetExtraActionType() != ActionType.Unknown ? Param.GetExtraActionType() : ActionType.TunnerRequest;
                //M2501062809
                TvPlusDeeplink = PreviewChData.extra_data;
                //tvplustuner.extradata include deeplink URL when is tv plus and another channel than denotest
                if (!string.IsNullOrEmpty(TvPlusDeeplink))
                {
                    // A non-empty extra_data deeplink overrides both the action type and the
                    // action data set above.
                    Param.LaunchActionType = ActionType.SLive;
                    Param.ActionData = TvPlusDeeplink;
                }

                //Tile UI set default extension
                PreviewChData.extension = new UIDataPreviewCh.Extension();
                PreviewChData.extension.is_playable = "0";
                PreviewChData.extension.is_progress = "0";

                if(PreviewChData.title != null)
                {
                    PreviewChData.title = PreviewChData.title.Trim();
                }

                if(PreviewChData.subtitle != null)
                {
                    PreviewChData.subtitle= PreviewChData.subtitle.Trim();
                }

                PreviewChData.is_tvplus = true;

                // ActionData is looked up as a service ID. When a deeplink was applied, the lookup
                // uses the deeplink text, and channel_number is left as deserialized if nothing is
                // found.
                if (Param.ActionData != null)
                {
                    Tizen.TV.Broadcast.TVService.Types.ServiceData serviceInfo =
                    Singleton<Tizen.TV.Service.CoBA.Core.Manager.TVServiceManager>.GetInstance().GetServiceData(Param.ActionData);
                    if (serviceInfo != null)
                    {
                        PreviewChData.channel_number = serviceInfo.GetMajor().ToString();
                    }
                }


                FSLogger.Info("[LiveTV] Preview Channel " + ID);
                FSLogger.Info("    - title:        " + PreviewChData.title);
                FSLogger.Info("    - focused_icon: " + PreviewChData.focused_icon);
                FSLogger.Info("    - is_playable:  " + PreviewChData.extension.is_playable);
                FSLogger.Info("    - is_progress:  " + PreviewChData.extension.is_progress);
                FSLogger.Info(string.Format("    - ActionType:   {0}/{1}", Param.LaunchActionType, PreviewChData.action_type));
                FSLogger.Info("    - ActionData:   " + Param.ActionData);
                FSLogger.Info(string.Format("    - is_tvplus:        {0}", PreviewChData.is_tvplus));
                FSLogger.Info("    - channel_number:   " + PreviewChData.channel_number);
                FSLogger.Info("    - TvPlusDeeplink:   " + TvPlusDeeplink);
            }
            else
            {
                FSLogger.Error("Can't parse preview db tile data. set to empty object.");
                // On parse failure, Title, ActionData and the launch type keep their earlier
                // values.
                PreviewChData = new UIDataPreviewCh();
            }

            Elements = new Element[] { new PreviewChElement(this, PreviewChData) };
            CurrentElement = Elements[0];
        }

        //M2106111227 : seperate the content based on app idx
        protected override bool TuneChannel()
        {
            // The app index is set before the base tune runs, so the tune is recorded against
            // "eden-preview".
            FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.LIVETV_APP_IDX, "eden-preview");
            return base.TuneChannel();
        }

        public override string AcceleratorInfo()
        {
            // Format is "TVPLUS-<ActionData>,<Title>,", e.g. "TVPLUS-42,News,"; null parts become
            // empty.
            return "TVPLUS-" + Param.ActionData + "," + Title + ",";
        }

        public new static Component Alloc(Component parent, string instanceId)
        {
            // Factory with the same signature as the base Alloc; the "new" modifier hides the base
            // method.
            return new CompPreviewChTVPlus(parent, instanceId);
        }
    }
}
