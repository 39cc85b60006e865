/*
 * Drives a live TV channel layer whose content comes from the preview database. SetID creates the
 * control with its cache and registers listeners, which OnExit releases. It also subscribes to RF
 * service list changes or, for multiview requests, source list changes. For multiview requests,
 * the section ID is derived: UpdatePreviewPackageID binds the layer to the preview package, and
 * SetOnNowSectionID picks that package's "On Now" child section. Service list changes and preview
 * DB updates post OnReloadLayers through FSEventManager instead of reloading inline. Run creates
 * the reload timer and a periodic tile timer, whose callback posts OnUpdateTiles to refresh or
 * reload progress-bar tiles.
 */
using System;

using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;


namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    public class CompChLayerPDBLiveTV : CompChLayerBase, IContentStatusListener, ITitleUpdate, IParameterUpdate, IServiceListChangedListener
    {
        /// <summary>
        /// The new modifier hides the base CLASS_ID; this value is what the constructor hands to
        /// the base class.
        /// </summary>
        public new const string CLASS_ID = "s/livetv.ch_layer.pdb_livetv";

        /// <summary>
        /// Delay passed to GetTimer when Run creates ReloadTimer.
        /// </summary>
        static readonly uint TIMER_DELAY = 500;

        /// <summary>
        /// Package whose content status listener and essential list are currently held. It is
        /// changed only by UpdatePreviewPackageID and stays null until a multiview binding
        /// succeeds.
        /// </summary>
        string previewPackageID = null;
        /// <summary>
        /// Guards the SectionID listener so repeated register or unregister calls do nothing.
        /// </summary>
        bool IsContentStatusRegistered = false;

        // Timer
        private class UpdateTimer : ITimer
        {
            public const int CHANNEL_UPDATE_INTERVAL = 60000;

            private CompChLayerPDBLiveTV parent = null;

            private CSTimer updateTimer = null;

            /// <summary>
            /// The timer starts as soon as this object is constructed, so Destroy must be called to
            /// stop the periodic callbacks.
            /// </summary>
            public UpdateTimer(CompChLayerPDBLiveTV parentComp)
            {
                this.parent = parentComp;

                FSLogger.Info("Starting channel update timer [" + parent.ID + "]" +
                              " Inverval: " + CHANNEL_UPDATE_INTERVAL);

                this.updateTimer = BPIFactory.GetInstance().GetLibrary().GetTimer((uint)CHANNEL_UPDATE_INTERVAL);
                this.updateTimer.SetHandler(this);
                this.updateTimer.Start();
            }

            ~UpdateTimer()
            {
                FSLogger.Info("Stop channel update timer [" + parent.ID + "]");
            }

            public void Destroy()
            {
                if (this.updateTimer != null)
                {
                    // The field is cleared after stopping so that a second Destroy call does
                    // nothing.
                    this.updateTimer.Stop(true);
                    this.updateTimer = null;
                }
            }

            /// <summary>
            /// Tiles are not touched here; OnUpdateTiles is posted to FSEventManager at normal
            /// priority and runs from there.
            /// </summary>
            public Boolean OnTimer()
            {
                FSLogger.Info("Send Event to update the progress bar on the preivew channel [" + parent.ID + "].");
                FSEventManager.Object eventObj = new FSEventManager.Object(null);
                FSEventManager.Send<FSEventManager.Object>(parent.OnUpdateTiles, eventObj, FSEventManager.Priority.Normal);

                return true;
            }
        }

        private UpdateTimer tileUpdateTimer = null;

        /// <summary>
        /// The delegate instance is kept so that OnExit can unregister the same object that SetID
        /// registered.
        /// </summary>
        private SourceManager.SourceListChangedEvent delegateSourceListChangedEvent = null;


        public CompChLayerPDBLiveTV(Component parent, string instanceId) :
            base(parent, CompChLayerPDBLiveTV.CLASS_ID, instanceId)
        {
        }

        ~CompChLayerPDBLiveTV()
        {
            FSLogger.Debug("CompChLayerPDBLiveTV Destructor " + ID);
        }

        /// <summary>
        /// Releases, in turn, the essential list (multiview only), the SectionID listener, the RF
        /// service-list handler or the multiview source-list handler, and the tile timer. Each step
        /// uses the same condition that guarded its registration.
        /// </summary>
        public override void OnExit()
        {
            base.OnExit();

            if (!string.IsNullOrEmpty(previewPackageID) && Param.GetExtraActionType() == ActionType.MultiviewRequest)
            {
                PreviewManager pm = new PreviewManager();
                pm.UnregisterContentStatusListener(this, previewPackageID);
                pm.RemoveEssentialList(previewPackageID);
            }

            UnRegisterPreviewManagerEvent();

            if (Param.Source == ParamSource.RF)
            {
                Singleton<TVServiceManager>.GetInstance().UnregisterServiceListChangedHandler(this);
            }
            else if (Param.GetExtraActionType() == ActionType.MultiviewRequest)
            {
                SourceManager.GetInstance().UnregisterEventHandler(delegateSourceListChangedEvent);
                delegateSourceListChangedEvent = null;
            }

            tileUpdateTimer?.Destroy();
            tileUpdateTimer = null;
        }

        public override void SetID(string instanceID)
        {
            base.SetID(instanceID);

            // Each SetID call replaces the control, pairing this component with a
            // CacheChLayerPDBLiveTV that supplies its child items.
            m_control = new ComponentControl(this, new CacheChLayerPDBLiveTV(this));

            RegisterPreviewManagerEvent();

            // RF sources follow service list changes, and other multiview sources follow source
            // list changes. Any other source gets neither handler.
            if (Param.Source == ParamSource.RF)
            {
                Singleton<TVServiceManager>.GetInstance().RegisterServiceListChangedHandler(this);
            }
            else if (Param.GetExtraActionType() == ActionType.MultiviewRequest)
            {
                delegateSourceListChangedEvent = new SourceManager.SourceListChangedEvent(OnSourceListChangedEvent);
                SourceManager.GetInstance().RegisterEventHandler(delegateSourceListChangedEvent, false);
            }
        }

        protected override void DumpLiveTVParameter()
        {
            base.DumpLiveTVParameter();

            // For multiview requests, the section ID is replaced by the On Now child of the bound
            // preview package, but only when the bound package has changed.
            if (Param.GetExtraActionType() == ActionType.MultiviewRequest)
            {
                if (UpdatePreviewPackageID())
                {
                    SetOnNowSectionID();
                }
            }

            FSLogger.Debug("    - SectionID (" + Param.SectionID + ")");
        }

        /// <summary>
        /// Returns true only when the bound preview app ID is non-empty and differs from the
        /// current one. In that case it drops the old package's listener and essential list, takes
        /// the new ones, and calls Update. For example, current "A" and bound "B" swap A for B and
        /// return true; binding "B" again returns false. An empty bound ID returns false and keeps
        /// the old package.
        /// </summary>
        bool UpdatePreviewPackageID()
        {
            FuncService funcService;
            ChannelService chService;
            string previewDBAppID;

            LiveTVLayer.GetBindedService(Param, out funcService, out chService, out previewDBAppID);

            if (string.IsNullOrEmpty(previewDBAppID))
            {
                FSLogger.Error("previewDBAppID is null or empty. Can't get preview data");
                return false;
            }
            else if (this.previewPackageID != previewDBAppID)
            {
                FSLogger.Debug(this.previewPackageID + " -> " + previewDBAppID);
                PreviewManager preview = new PreviewManager();

                if (!string.IsNullOrEmpty(previewPackageID))
                {
                    preview.UnregisterContentStatusListener(this, previewPackageID);
                    preview.RemoveEssentialList(previewPackageID);
                }

                previewPackageID = previewDBAppID;

                if (!string.IsNullOrEmpty(previewPackageID))
                {
                    preview.RegisterContentStatusListener(this, previewPackageID);
                    preview.SetEssentialList(previewPackageID);
                }
                
                preview.Update(previewPackageID);
                FSLogger.Debug("Update Sucess");

                return true;
            }

            FSLogger.Debug("previewPackageID[" + this.previewPackageID + "]");
            return false;
        }


        /// <summary>
        /// Walks the package's children in order and sets SectionID to the first one whose JSON
        /// title equals COM_TV_SID_ON_NOW exactly. If there are no children or none match,
        /// SectionID is left as it was.
        /// </summary>
        void SetOnNowSectionID()
        {
            // Get Preview DB childs count
            PreviewManager preview = new PreviewManager();
            string[] childs = preview.Childs(previewPackageID);

            if (childs == null || childs.Length == 0)
            {
                FSLogger.Error("[Sections] " + previewPackageID + " Count 0");
            }
            else
            {
                FSLogger.Error(string.Format("[Sections] {0} Count {1}", previewPackageID, childs.Length));
                foreach (string childId in childs)
                {
                    string str = preview.Data(childId);
                    FSLogger.Debug("[" + childId + "] " + str);

                    string title = LiveTVUtil.GetJsonValue(str, "title");
                    if (string.Equals(title, "COM_TV_SID_ON_NOW"))
                    {
                        Param.SectionID = childId;
                        break;
                    }
                }
            }
        }

        public override void Run(int syncCount = 0)
        {
            base.Run(syncCount);

            FSLogger.Debug("Run Start");

            try
            {
                // ReloadTimer only gets its handler here; it is not started in Run.
                ReloadTimer = BPIFactory.GetInstance().GetLibrary().GetTimer(CompChLayerPDBLiveTV.TIMER_DELAY);
                ReloadTimer.SetHandler(this);

                this.tileUpdateTimer = new UpdateTimer(this);
            }
            catch (Exception ex)
            {
                FSLogger.Error("Can't create timer " + ex.Message);
            }
        }

        public void OnServiceListChanged(ServiceListChangedEventArgs eventArgs)
        {
            FSLogger.Debug(string.Format("[{0}] ServiceCount: {1}", InstanceID, eventArgs.TotalServiceData));
            // The reload is posted as an event rather than run on the caller's thread.
            FSEventManager.Send<FSEventManager.Object>(OnReloadLayers, new FSEventManager.Object(null), FSEventManager.Priority.Normal);
        }

        /**
         *  IContentStatusListener
         */
        public void OnUpdate(string id)
        {
            FSLogger.Error("PreviewDB has been updated : Updated ID: " + id + ", InstanceID: " + InstanceID);

            // Only an update to the bound package re-picks the On Now section, but any updated ID
            // triggers a layer reload.
            if (id == this.previewPackageID)
            {
                SetOnNowSectionID();
            }

            FSEventManager.Send<FSEventManager.Object>(OnReloadLayers, new FSEventManager.Object(null), FSEventManager.Priority.Normal);
        }

        private void OnSourceListChangedEvent(object sender, SourceListChangedEventArgs e)
        {
            // The source ID is built from Source, HdmiPort and MbrIndex. The element and item are
            // refreshed only when that ID appears in modifiedList.
            string SourceID = LiveTVUtil.GetSourceIDForSourceManager(Param.Source, Param.HdmiPort, Param.MbrIndex);
            FSLogger.Debug(SourceID ?? "");

            if (e.modifiedList.Contains(SourceID))
            {
                FSLogger.Debug(this.ID + " is modified");
                UpdateElements();
                UpdateItem();
            }
        }

        private void RegisterPreviewManagerEvent()
        {
            // Registers only for RF or HDMI sources with a non-empty SectionID. The flag prevents
            // a second registration.
            if (IsContentStatusRegistered == false 
                && (Param.Source == ParamSource.RF || Param.Source == ParamSource.HDMI)
                && string.IsNullOrEmpty(Param.SectionID) == false)
            {
                PreviewManager preview = new PreviewManager();
                preview.RegisterContentStatusListener(this, Param.SectionID);

                IsContentStatusRegistered = true;
            }
        }

        private void UnRegisterPreviewManagerEvent()
        {
            if (IsContentStatusRegistered == true
                && (Param.Source == ParamSource.RF || Param.Source == ParamSource.HDMI)
                && string.IsNullOrEmpty(Param.SectionID) == false)
            {
                PreviewManager preview = new PreviewManager();
                preview.UnregisterContentStatusListener(this, Param.SectionID);

                IsContentStatusRegistered = false;
            }
        }

        /// <summary>
        /// Counts the CompPreviewChLiveTV children that have a progress bar and those whose bar has
        /// timed out. Any timeout reloads all children. Otherwise, if any bar exists, every preview
        /// tile's element and item are updated; with no bars, nothing happens. For example, three
        /// bars with one timed out gives a reload, while two bars with no timeout gives an update.
        /// </summary>
        private void OnUpdateTiles(FSEventManager.Object obj)
        {
            int progressTileCount = 0;
            int timeoutTileCount = 0;

            // m_control is created in SetID; the timer event returns early if it fires before
            // that.
            if (this.m_control == null)
            {
                FSLogger.Debug("m_conitrol of " + this.ID + " is null");
                return;
            }

            foreach (Component child in this.m_control.listComponent)
            {
                if (child is CompPreviewChLiveTV)
                {
                    CompPreviewChLiveTV tile = (CompPreviewChLiveTV)child;
                    if (tile.HasProgressBar())
                    {
                        progressTileCount++;
                    }

                    if (tile.IsProgressBarTimeOut())
                    {
                        timeoutTileCount++;
                    }
                }
            }

            FSLogger.Debug(string.Format("[{0}] ProgressTile {1}, TimeoutTile {2}", this.ID, progressTileCount, timeoutTileCount));

            if (timeoutTileCount > 0)
            {
                FSLogger.Debug("[" + this.ID + "] Reload children tiles.");
                this.ReloadChild();
            }
            else if (progressTileCount > 0)
            {
                FSLogger.Debug("[" + this.ID + "] Update children tiles.");

                // Every preview tile is updated here, not only those that have a progress bar.
                foreach (Component child in this.m_control.listComponent)
                {
                    if (child is CompPreviewChLiveTV)
                    {
                        child.CurrentElement.Update();
                        child.UpdateItem();
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing when the current element is not a ChLayerElement. Otherwise it clears the
        /// separator and sets the title from the source name for multiview requests, or from the
        /// section's title otherwise.
        /// </summary>
        public void UpdateTitleText()
        {
            ChLayerElement element = this.CurrentElement as ChLayerElement;
            if (element == null)
            {
                return;
            }

            element.UseSeperator = false;

            if (Param.GetExtraActionType() == ActionType.MultiviewRequest)
            {
                element.TitleText = GetMultiviewLayerTitle();
            }
            else
            {
                element.TitleText = GetLayerTitle();
            }

            FSLogger.Info("Current Title Text: [" + this.ID + "] -> " + element.TitleText);
        }

        private string GetMultiviewLayerTitle()
        {
            string sourceName = "";

            // RF uses the fixed TvInput text. Other sources use EditName, then DetectedName, then
            // an empty string, and the chosen name is placed into the FromSource format string.
            switch (Param.Source)
            {
                case ParamSource.RF:
                    {
                        sourceName = ResourceLiveTV.Text(ResourceLiveTV.TextType.TvInput);
                        break;
                    }
                default:
                    {
                        SourceInfo sourceInfo;

                        SourceManager.GetInstance().GetSourceInfo(LiveTVUtil.GetSourceIDForSourceManager(Param.Source, Param.HdmiPort, Param.MbrIndex), out sourceInfo);
                        if (sourceInfo != null)
                        {
                            sourceName = string.IsNullOrEmpty(sourceInfo.EditName) ? (string.IsNullOrEmpty(sourceInfo.DetectedName) ? "" : sourceInfo.DetectedName) : sourceInfo.EditName;
                        }
                        break;
                    }
            }

            return string.Format(ResourcePreviewLayer.Text(ResourcePreviewLayer.TextType.FromSource), sourceName);
        }

        /// <summary>
        /// Reads the section's JSON "title" and passes it to ResourceHelper.Text, falling back to
        /// the raw title when that lookup is empty. Missing section data or any exception yields an
        /// empty string.
        /// </summary>
        private string GetLayerTitle()
        {
            string title = "";

            try
            {
                PreviewManager preview = new PreviewManager();
                string sectionData = preview.Data(Param.SectionID);

                if (sectionData != null)
                {
                    string strSectionTitle = LiveTVUtil.GetJsonValue(sectionData, "title");
                    if (strSectionTitle == null)
                    {
                        strSectionTitle = "";
                    }

                    string textSectionTitle = ResourceHelper.Text(strSectionTitle);
                    FSLogger.Debug("sid [" + strSectionTitle + "], text [" + textSectionTitle + "]");

                    if (string.IsNullOrEmpty(textSectionTitle))
                    {
                        title = strSectionTitle;
                    }
                    else
                    {
                        title = textSectionTitle;
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.Error("Invalid section title. " + this.ID + ", " + e.Message);
            }

            return title;
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompChLayerPDBLiveTV(parent, instanceId);
        }

        /// <summary>
        /// Re-binds the package and re-picks the On Now section only on change. The result reports
        /// whether SectionID is non-empty, so an earlier value can make it true even when nothing
        /// changed.
        /// </summary>
        public Boolean UpdateLiveTVParam()
        {
            if (UpdatePreviewPackageID())
            {
                SetOnNowSectionID();
            }

            return !string.IsNullOrEmpty(Param.SectionID);
        }
    }
}
