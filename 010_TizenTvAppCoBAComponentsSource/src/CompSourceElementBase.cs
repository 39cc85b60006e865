/*
 * Builds and maintains the UI JSON for one input-source tile owned by a CompSourceBase entity,
 * along with its submenu and its current-source flag. The constructor checks the parent and
 * decides whether MultiView layer support applies, which turns the menu off. It then builds the
 * menu. Update chooses a preview tile or a launcher tile, patches the JSON for default focus and
 * MultiView, and then derives rawTitle and title from the result. The tile builders read the
 * icon-path fields that UpdateIconPath fills, so UpdateIconPath has to run before Update.
 * Current-source state comes either from the caller or from a CurrentSourceMonitor that is given
 * this element. OnCurrentSourceChanged then rebuilds the tile and pushes it to the parent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;
using Tizen.TV.Service.CoBA.BPI;
using MenuItem = Tizen.TV.Service.CoBA.BPI.MenuItem;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Manager;
using static Tizen.Tv.App.CoBA.Components.Source.ResourceSource;
using System.Linq;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    public class CompSourceElementBase : Element, ICurrentSource
    {
        /// <summary>
        /// The constructor sets this from the entity and throws if the cast fails, so the other
        /// members can use it without a null check.
        /// </summary>
        public CompSourceBase parent = null;
        /// <summary>
        /// Extracted from UIJson at the end of every protected Update, so it reflects the tile that
        /// was built last.
        /// </summary>
        public string title = null;
        public string rawTitle = null;
        public string prefixTitle = null;
        /// <summary>
        /// Filled by UpdateIconPath. The preview tile reads this value first when it picks its
        /// focused icon.
        /// </summary>
        public string sourceIconPath = null;
        /// <summary>
        /// Launcher-tile focused icon. If the coordinated focused path is null, this falls back to
        /// sourceIconPath.
        /// </summary>
        public string launcherFocusedIconPath = null;
        /// <summary>
        /// Only set for components that are neither original nor movable. In every other case it
        /// keeps its previous value.
        /// </summary>
        public string launcherUnfocusedIconPath = null;

        /// <summary>
        /// Cached state that IsCurrentSource and OnCurrentSourceChanged compare against. It starts
        /// as Unknown, which makes the next change notification force a rebuild.
        /// </summary>
        public CurrentSourceState currentSourceState = CurrentSourceState.Unknown;
        /// <summary>
        /// Forced to false whenever the MultiView layer is supported, whatever value the
        /// constructor argument had.
        /// </summary>
        public bool HasMenu { get; private set;} = true;

        // for certain source
        private CurrentSourceMonitor currentSourceMonitor = null;

        // MultiView
        protected bool IsSupportMSLayer { get; set;}  = false;

        // canalysis-service only icons
        private static readonly List<string> canalysisSourceOnlyIcons = new List<string>() {
                "source_icon_bd.png",
                "source_icon_game.png",
                "source_icon_hometheater.png",
                "source_icon_pc.png",
                "source_icon_receiver.png",
                "source_icon_soundbar.png",
                "source_icon_stb.png",
                "source_icon_streamingmediaplayer.png"
        };

        /// <summary>
        /// Throws ArgumentException when the entity is not a CompSourceBase. MultiView support is
        /// only looked up when the parent has a parent of its own, and it stays false otherwise.
        /// </summary>
        public CompSourceElementBase(Entity entity, bool hasMenu = true) : base(entity)
        {
            this.parent = entity as CompSourceBase;
            if (this.parent == null)
            {
                throw new global::System.ArgumentException("Invalid Entity : "+entity.ID);
            }

            // MultiView
            if (this.parent.Parent != null)
            {
                IsSupportMSLayer = CompSourceMultiviewCommon.HasSupportFeature(this.parent.Parent.InstanceID, Globals.SUPPORT_FEATURE_MULTISCREEN_LAYER);
            }
            // This has to be set before UpdateMenu, because UpdateMenu does nothing when HasMenu
            // is false.
            this.HasMenu = IsSupportMSLayer ? false : hasMenu;

            UpdateMenu();
        }
        ~CompSourceElementBase()
        {
            FSLogger.DebugC ($"~CompSourceElementBase");
        }

        /**
         * @brief Called when Source is removed.
         *
         * @return none
         */
        public virtual void OnExit()
        {
            FSLogger.InfoC("[%s1]", parent.ID);

            // release
            this.currentSourceMonitor?.Dispose();
            // Clearing the field lets CreateCurrentSourceMonitor build a fresh monitor later. It
            // also makes UpdateCurrentSourceMonitorSourceID return early.
            this.currentSourceMonitor = null;
        }

        public virtual void RegisterEvent()
        {
        }

        /**
         * @brief Build json
         *
         * @return none
         */
        public override void Update()
        {
            // Passing Unknown makes IsCurrentSource ask the monitor instead of keeping a state
            // supplied by the caller.
            Update(CurrentSourceState.Unknown);
        }

        /**
         * @brief Update menu if source info changed.
         *
         * @return Returns result. true: Menu changed, false: No change or Source not supported.
         */
        public bool UpdateMenu()
        {
            // Null and empty menus count as the same. Two empty sides report no change, and
            // exactly one empty side reports a change. When both are non-empty, List Equals
            // compares references. Example: Menu is null and the creator returns two items, so a_
            // is true and b_ is false, which gives true and stores the new list.
            bool ret = false;
            if (HasMenu && parent.IsOriginalComponent())
            {
                List<MenuItem> new_menu = null;

                // No Menu for not-supported source
                if (CompSourceCommon.IsNoHdmiIdent && parent.SourceInfo.PowerState == SourcePowerState.CompletelyOff)
                {
                    FSLogger.DebugC($"[{parent.ID}] No Menu!!!");
                    new_menu = null;
                }
                else
                {
                    // The current Menu is passed in so the creator can build on it.
                    new_menu = SourceMenuCreator.CreateSubMenuList(parent, this.Menu);
                }

                bool a_ = this.Menu == null || this.Menu.Count == 0;
                bool b_ = new_menu == null || new_menu.Count == 0;

                if (a_ && b_)
                {
                    ret = false;
                }
                else if (a_ != b_)
                {
                    ret = true;
                }
                else
                {
                    if(!new_menu.Equals(this.Menu))
                        ret = true;
                }

                if (ret)
                {
                    FSLogger.InfoC($"Menu Changed:{parent.ID}");
                    this.Menu = new_menu;
                }
            }

            return ret;
        }

        /**
         * @brief Update json
         *
         * @param[in] currentSourceState  Current source state
         *                                CurrentSourceState.On: Source is CS
         *                                CurrentSourceState.Off: Source is not CS
         *                                CurrentSourceState.Unknown: no change
         * @return true: Update source, false: No update source
         */
        public virtual bool Update(CurrentSourceState currentSourceState)
        {
            // Builds without downscaling and without the square-icon launcher variant.
            return Update(currentSourceState, false, false);
        }

        /**
        * @brief Update json
        *
        * @param[in] currentSourceState : Current source state
        *                                 CurrentSourceState.On: Source is CS
        *                                 CurrentSourceState.Off: Source is not CS
        *                                 CurrentSourceState.Unknown: no change
        * @param[in] downcale : down scale for 2.5K
        * @param[in] squareIcon: for MBR movable component
        * @return true: Update source, false: No update source
        */
        protected bool Update(CurrentSourceState currentSourceState, bool downscale, bool squareIcon)
        {
            var sourceInfo = this.parent.SourceInfo;
            bool IsMovable = CompSourceCommon.IsMovableState(this.parent.IsOriginalComponent(), this.parent);

            SourceCommonData json = new SourceCommonData();
            // Original components, and movable components that do not want a square icon, get the
            // preview tile. Example: a movable component with squareIcon true falls through to the
            // launcher tile.
            if (this.parent.IsOriginalComponent() || (IsMovable && !squareIcon))
            {
                json.icon_downscale = downscale;
                BuildSourcePreviewTile(currentSourceState, ref json, IsMovable);
            }
            else
            {
                BuildSourceLauncherTile(ref json);
            }

            // default focus
            UpdateDefaultFocus();

            // MultiView - default layer
            UpdateMSLayer();

            FSLogger.DebugC(this.UIJson);
            // rawTitle comes from the data object, while title is extracted from the final UIJson
            // string.
            this.rawTitle = SourceRawTitle(json, ComponentType.Source);
            FSLogger.InfoC($"ID: [{this.parent.ID}]   rawTitle: [{this.rawTitle}]");

            //EPKV-856(Support Title for Sidebar)
            this.title = CompSourceCommon.ExtractTitle(this.parent.ID, this.UIJson, parent.SourceInfo.SourceType.ToString());

            // This base version always reports an update, so OnCurrentSourceChanged calls
            // UpdateItem whenever it rebuilds.
            return true;
        }

        public virtual void UpdateIconPath()
        {
            var sourceInfo = this.parent.SourceInfo;
            bool IsMovable = CompSourceCommon.IsMovableState(this.parent.IsOriginalComponent(), this.parent);

            try
            {
                Tuple<string, string, string> paths; // {standard, focused, unfocused}
                // The tuple holds the standard, focused and unfocused paths in that order. Paths
                // may be null, so each read is null-conditional.
                CompSourceCommon.CoordinateIconPath(sourceInfo, out paths);
                // An explicit IconPath on the source wins over the coordinated standard path.
                this.sourceIconPath = sourceInfo.IconPath ?? paths?.Item1;
                this.launcherFocusedIconPath = paths?.Item2 ?? this.sourceIconPath;
                // The non-short-circuit OR evaluates both sides. Original and movable components
                // leave the unfocused launcher icon untouched.
                if (this.parent.IsOriginalComponent() | IsMovable)
                {
                    // ignore
                }
                else
                {
                    // The coordinated unfocused path is kept only if GetPrincipleDeviceIcon
                    // accepts it. Otherwise the focused icon is reused.
                    this.launcherUnfocusedIconPath = GetPrincipleDeviceIcon(paths?.Item3) ?? this.launcherFocusedIconPath;
                }
                FSLogger.InfoC($"[{this.parent.ID}] {this.sourceIconPath} | {this.launcherFocusedIconPath} | {this.launcherUnfocusedIconPath}");
            }
            catch (Exception ex)
            {
                // On any failure all three paths are cleared, so the tile builders see nulls and
                // never see a mix of old and new values.
                FSLogger.ErrorC($"[{this.parent.ID}] Exception: {ex.Message}");
                this.sourceIconPath = null;
                this.launcherFocusedIconPath = null;
                this.launcherUnfocusedIconPath = null;
            }
        }

        public virtual bool IsCurrentSource(CurrentSourceState currentSourceState)
        {
            // Under the MultiView layer a source never reports as current, and the cached state is
            // left unchanged.
            if (IsSupportMSLayer)
            {
                FSLogger.ErrorC("[MVP] DO NOT support CurrentSource");
                return false;
            }

            bool isCurrent = false;
            if(currentSourceState == CurrentSourceState.Unknown)
            {
                // With no monitor this yields false, and the cached state becomes Off.
                isCurrent = currentSourceMonitor?.IsCurrent ?? false;
                this.currentSourceState = (isCurrent) ? CurrentSourceState.On : CurrentSourceState.Off;
                FSLogger.InfoC($"[{this.parent.ID}] currentSourceState : {FSLogger.GetEnumName(this.currentSourceState)}");
            }
            else
            {
                // A state supplied by the caller overwrites the cache and is returned as On or
                // Off. It is never reported as Unknown.
                if (this.currentSourceState == currentSourceState)
                {
                    FSLogger.InfoC($"[{this.parent.ID}] No change on currentSourceState : {FSLogger.GetEnumName(this.currentSourceState)}");
                }
                else
                {
                    this.currentSourceState = currentSourceState;
                    FSLogger.InfoC($"[{this.parent.ID}] currentSourceState changed : {FSLogger.GetEnumName(this.currentSourceState)}");
                }
                isCurrent = this.currentSourceState == CurrentSourceState.On;
            }
            return isCurrent;
        }

        protected virtual void BuildSourcePreviewTile(CurrentSourceState currentSourceState, ref SourceCommonData previewData, bool movable)
        {
            SourceInfo sourceInfo = this.parent.SourceInfo;
            SourceCategory category = SourceManager.GetInstance().SourceCategory(sourceInfo);
            // Relies on enum ordering: every category whose numeric value is above Unknown counts
            // as external.
            bool isExternal = ((int)category > (int)SourceCategory.Unknown);
            bool isMBR = (category == SourceCategory.MBR);

            previewData.source = sourceInfo.SourceType.ToString();
            // The title prefers the USB device name, then the edited name, then the detected name.
            previewData.title = sourceInfo.UsbDeviceName ?? sourceInfo.EditName ?? sourceInfo.DetectedName ?? null;
            previewData.focused_icon = this.sourceIconPath ?? sourceInfo.IconPath ?? null;
            // This is null unless the focused icon is one of the device-style icons that
            // GetPrincipleDeviceIcon passes through.
            previewData.unfocused_icon = GetPrincipleDeviceIcon(previewData.focused_icon);
            previewData.current_source = IsCurrentSource(currentSourceState);
            // Only external non-MBR sources report their real power state. Internal and MBR
            // sources always report NormalOn.
            previewData.power_state = isExternal ? (isMBR ? Convert.ToInt32(SourcePowerState.NormalOn) : Convert.ToInt32(sourceInfo.PowerState)) : Convert.ToInt32(SourcePowerState.NormalOn);
            previewData.icon_fit = this.NeedToFit(previewData.focused_icon);
            previewData.connection_state = sourceInfo.ConnectionState;
            // For HDMI sources that have both the MDCEverConnectedIn and PcOn flags, the title is
            // replaced. It uses the edit name only when HasEditName is set and is null otherwise.
            if (sourceInfo.SourceCategory == SourceCategory.HDMI && (sourceInfo.Conditions & (SourceCondition.MDCEverConnectedIn | SourceCondition.PcOn)) == (SourceCondition.MDCEverConnectedIn | SourceCondition.PcOn))
            {
                previewData.title = ((sourceInfo.Conditions & SourceCondition.HasEditName) == SourceCondition.HasEditName) ? sourceInfo.EditName : null; // Update title using edit name
                FSLogger.InfoC("Update title. " + previewData.title);
            }

            // movable launcher version
            this.UIJson = movable ? SourceLauncherMovable(previewData) : SourcePreview(previewData);
        }

        /// <summary>
        /// Uses the launcher icon fields from UpdateIconPath. It does not set current_source,
        /// power_state or icon_fit.
        /// </summary>
        protected virtual void BuildSourceLauncherTile(ref SourceCommonData previewData)
        {
            SourceInfo sourceInfo = this.parent.SourceInfo;
            previewData.source = sourceInfo.SourceType.ToString();
            previewData.connection_state = sourceInfo.ConnectionState;
            previewData.title = sourceInfo.UsbDeviceName ?? sourceInfo.EditName ?? sourceInfo.DetectedName ?? null;
            previewData.focused_icon = this.launcherFocusedIconPath;
            previewData.unfocused_icon = this.launcherUnfocusedIconPath;
            previewData.connection_state = sourceInfo.ConnectionState;
            if (sourceInfo.SourceCategory == SourceCategory.HDMI && (sourceInfo.Conditions & (SourceCondition.MDCEverConnectedIn | SourceCondition.PcOn)) == (SourceCondition.MDCEverConnectedIn | SourceCondition.PcOn))
            {
                previewData.title = ((sourceInfo.Conditions & SourceCondition.HasEditName) == SourceCondition.HasEditName) ? sourceInfo.EditName : null; // Update title using edit name
                FSLogger.InfoC("Update title. " + previewData.title);
            }

            this.UIJson = SourceLauncher(previewData, ComponentType.Source);
        }

        /// <summary>
        /// Returns the path unchanged when the file name starts with a device-icon prefix or the
        /// path lies under one of the listed directories. It returns null otherwise. Example: a
        /// path containing /dlna/ comes back as is, while /res/hdmi.png gives null.
        /// </summary>
        protected string GetPrincipleDeviceIcon(string path)
        {
            if (!string.IsNullOrEmpty(path))
            {
                string name = Path.GetFileName(path);

                // EPKV-148885: change unfocused to ditto icon
                if (name.StartsWith("i_icon_device_") || name.StartsWith("r_icon_device_")
                    || path.Contains("/com.quavilor.tv.canalysis-service/") || path.Contains("/canalysis/")  || path.Contains("/dlna/")
                    || path.Contains("/EPMBRLogo/")
                    )
                {
                    return path;
                }
            }

            return null;
        }

        // EPKV-226693: icon displays in whole screen size, even icon itself is smaller than screen size.
        protected bool NeedToFit(string path)
        {
            if (!string.IsNullOrEmpty(path))
            {
                bool isCanalysis = path.Contains("/canalysis/") || path.Contains("/com.quavilor.tv.canalysis-service/");
                bool isMBR = path.Contains("/EPMBRLogo/")
                    ;

                bool forOnlyCanalysis = isCanalysis && canalysisSourceOnlyIcons.Any (icon => path.EndsWith (icon));

                return !forOnlyCanalysis && (isCanalysis || isMBR);
            }

            return false;
        }

        /// <summary>
        /// Does nothing under the MultiView layer or when a monitor already exists. A monitor is
        /// only created when CheckOriginal passes. It watches sourceID, or the parent InstanceID
        /// when none is given, and is refreshed at once so the state is known straight away.
        /// </summary>
        protected void CreateCurrentSourceMonitor(string sourceID = null)
        {
            if (IsSupportMSLayer)
            {
                FSLogger.ErrorC("[MVP] DO NOT monitor CurrentSource");
                return;
            }

            if (this.currentSourceMonitor == null)
            {
                if (CheckOriginal())
                {
                    this.currentSourceMonitor = new CurrentSourceMonitor(sourceID ?? this.parent.InstanceID, GetInterestAPPIDs(), this);
                    this.currentSourceMonitor.Refresh();
                }
            }
        }

        /// <summary>
        /// Only retargets an existing monitor, and only while CheckOriginal still holds. The
        /// refresh re-evaluates the state for the new ID.
        /// </summary>
        public void UpdateCurrentSourceMonitorSourceID(string sourceID)
        {
            if (this.currentSourceMonitor == null)
            {
                FSLogger.DebugC("IsSupportMSLayer: " + (IsSupportMSLayer ? "T" : "F"));
                return;
            }

            if (CheckOriginal())
            {
                this.currentSourceMonitor.UpdateInterestSourceID(sourceID);
                this.currentSourceMonitor.Refresh();
            }
        }

        /// <summary>
        /// True for HDMI elements and for sidebar contexts. Without a grandparent, sidebar means
        /// the global sidebar mode. With one, it means a grandparent with the source class ID or a
        /// parent with the source-layer class ID.
        /// </summary>
        private bool CheckOriginal()
        {
            bool sidebar = false;
            if(this.parent.Parent == null)
            {
                sidebar = CompSourceCommon.IsSidebarMode;
            }
            else
            {
                if (this.parent.Parent.Parent != null && this.parent.Parent.Parent.ID == Globals.CLASS_ID_SOURCE)
                {
                    sidebar = true;
                }
                else if (this.parent.Parent.ID == Globals.CLASS_ID_SOURCE_LAYER)
                {
                    sidebar = true;
                }
            }

            if (sidebar || (this is CompSourceHdmiElement))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The base class returns null. Subclasses override this to supply app IDs for the monitor.
        /// </summary>
        public virtual List<string> GetInterestAPPIDs()
        {
            return null;
        }

        /// <summary>
        /// Rebuilds when the cached state was Unknown or differs from the reported one. Example:
        /// cached Off with changed true leads to Update(On) and then the parent's UpdateItem.
        /// Cached On with changed true does nothing.
        /// </summary>
        public void OnCurrentSourceChanged(bool changed)
        {
            var current = currentSourceState == CurrentSourceState.On;
            bool update = currentSourceState == CurrentSourceState.Unknown;
            if (current == changed)
            {
                FSLogger.InfoC($"[{this.parent.ID}] No Change: {((changed) ? "T" : "F" )}");
            }
            else
            {
                FSLogger.InfoC($"[{this.parent.ID}] Change: {((changed) ? "T" : "F" )}");
                update = true;
            }
            if(update)
            {
                if(Update((changed) ? CurrentSourceState.On : CurrentSourceState.Off))
                {
                    FSLogger.InfoC($"[{this.parent.ID}] Update");
                    this.parent.UpdateItem();
                }
            }
        }

        /**
        * @brief update MultiView settings
        *
        * add MultiView infomation in UIJson
        */
        protected void UpdateMSLayer()
        {
            // Only applies when the element has a parent and MultiView is supported. It turns the
            // tile into an MVAddPreview without default focus and adds width, masking and icon_fit
            // only where they are absent. A missing extension object ends in the catch block, and
            // UIJson stays as it was.
            if (this.Parent != null && IsSupportMSLayer)
            {
                try
                {
                    JObject json = JObject.Parse(this.UIJson);
                    json["type"] = "MVAddPreview";
                    json["default_focus"] = false;
                    JObject extension = (JObject)json["extension"];
                    JToken ext;
                    if(!extension.TryGetValue("width", out ext))
                    {
                        extension.Add("width", 18);
                    }
                    if(!extension.TryGetValue("masking", out ext))
                    {
                        extension.Add("masking", true);
                    }
                    if(!extension.TryGetValue("icon_fit", out ext))
                    {
                        extension.Add("icon_fit", true);
                    }
                    this.UIJson = json.ToString();
                    FSLogger.ErrorC($"[MVP] [{this.Parent.ID}]:[{this.UIJson}]");
                }
                catch(Exception e)
                {
                    FSLogger.ErrorC("parse error - " + e.Message);
                }
            }
        }

        /**
         * @brief update default focus
         *
         * set default_focus in UIJson
         */
        protected void UpdateDefaultFocus()
        {
            // Non-original components are always given default focus. A parse failure leaves
            // UIJson unchanged.
            if (this.parent != null && !this.parent.IsOriginalComponent())
            {

                FSLogger.DebugC($"{this.parent.ID} is not original");

                try
                {
                    JObject json = JObject.Parse(this.UIJson);
                    json["default_focus"] = true;
                    this.UIJson = json.ToString();
                }
                catch (Exception e)
                {
                    FSLogger.ErrorC("parse error - " + e.Message);
                }
            }
        }
    }

}
