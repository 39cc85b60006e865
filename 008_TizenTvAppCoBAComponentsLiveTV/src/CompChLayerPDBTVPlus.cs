/*
 * Drives a channel layer whose content comes from the preview database and the TV service list.
 * SetID installs the cached control and registers the layer for content-status and service-list
 * events, and OnExit removes those registrations. For the multiview action type, both also use
 * previewPackageID, which only DumpLiveTVParameter sets. Updates from either source queue a
 * low-priority layer reload, and a preview update for the package also re-selects the recommended
 * section. The title is a fixed resource string for multiview and otherwise the section's title
 * resolved through resources.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    public class CompChLayerPDBTVPlus : CompChLayerBase, IContentStatusListener, ITitleUpdate, IServiceListChangedListener
    {
        public const string CLASS_ID = "s/livetv.ch_layer.pdb_tvplus";

        /// <summary>
        /// Delay value passed to the reload timer created in Run.
        /// </summary>
        private static readonly uint TIMER_DELAY = 500;

        /// <summary>
        /// Set to "tvplus" only by DumpLiveTVParameter, and only for the multiview action type.
        /// Otherwise it stays null, which turns off the multiview registrations in SetID and
        /// OnExit.
        /// </summary>
        private string previewPackageID = null;

        public CompChLayerPDBTVPlus(Component parent, string instanceId)
            : base(parent, CLASS_ID, instanceId)
        {

        }

        ~CompChLayerPDBTVPlus()
        {
            FSLogger.Debug("CompChLayerPDBTVPlus Destructor " + ID);
        }

        public override void OnExit()
        {
            base.OnExit();
            PreviewManager preview = new PreviewManager();
            // Mirrors the multiview registration in SetID, so the package listener and the
            // essential-list entry are released together.
            if (!string.IsNullOrEmpty(previewPackageID) && Param.GetExtraActionType() == ActionType.MultiviewRequest)
            {
                preview.UnregisterContentStatusListener(this, previewPackageID);
                preview.RemoveEssentialList(previewPackageID);
            }
            // Unregisters the section listener without the empty check that SetID uses when
            // registering it.
            preview.UnregisterContentStatusListener(this, Param.SectionID);
            Singleton<TVServiceManager>.GetInstance().UnregisterServiceListChangedHandler(this);
        }

        public override void SetID(string instanceID)
        {
            base.SetID(instanceID);

            // The control and its cache are created anew every time the ID is set.
            m_control = new ComponentControl(this, new CacheChLayerPDBTVPlus(this));

            PreviewManager preview = new PreviewManager();
            if (!string.IsNullOrEmpty(Param.SectionID))
            {
                preview.RegisterContentStatusListener(this, Param.SectionID);
            }
            Singleton<TVServiceManager>.GetInstance().RegisterServiceListChangedHandler(this);

            // previewPackageID is assigned only in DumpLiveTVParameter, so this branch takes
            // effect only if that method ran before SetID.
            if (!string.IsNullOrEmpty(previewPackageID) && Param.GetExtraActionType() == ActionType.MultiviewRequest)
            {
                preview.RegisterContentStatusListener(this, previewPackageID);
                preview.SetEssentialList(previewPackageID);
                // The update is requested after the listener is registered, so its notification
                // can reach OnUpdate.
                preview.Update(previewPackageID);
            }
        }

        protected override void DumpLiveTVParameter()
        {
            base.DumpLiveTVParameter();
            if (Param.GetExtraActionType() == ActionType.MultiviewRequest)
            {
                previewPackageID = "tvplus";
                // Runs after previewPackageID is set, so in multiview the section ID comes from
                // the package's children.
                SetRecommendedSectionID();
            }
            FSLogger.Debug("    - SectionID (" + Param.SectionID + ")");
        }

        /// <summary>
        /// Scans the package's children in order and takes the first whose JSON title equals
        /// COM_TV_SID_RECOMMENDED. For example, with children A, B and C where only B matches,
        /// SectionID becomes B. With no children or no match, SectionID keeps its previous value.
        /// </summary>
        private void SetRecommendedSectionID()
        {
            PreviewManager preview = new PreviewManager();
            string[] datas = preview.Childs("tvplus");
            if (datas == null || datas.Length == 0)
            {
                FSLogger.Error("[Sections] tvplus Count 0");
                return;
            }
            FSLogger.Error("[Sections] " + "tvplus" + " Count " + datas.Length);
            foreach (string data in datas)
            {
                string value = preview.Data(data);
                FSLogger.Debug("[" + data + "] " + value);

                string title = LiveTVUtil.GetJsonValue(value, "title");
                if (string.Equals(title, "COM_TV_SID_RECOMMENDED"))
                {
                    Param.SectionID = data;
                    break;
                }
            }
        }

        public override void Run(int syncCount = 0)
        {
            base.Run(syncCount);
            FSLogger.Debug("Run Start");

            try
            {
                // If creating the timer throws, the error is only logged and Run returns without
                // assigning ReloadTimer.
                ReloadTimer = BPIFactory.GetInstance().GetLibrary().GetTimer(TIMER_DELAY);
                ReloadTimer.SetHandler(this);
            }
            catch (global::System.Exception e)
            {
                FSLogger.Error("Can't create timer " + e.Message);
            }
        }

        public void OnServiceListChanged(ServiceListChangedEventArgs eventArgs)
        {
            FSLogger.Debug("[" + InstanceID + "] " + "ServiceCount: " + eventArgs.TotalServiceData);
            // The reload is posted as a low-priority event instead of running inside this
            // callback.
            FSEventManager.Send(OnReloadLayers, new FSEventManager.Object(null), FSEventManager.Priority.Low);
        }
        public void OnUpdate(string id)
        {
            FSLogger.Error("PreviewDB has been updated : UpdatedID: " + id + ", InstanceID: " + InstanceID);
            // Only an update for the multiview package re-picks the section. Every update,
            // matching or not, still queues a reload.
            if (id == previewPackageID)
            {
                SetRecommendedSectionID();
            }

            FSEventManager.Send(OnReloadLayers, new FSEventManager.Object(null), FSEventManager.Priority.Low);
        }

        public void UpdateTitleText()
        {
            // Does nothing unless the current element is a ChLayerElement.
            if (CurrentElement is ChLayerElement layerElement)
            {
                layerElement.UseSeperator = false;
                if (Param.GetExtraActionType() == ActionType.MultiviewRequest)
                {
                    layerElement.TitleText = GetMultiviewLayerTitle();
                }
                else
                {
                    layerElement.TitleText = GetLayerTitle();
                }
                FSLogger.Info($"Current Title Text: [{ID}] -> " + layerElement.TitleText);
            }
        }

        private string GetMultiviewLayerTitle()
        {
            // Fills the preview shortcut format string with the TVPLUS resource text.
            return string.Format(ResourcePreviewLayer.Text(ResourcePreviewLayer.TextType.ELEM_LAY_TXT_CH_PREVIEW_SHORT_CUTS_TVPLUS), ResourceLiveTV.Text(ResourceLiveTV.TextType.TVPLUS));
        }
        /// <summary>
        /// Resolves the section's JSON title key through the resource table and falls back to the
        /// raw key when no text is found, so key K with no resource text gives the title K. Returns
        /// an empty string when the section has no data or when any step throws.
        /// </summary>
        private string GetLayerTitle()
        {
            string title = "";
            try
            {
                PreviewManager preview = new PreviewManager();
                string value = preview.Data(Param.SectionID);
                if (value != null)
                {
                    string titleKey = LiveTVUtil.GetJsonValue(value, "title");
                    if (titleKey == null)
                    {
                        titleKey = "";
                    }
                    string titleText = ResourceHelper.Text(titleKey);
                    FSLogger.Debug("sid [" + titleKey + "], text [" + titleText + "]");
                    if (string.IsNullOrEmpty(titleText))
                    {
                        title = titleKey;
                    }
                    else
                    {
                        title = titleText;
                    }
                }
            }
            catch (global::System.Exception e)
            {
                FSLogger.Error("Invalid section title. " + ID + ", " + e.Message);
            }
            return title;
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompChLayerPDBTVPlus(parent, instanceId);
        }
    }
}
