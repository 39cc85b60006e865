/*
 * Adapts a two-level group/item list of TileViewModels to the tile views of an NList layer, and
 * handles focus side effects for those tiles. Each item gets a view type: types that
 * ViewPluginManager verifies share one plugin-wrapper type, "MultiTileView" gets a multi view, and
 * every other type gets an empty view. BindData subscribes focus handlers and OnUnBindItemView
 * removes them. On focus gain the bridge builds a TTS string from the layer's title style and item
 * position, records lastFocusedTile, updates playback-key grabbing and window-hint state from a
 * parent tile, and writes a vconf key once per process. Per-group first-focus flags choose between
 * fuller and shorter TTS modes, and setting FirstFocus to true resets them.
 */
using System;
using System.Collections.Generic;

using TVx = Tizen.TV.FLUX;

using Tizen.TV.FLUX.Component;
using Component = Tizen.TV.FLUX.Component.Component;
using Tizen.TV.FLUX.Component.Extension;

using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

using j = Newtonsoft.Json.JsonPropertyAttribute;
using Tizen.TV.Service.ViewPlugin.Common;

using Tizen.TV.UIFW.UIConfig;
using Tizen.TV.System;

#pragma warning disable

namespace Tizen.TV.Service.ViewPlugin.Page
{
    using Group = UInt32;
    using Item = UInt32;

    public class NListHomeBridge : NextHomeBindBridge<TileViewModel, TileView>
    {
        internal event Action LayerVisibilityChanged;
        internal event Action ShowFocusedItemMenu;

        internal event Action<bool> VisibilityChanged;

        protected TileViewAttribute tileViewAttribute = null;
        /// <summary>
        /// One synthetic type string stands for every plugin-verified model type, so all of those
        /// types map to ViewPluginWrapper in CreateViewForType.
        /// </summary>
        private readonly string VPTileViewType = "VPTileViewType";
        public int Index { get; set; } = -1;

        readonly NListBaseLayerView layerView;

        public NListHomeBridge(NListBaseLayerView layerView, IReadOnlyList<IReadOnlyList<TileViewModel>> viewData,
            IReadOnlyList<TileViewModel> groupList) : base(viewData, groupList)
        {
            this.layerView = layerView;
        }

        public void Dispose() { }
        internal void SetTileViewAttribute(TileViewAttribute attribute)
        {
            tileViewAttribute = attribute;
        }
                                                                  
        /// <summary>
        /// TileType stores the requested type string, so plugin views carry VPTileViewType rather
        /// than the model's own type; any unmatched type, including "Undefined", gets an
        /// EmptyTileView.
        /// </summary>
        protected override TileView CreateViewForType(string type)
        {
            using (new CheckTime("CreateView"))
            {
                TileView view = null;
                FSLogger.DebugC("CreateViewForType = %s1", type);

                if (type == VPTileViewType)
                {
                    view = new ViewPluginWrapper(tileViewAttribute);
                }
                else if (type == "MultiTileView")
                {
                    view = new MultiTileView(tileViewAttribute);
                }
                else
                {
                    view = new EmptyTileView(tileViewAttribute);
                }

                view.TileType = type;
                view.DefaultFocusMotionEnabled = false;
                view.DefaultSelectMotionEnabled = false;
                view.Focusable = false;

                return view;
            }
        }
                                                               
        protected override string GetItemType(TileViewModel data)
        {
            // Null data or a null Type becomes "Undefined", which is still offered to the plugin
            // manager's Verification before being passed through.
            string type = data?.Type ?? "Undefined";

            if (Singleton<ViewPluginManager>.GetInstance().Verification(type))
            {
                return VPTileViewType;
            }
            else
            {
                return type;
            }
        }

        public override string GetItemViewType(int groupIndex, int itemIndex)
        {
            string ret = GetItemType(GetDataItem(groupIndex, itemIndex));
            FSLogger.DebugC("(%d1, %d2 => type: %s1)", groupIndex, itemIndex, ret);

            return ret;
        }


        /// <summary>
        /// When the wrapper no longer holds a model, the last focused model is unfocused instead;
        /// lastFocusedTile is cleared on every path, including a non-wrapper sender.
        /// </summary>
        protected override void Tile_FocusLost(object sender, EventArgs e)
        {
            TileViewWrapper tileView = sender as TileViewWrapper;
            if (tileView == null)
            {
                lastFocusedTile = null;
                return;
            }
            FSLogger.CheckTimeC("focus lost START");

            TileViewModel tvm = tileView.tvm;
            if (tvm == null && lastFocusedTile != null)
            {
                tvm = lastFocusedTile;
            }

            if (tvm != null)
            {
                FSLogger.InfoC("tile=%s1", tvm.Tile?.ID);

                TileViewUnFocused(tileView, tvm);
            }

            lastFocusedTile = null;
        }

        private TileViewModel lastFocusedTile = null;
        private bool firstFocus = true;

        /// <summary>
        /// Setting true also resets the per-group first-focus flags, while setting false only
        /// stores the value.
        /// </summary>
        internal bool FirstFocus
        {
            get { return firstFocus; }
            set
            {
                firstFocus = value;
                if(value == true)
                {
                    ResetFirstFocusOnGroup();
                }
            }
        }

        /// <summary>
        /// Without a position, the TTS mode uses group 0 and no position or titles; with a
        /// position, the group index is passed to the mode lookup only when the title type is
        /// "group".
        /// </summary>
        public void TileViewFocused(TileView tileview, int groupIndex, int itemIndex, TileViewModel tile, bool withPosition = false)
        {
            if (false == withPosition)
            {
                TtsPlayer.Mode ttsMode = GetTtsModeFromType(0, tile);
                FSLogger.InfoC("tile=%s1, mode=%s2", tile.Tile?.ID, FSLogger.GetEnumName(ttsMode));
                tileview.OnFocused(tile, MakeTTS.MakeTtsString(tile, ttsMode, null, null, null, layerView is PartialUINListLayerView));
            }
            else
            {
                GetGroupTitle(groupIndex, out string title, out string subtitle);
                TtsPlayer.Mode ttsMode = GetTtsModeFromType(layerView.StyleData.TitleData.Type == "group"? groupIndex : 0, tile);
                FSLogger.InfoC("mode=%s1, tile=%s2", FSLogger.GetEnumName(ttsMode), tile.Tile?.ID);

                TTSItemPosition ttsPosition;

                // Group-titled layers, except "systemeditlist", report the position within the
                // group. All other layers report a flat index across groups from
                // GetStaticItemIndex.
                if (layerView.StyleData.TitleData.Type == "group" && layerView.GetLayerType() != "systemeditlist") {
                    ttsPosition = new TTSItemPosition(true, layerView.GetTotalChildCount(), groupIndex, itemIndex, layerView.GetVisibleChildCount(groupIndex));
                }
                else {
                    ttsPosition = new TTSItemPosition(false, layerView.GetTotalChildCount(), groupIndex, GetStaticItemIndex(groupIndex, itemIndex), 0);
                }

                if (layerView.GetLayerType() == "dynamiclist") {
                    // For dynamic lists, the root tile's subtitle replaces the group subtitle; a
                    // single space is used when it is missing.
                    subtitle = layerView.GetRootTile()?.CurrentElement?.Subtitle ?? " ";
                }

                tileview.OnFocused(tile, MakeTTS.MakeTtsString(tile, ttsMode, ttsPosition, title, subtitle, layerView is PartialUINListLayerView));
            }

            tile.Tile?.InvokeFocused();
        }

        /// <summary>
        /// Adds the visible child counts of all earlier groups to itemIndex; for example, counts 3
        /// and 5 with group 2, item 1 give 1 + 3 + 5 = 9.
        /// </summary>
        int GetStaticItemIndex(int groupIndex, int itemIndex)
        {
            int count = 0;
            for(int i = 0; i < groupIndex; ++i) {
                count += layerView.GetVisibleChildCount(i);
            }
            return itemIndex + count;
        }

        public void TileViewUnFocused(TileView tileview, TileViewModel tile)
        {
            tileview.OnUnfocused(tile);
            tile.Tile?.InvokeUnfocused();
        }

        /// <summary>
        /// A null focused position yields group 0, item 0 and withPosition false. lastFocusedTile
        /// must be set before UpdateGrabKeyList and UpdateWindowHintTvsState, because both read it.
        /// </summary>
        protected override void Tile_FocusGained(object sender, EventArgs e)
        {
            TileViewWrapper tileView = sender as TileViewWrapper;
            if (tileView == null)
            {
                return;
            }

            tileView.RaiseToTop();
            tileView.UpdateDummyResource(false);
            TileViewModel tvm = tileView.tvm;
            if (tvm != null)
            {
                ListViewModel.Position position = layerView.GetFocusedComponetIndex();

                TileViewFocused(tileView, position?.Group ?? 0, position?.Item ?? 0, tvm, (position != null));

                lastFocusedTile = tvm;

                // Layer checks below compare the ID of the tile returned by GetParent for the
                // globally focused tile with depth 2; when it is null, key grabbing and window
                // hints stay unchanged.
                Tile root = NewPageModel.GetInstance().GetParent(CurrentState.FocusedTile, 2);

                if (root != null) {
                    FSLogger.InfoC("Layer: %s1, Tile: %s2[%s3]", root.ID, tvm.Tile?.ID, tvm.Type);

                    UpdateGrabKeyList(IsSystemLayer(root.ID));
                    UpdateWindowHintTvsState(root);
                }
            }

            FSLogger.CheckTimeC("focus gained END");

            // Runs even when the wrapper has no model, so the first focus gain of any kind sets
            // the key.
            SetVconfForItemClickAppControl();
        }

        /// <summary>
        /// The flag is static, so the key is written with value 1 at most once per process, shared
        /// across all bridges.
        /// </summary>
        private void SetVconfForItemClickAppControl() {
            if(firstFocusAfterColdboot == 0) {
                firstFocusAfterColdboot = 1;
                FSLogger.InfoC("Set memory/eden/first_focus_after_coldboot[%d1]", firstFocusAfterColdboot);
                Vconf.SetInt("memory/eden/first_focus_after_coldboot", firstFocusAfterColdboot);
            }
        }

        static int firstFocusAfterColdboot = 0;

        /// <summary>
        /// Playback keys are grabbed while the recent-app tile is focused or a system layer holds
        /// focus, and released otherwise.
        /// </summary>
        private void UpdateGrabKeyList(bool isSystemLayer = false)
        {
            if(IsRecentAppTileFocused(lastFocusedTile.Tile?.ID) || isSystemLayer)
            {
                // grab key list for Trick Play 
                PlayBackKeyManager.GetInstance().GrabPlaybackKeyList();
            }
            else
            {
                PlayBackKeyManager.GetInstance().UnGrabPlaybackKeyList();
            }
        }

        /// <summary>
        /// On-now layers may clear the hint for the recent-app tile and reconnect video. Other
        /// layers reset the auto-play type and clear the hint unless the layer is a system layer.
        /// </summary>
        private void UpdateWindowHintTvsState(Tile parentTile)
        {
            bool isOnNowLayer = IsOnNowLayer(parentTile.ID);
            if (isOnNowLayer)
            {
                FSLogger.InfoC("IsOnNowLayer, ShownWithRecentApp: %s1", FSLogger.GetEnumName(CurrentState.ShownWithRecentApp));

                // 홈 > 최근시청앱에서 홈 < 최근 시청앱 둘 다 되는 경우 처리 - 시청중에는 노출 되어선 안됨.
                bool isRecentAppTileFocused = IsRecentAppTileFocused(lastFocusedTile.Tile?.ID);
                if (isRecentAppTileFocused)
                {
                    CurrentState.WindowHintTvsState = "0";
                }

                FSPowerManager powerManager = new FSPowerManager();
                // Video is connected only when power is Active, or when it is Passive and the
                // window is focused; the argument is false while the recent-app tile is focused.
                if(powerManager.PowerState() == FSPowerManager.State.Active ||
                                (powerManager.PowerState() == FSPowerManager.State.Passive && CurrentState.WindowFocused))
                {
                    Singleton<TVServiceController>.GetInstance().ConnectToVideo(!isRecentAppTileFocused);
                }
            }
            else
            {
                CurrentState.AutoPlayTimeForTV = CurrentState.AutoPlayType.DefaultType;
                if (!IsSystemLayer(parentTile.ID))
                {
                    CurrentState.WindowHintTvsState = "0";
                }
            }
        }

        private bool IsOnNowLayer(string id)
        {
            return id == "s/livetv.row@OnNow" || id == "d/dhcategory@TerraCategory_GROUP_ID_ONNOW" || id == "d/dhcategory@TerraCategory_GROUP_ID_LIVETV_SETUP";
        }

        private bool IsSystemLayer(string id)
        {
            // 기본 시스템은 예외 (TerraCategory_SYSTEM 중 DTV Source, Edit 레이어는 제외 돼지 않아 예외처리가 필요.)
            return id == "d/menu.category" || id == "s/source" || id == "s/setting";
        }

        /// <summary>
        /// Returns true only when recent-app support is not Off and the ID matches the recent-app
        /// tile.
        /// </summary>
        private bool IsRecentAppTileFocused(string tileId)
        {
            return (CurrentState.ShownWithRecentApp != RecentAppSupportType.Off) && (tileId == "s/livetv.recent_pig@Recent");
        }
        /// <summary>
        /// Icon-style types and the default path consume the group's first-focus flag: the first
        /// focus after a reset gets the fuller mode, and later focuses get the shorter one. Banner,
        /// button and setup types return fixed modes and leave the flag untouched.
        /// </summary>
        public TtsPlayer.Mode GetTtsModeFromType(int groupCount, TileViewModel tile)
        {
            TtsPlayer.Mode mode = TtsPlayer.Mode.TTS_MODE_STANDARD;
            switch (tile.Type)
            {
                case "TopBannerImageView":
                case "TopBannerSetupView":
                case "TopBannerVideoView":
                case "AdTopBannerView":
                    mode = TtsPlayer.Mode.TTS_MODE_ONE_ICON_ONE_TITLE;
                    break;
                case "HomeVideoPreview":
                case "VirtualScreenView":
                    if (tile.Tile?.ID == "s/livetv.recent_pig@Recent") {
                        mode = TtsPlayer.Mode.TTS_MODE_STANDARD_NO_ORDER;
                    }
                    else {
                        mode = GetDefaultTtsMode(groupCount);
                    }
                    break;
                case "ButtonPreview":
                    mode = TtsPlayer.Mode.TTS_MODE_MULTIPLE_BUTTON;
                    break;
                case "AdsLauncher":
                case "Content":
                case "HomeEditView":
                case "IconTitleLauncher":
                case "SourceLauncherIcon":
                case "WebAppLauncher":
                case "SourceLauncherMovable":
                case "HomeMenuView":
                    mode = GetFirstFocusOnGroup(groupCount) ? TtsPlayer.Mode.TTS_MODE_ICON : TtsPlayer.Mode.TTS_MODE_ICON_NO_TITLE;
                    SetFirstFocusOnGroup(groupCount, false);
                    break;
                case "SetupPreview":
                case "PreferenceSetupView":
                case "OnNowSetupView":
                case "MVSetupPreview":
                    mode = TtsPlayer.Mode.TTS_MODE_SETUP_ITEM;
                    break;
                default:
                    mode = GetDefaultTtsMode(groupCount);
                    break;
            }

            return mode;
        }
        /// <summary>
        /// Dynamic lists choose between the ordered-list modes, and other layers choose between
        /// video and standard modes. Either way the group's first-focus flag is then cleared.
        /// </summary>
        private TtsPlayer.Mode GetDefaultTtsMode(int groupCount)
        {
            TtsPlayer.Mode mode = TtsPlayer.Mode.TTS_MODE_STANDARD;

            if (layerView.GetLayerType() == "dynamiclist") {
                mode = GetFirstFocusOnGroup(groupCount) ? TtsPlayer.Mode.TTS_MODE_ORDER_LIST_CONTENT_SELECTED : TtsPlayer.Mode.TTS_MODE_ORDER_LIST_ITEM;
            } else {
                mode = GetFirstFocusOnGroup(groupCount) ? TtsPlayer.Mode.TTS_MODE_VIDEO : TtsPlayer.Mode.TTS_MODE_STANDARD;
            }

            SetFirstFocusOnGroup(groupCount, false);

            return mode;
        }

        /// <summary>
        /// Removing the handlers that BindData added keeps a recycled view from receiving duplicate
        /// focus callbacks after it is bound again. Clearing WrapperSizeChanged detaches this
        /// bridge's size callback from the view.
        /// </summary>
        public override void OnUnBindItemView(string itemViewType, Component itemView)
        {
            FSLogger.InfoC("UnBindData %s1", itemViewType);
            base.OnUnBindItemView(itemViewType, itemView);

            TileViewWrapper tileView = itemView as TileViewWrapper;
            if (tileView != null)
            {
                if (ListInfo.UseLocalRecycler)
                {
                    tileView.UpdateDummyResource(true);
                }
                tileView.WrapperSizeChanged = null;
            }

            if (itemView != null) {
                itemView.FocusGained -= Tile_FocusGained;
                itemView.FocusLost -= Tile_FocusLost;
            }
        }

        /// <summary>
        /// Layer types that start with "system" get a fixed divider height of 18 units. Every other
        /// layer type, including a null one, uses the style's content height.
        /// </summary>
        public override void GetGroupDividerProperty(int groupIndex, Dictionary<string, Object> propertyMap)
        {
            base.GetGroupDividerProperty(groupIndex, propertyMap);

            if (layerView.GetLayerType()?.StartsWith("system") ?? false)
            {
                propertyMap.Add("UnitSizeHeight", 18);
            }
            else
            {
                propertyMap.Add("UnitSizeHeight", layerView.StyleData.ContentHeight);
            }
        }

        // for DividerDecoration
        private bool HasFocus()
        {
            return layerView?.Focused ?? false;
        }

        public override Component OnCreateGroupTitle(string titleType)
        {
            FSLogger.DebugC("OnCreateGroupTitle = %s1", titleType);

            // The second argument is true only when the title type is "layerwithsub".
            CustomGroupTitle comp = new CustomGroupTitle(HasFocus,
                layerView?.StyleData?.TitleData?.Type == "layerwithsub",
                layerView?.StyleData?.TitleData?.ShowAttribute);

            return comp;
        }
        public override void OnDestroyGroupTitle(Component titleView)
        {
            base.OnDestroyGroupTitle(titleView);
            CustomGroupTitle groupTitle = titleView as CustomGroupTitle;
            if (groupTitle != null)
            {
                groupTitle.OnDestroy();
                groupTitle.Dispose();
                groupTitle = null;
            }
        }

        public override void OnBindGroupTitle(Component titleView, int groupIndex)
        {
            GetGroupTitle(groupIndex, out string title, out string subtitle);
            FSLogger.DebugC("GetOnBindGroupTitle groupIndex %d1, %s1 ,%s2", groupIndex, title, subtitle);

            CustomGroupTitle groupTitle = titleView as CustomGroupTitle;
            if (groupTitle != null)
            {
                groupTitle.UpdateText(title, subtitle, layerView.StyleData);
            }
        }
        
        /// <summary>
        /// "group" takes the group item's title, and an empty title becomes a single space. A
        /// "layer" type or a dynamic list takes the layer title. "layerwithsub" adds the subtitle,
        /// but a dynamic list stops at the earlier branch and gets no subtitle. Any other type
        /// leaves both values null.
        /// </summary>
        private void GetGroupTitle(int groupIndex, out string title, out string subtitle)
        {
            TileViewModel tileViewModel = GetGroupItem(groupIndex);
            title = null;
            subtitle = null;

            if (layerView.StyleData.TitleData.Type == "group")
            {
                if (string.IsNullOrEmpty(tileViewModel?.CurrentElement?.Title))
                {
                    title = " ";
                }
                else
                {
                    title = tileViewModel.CurrentElement.Title;
                }
            }
            else if (layerView.StyleData.TitleData.Type == "layer" || layerView.GetLayerType() == "dynamiclist")
            {
                title = layerView.StyleData.TitleData.Title;
            }
            else if (layerView.StyleData.TitleData.Type == "layerwithsub")
            {
                title = layerView.StyleData.TitleData.Title;
                subtitle = layerView.StyleData.SubtitleData.Title;
            }
        }

        public override void DisposeItem(TileView view)
        {
            view.DisposeItem();
            view = null;
        }
        /// <summary>
        /// The divider after a group shows only when the next group's item has a tile, so calling
        /// this for the last group trips the assert.
        /// </summary>
        public bool IsGroupDividerVisible(int groupIndex)
        {
            FSLogger.Assert(groupIndex != GetGroupCount() - 1, "Error group index, it's the last group!");

            return (GetGroupItem(groupIndex + 1)?.Tile != null);
        }

        internal void OnVisibilityChanged(bool isVisible)
        {
            FSLogger.DebugC("background visibility changed to %s1", isVisible ? "T" : "F");
            VisibilityChanged?.Invoke(isVisible);
        }

        internal void OnLayerVisibilityChanged() {
            FSLogger.DebugC("OnLayerVisibilityChanged");
            LayerVisibilityChanged?.Invoke();
        }

        protected override void BindData(TileView view, TileViewModel data)
        {
            // A default attribute built from the VPGUIConfig constants is used when
            // SetTileViewAttribute was never called. The handlers added here are removed in
            // OnUnBindItemView.
            view.Attribute = tileViewAttribute ?? new TileViewAttribute(
                VPGUIConfig.DEFAULT_FOCUSED_SCALE,
                VPGUIConfig.DEFAULT_SELECTED_SCALE,
                VPGUIConfig.DEFAULT_CONTENT_HEIGHT);

            view.FocusGained += Tile_FocusGained;
            view.FocusLost += Tile_FocusLost;
            FSLogger.DebugC("BindData %s1", data?.Type);

            TileViewWrapper tileView = view as TileViewWrapper;
            if (tileView != null)
            {
                tileView.NListMode = true;  // NList로 들어오는지를 DynamicTileWrapper에게 전달하기
                // Copied only when non-null; OnUnBindItemView clears the wrapper's value again.
                if (SizeChanged != null)
                {
                    tileView.WrapperSizeChanged = SizeChanged;
                }
                // The wrapper's menu request is forwarded through ShowFocusedItemMenu, so the
                // layer that subscribes to that event decides which menu opens.
                tileView.ShowMenuByExcute = ShowMenu;
                view.BindData(data);

                //update dummy resource after view data initialized because the view is resized on data
                if (layerView.DisplayedOnScreen) {
                    tileView.UpdateDummyResource(false);
                }
            }
        }

        private void ShowMenu()
        {
            FSLogger.InfoC("");
            ShowFocusedItemMenu?.Invoke();
        }

        /// <summary>
        /// One shared instance, starting at 0×0, is returned for every item. UpdateExpectedSize
        /// changes it in place, so all items report the latest size.
        /// </summary>
        TVx.UnitSize expectedItemSize = new TVx.UnitSize(0, 0);
        public void UpdateExpectedSize(int width, int height) {
            expectedItemSize.Height = height;
            expectedItemSize.Width = width;
        }

        /// <summary>
        /// Every item gets the same width: the style's expected width in units, converted to
        /// pixels.
        /// </summary>
        public override int GetExpectedWidth(int groupIndex, int itemIndex)
        {
            return TVx.DisplayMetrics.Instance.UnitToPixel(layerView.StyleData.ExpectedWidth);
        }

        public override TVx.UnitSize ExpectedItemUnitSize(int groupIndex, int itemIndex)
        {
            return expectedItemSize;
        }
    }
}
