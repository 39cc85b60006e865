/*
 * Adapts the layer's list view models to tile views for a list layer. Tile views are created by
 * type, reused from an optional recycler when it has one, and on disposal either returned to that
 * recycler or destroyed. Focus events are mapped back to view models through the
 * GetTileViewModelByComponent delegate, which is called without a null check and must be set
 * before any tile gains or loses focus. On focus gained, a TTS string is built whose mode depends
 * on the global first focus, the tile type and whether the tile's group was focused before. Group
 * titles, title text properties and dividers all follow the layer view's style title type
 * ("group", "layer", "layerwithsub" or "none"), and CustomTitle renders a title whose subtitle is
 * visible only while focused.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin;
using Tizen.TV.Service.ViewPlugin.Common;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// The owning layer view supplies the StyleData and the focused-position and child-count
    /// queries that drive titles, TTS counts and dividers.
    /// </summary>
    internal class ListLayerBridge : FluxTileViewBridge
    {
        private readonly ListBaseLayerView layerView;

        /// <summary>
        /// Pool of tile views keyed by tile type; while it is null, every view is newly created and
        /// every disposed view is destroyed.
        /// </summary>
        private Recycler<TileView> recycler;

        /// <summary>
        /// Setting true also calls ResetFirstFocusOnGroup so the per-group first-focus flags start
        /// over; setting false only stores the value.
        /// </summary>
        internal bool FirstFocus
        {
            get { return firstFocus; }
            set
            {
                firstFocus = value;

                if (value)
                {
                    ResetFirstFocusOnGroup();
                }
            }
        }

        private bool firstFocus = true;
        internal event Action LayerVisibilityChanged;
        internal event Action<bool> VisibilityChanged;
        /// <summary>
        /// Used by both focus handlers to find the view model of the tile that sent the event.
        /// </summary>
        internal Func<Component, TileViewModel> GetTileViewModelByComponent;

        public ListLayerBridge(ListBaseLayerView layerView, IReadOnlyList<IReadOnlyList<TileViewModel>> viewData, IReadOnlyList<TileViewModel> groupList) : base(viewData, groupList)
        {
            this.layerView = layerView;
        }

        public void Dispose()
        {
            
        }

        internal void SetViewRecycler(Recycler<TileView> recycler)
        {
            this.recycler = recycler;
        }

        internal void DiffFinished()
        {
        }

        internal void SetTileViewAttribute(TileViewAttribute attribute)
        {
            tileViewAttribute = attribute;
        }

        /// <summary>
        /// A recycled view keeps its TileType, gets the current tileViewAttribute and is shown
        /// again. A new view is a ViewPluginWrapper when the plugin manager verifies the type, a
        /// MultiTileView for "MultiTileView", and otherwise an EmptyTileView. Its TileType is then
        /// set to the requested type, which DisposeItem later uses as the recycler key.
        /// </summary>
        protected override TileView CreateViewForType(string type)
        {
            // The using block times the whole creation, including the recycler lookup.
            using (new CheckTime("CreateView"))
            {
                TileView view = null;
                if (recycler != null)
                {
                    view = recycler.Obtain(type);
                }

                FSLogger.Debug($"CreateViewForType = {type}", nameof(CreateViewForType));

                if (view == null)
                {
                    if (ViewPluginManager.GetInstance().Verification(type))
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
                }
                else
                {
                    FSLogger.Debug($"Reuse old tile view for type {type}", nameof(CreateViewForType));
                    view.Attribute = tileViewAttribute;
                    view.Show();
                }

                return view;
            }

        }

        /// <summary>
        /// Senders that are not TileViews are ignored; for a known model the view is notified first
        /// and then the tile's own unfocused event is raised.
        /// </summary>
        protected override void Tile_FocusLost(object sender, EventArgs e)
        {
            TileView tileView = sender as TileView;
            if (tileView == null)
            {
                return;
            }
            FSLogger.CheckTime("focus lost START");
            TileViewModel tile = GetTileViewModelByComponent(tileView);
            if (tile != null)
            {
                FSLogger.Info($"tile={tile.Tile?.ID}");
                tileView.OnUnfocused(tile);
                tile.Tile?.InvokeUnfocused();
            }
        }

        protected override void Tile_FocusGained(object sender, EventArgs e)
        {
            TileView tileView = sender as TileView;
            if (tileView == null)
            {
                return;
            }
            // Raised first so that the focused tile draws above its siblings.
            tileView.RaiseToTop();
            TileViewModel tile = GetTileViewModelByComponent(tileView);
            if (tile != null)
            {
                // When the layer can resolve the focused position, the TTS text carries the
                // group's title and subtitle and a child count. For "group" titles that count is
                // the visible children of that group, otherwise the layer's total, and the TTS
                // mode is keyed by the group index only for "group" titles, otherwise by group 0.
                ListViewModel.Position focusedItem = layerView.GetFocusedComponetIndex(sender as Component);
                if (focusedItem != null)
                {
                    GetGroupTitle(focusedItem.Group, out string title, out string subtitle);
                    TtsPlayer.Mode ttsMode = GetTtsModeFromType(layerView.StyleData.TitleData.Type == "group" ? focusedItem.Group : 0, tile);
                    FSLogger.Info($"tile={tile.Tile?.ID}, mode={ttsMode}");
                    tileView.OnFocused(tile, MakeTTS.MakeTtsString(tile, ttsMode, layerView.StyleData.TitleData.Type == "group" ? layerView.GetVisibleChildCount(focusedItem.Group) : layerView.GetTotalChildCount(), title, subtitle));
                }
                else
                {
                    // Without a resolved position, group 0 and a count of 0 are used and no title
                    // is passed.
                    TtsPlayer.Mode ttsMode = GetTtsModeFromType(0, tile);
                    tileView.OnFocused(tile, MakeTTS.MakeTtsString(tile, ttsMode, 0));
                }
                tile.Tile?.InvokeFocused();
            }

            FSLogger.CheckTime("focus gained END");
        }

        /// <summary>
        /// This function is used to discriminate the first focus data from many kind of tile
        /// </summary>
        private TtsPlayer.Mode GetTtsModeFromType(int groupCount, TileViewModel tile)
        {
            // The global CurrentState.FirstFocus overrides everything else: the very first focus
            // yields INIT_FOCUS and clears that flag, leaving the per-group flags untouched.
            TtsPlayer.Mode ttsMode = TtsPlayer.Mode.DEFAULT;
            if (CurrentState.FirstFocus)
            {
                ttsMode = TtsPlayer.Mode.INIT_FOCUS;
                CurrentState.FirstFocus = false;
            }
            else
            {
                // Later focuses choose by tile type. Launcher-like types and the default case also
                // consume the group's first-focus flag. For example, the first such focus in group
                // 2 gives NOTI_MVPD or INIT_GROUPFOCUS, and later ones in group 2 give NOTI_COMMON
                // or NONINIT until FirstFocus is set true again.
                switch (tile.Type)
                {
                    case "TopBannerImageView":
                    case "TopBannerSetupView":
                    case "TopBannerVideoView":
                        ttsMode = TtsPlayer.Mode.TOP_BANNER;
                        break;
                    case "ButtonPreview":
                        ttsMode = TtsPlayer.Mode.BUTTON_PREVIEW;
                        break;
                    case "AdsLauncher":
                    case "Content":
                    case "HomeEditView":
                    case "IconTitleLauncher":
                    case "SourceLauncherIcon":
                    case "WebAppLauncher":
                    case "SourceLauncherMovable":
                    case "HomeMenuView":
                        ttsMode = this.GetFirstFocusOnGroup(groupCount) ? TtsPlayer.Mode.NOTI_MVPD : TtsPlayer.Mode.NOTI_COMMON;
                        this.SetFirstFocusOnGroup(groupCount, false);
                        break;
                    case "SetupPreview":
                    case "PreferenceSetupView":
                    case "OnNowSetupView":
                    case "MVSetupPreview":
                        ttsMode = TtsPlayer.Mode.SETUP_PREVIEW;
                        break;
                    default:
                        ttsMode = this.GetFirstFocusOnGroup(groupCount) ? TtsPlayer.Mode.INIT_GROUPFOCUS : TtsPlayer.Mode.NONINIT;
                        this.SetFirstFocusOnGroup(groupCount, false);
                        break;
                }
            }
            return ttsMode;
        }

        /// <summary>
        /// False when the item is missing; otherwise the current element's ItemSeparator flag.
        /// </summary>
        public override bool IsNeedItemDivider(int groupIndex, int itemIndex)
        {
            var item = GetDataItem(groupIndex, itemIndex);
            return item?.CurrentElement?.ItemSeparator ?? false;
        }

        public override bool IsNeedGroupDivider(int groupIndex)
        {
            // The divider test looks at the following group, so it must not be asked for the last
            // group; the assert logs when it is.
            FSLogger.Assert(groupIndex != ( GetGroupCount() - 1 ), "Error group index, it's the last group!");

            // A divider is needed only when the style enables group dividers and the next group
            // item carries a tile.
            return layerView.StyleData.UseGroupDivider ? ( GetGroupItem(groupIndex + 1)?.Tile != null ) : false;
        }

        public override void GetGroupDividerProperty(int groupIndex, Dictionary<string, object> propertyMap)
        {
            base.GetGroupDividerProperty(groupIndex, propertyMap);
            // For layer types starting with "system" (such as "systemlist"), a divider height of
            // 18 units is added on top of the base properties.
            if (layerView.GetLayerType()?.StartsWith("system") ?? false)
            {
                propertyMap.Add("UnitSizeHeight", 18);
            }
        }

        public override Component OnCreateGroupTitle(string titleType)
        {
            // Only "layerwithsub" layers get a CustomTitle; every other title type returns null.
            if (layerView.StyleData.TitleData.Type == "layerwithsub")
            {
                return new CustomTitle(layerView.StyleData);
            }
            return null;
        }

        public override void OnBindGroupTitle(Component titleView, int groupIndex)
        {
            // The computed title goes into a CustomTitle together with the subtitle, or into a
            // plain TextBox; any other view type is left untouched.
            GetGroupTitle(groupIndex, out string title, out string subtitle);
            if (layerView.StyleData.TitleData.Type == "layerwithsub")
            {
                CustomTitle groupView = titleView as CustomTitle;
                groupView?.UpdateText(title, subtitle);

            }
            else
            {
                TextBox groupView = titleView as TextBox;
                if (groupView != null)
                {
                    groupView.Text = title;
                }
            }
        }

        private void GetGroupTitle(int groupIndex, out string title, out string subtitle)
        {
            // GetGroupItem may yield null, in which case a "group" title still becomes a single
            // space.
            TileViewModel group = GetGroupItem(groupIndex);

            title = null;
            subtitle = null;

            // "group" uses the group's element title, or a single space when that is null or
            // empty. "layer" uses the layer title, and "layerwithsub" adds the layer subtitle. Any
            // other type leaves both values null.
            if (layerView.StyleData.TitleData.Type == "group")
            {
                if (string.IsNullOrEmpty(group?.CurrentElement?.Title))
                {
                    title = " ";
                }
                else
                {
                    title = group.CurrentElement.Title;
                }
            }
            else if (layerView.StyleData.TitleData.Type == "layer")
            {
                title = layerView.StyleData.TitleData.Title;
            }
            else if (layerView.StyleData.TitleData.Type == "layerwithsub")
            {
                title = layerView.StyleData.TitleData.Title;
                subtitle = layerView.StyleData.SubtitleData.Title;
            }
        }

        public override void GetTitleTextProperty(int groupIndex, Dictionary<string, object> propertyMap)
        {
            // For "layerwithsub", no properties are added while groupIndex is within the group
            // count, since CustomTitle applies the style's text settings in its own constructor.
            if (layerView.StyleData.TitleData.Type == "layerwithsub" && GetGroupCount() > groupIndex)
            {
                return;
            }

            // "none" collapses the title to zero height with no text.
            if (layerView.StyleData.TitleData.Type == "none")
            {
                propertyMap.Add("UnitSizeHeight", 0);
                propertyMap.Add("Text", null);
                return;
            }

            GetGroupTitle(groupIndex, out string title, out string subtitle);
            // Blank or whitespace titles become a single space; for example, a title of "  " is
            // shown as " ".
            string titleText = !string.IsNullOrWhiteSpace(title) ? title : " ";
            propertyMap.Add("Text", titleText);
            propertyMap.Add("UnitSizeHeight", layerView.StyleData.TitleData.Height);
            propertyMap.Add("PointSize", layerView.StyleData.TitleData.PointSize);
            propertyMap.Add("ThemeTextColorChip", layerView.StyleData.TitleData.ColorChip);
            propertyMap.Add("TextWeight", layerView.StyleData.TitleData.TextWight);
            // "layer" titles are flagged to show only while focused.
            if (layerView.StyleData.TitleData.Type == "layer")
            {
                propertyMap.Add("ShowOnlyFocused", true);
            }
        }

        public override void DisposeItem(TileView view)
        {
            // The type is read before UnbindData. The view goes back to the recycler only when one
            // exists and the type is "Undefined"; every other view is disposed outright.
            string tileType = view.TileType;
            view.UnbindData();

            if(recycler != null && tileType == "Undefined")
            {
                recycler.Put(tileType, view);
            }
            else
            {
                view.DisposeItem();
                view = null;
            }
        }

        public bool IsGroupDividerVisible(int groupIndex)
        {
            // Same next-group test as IsNeedGroupDivider, but without the style's UseGroupDivider
            // flag.
            FSLogger.Assert(groupIndex != (GetGroupCount() - 1), "Error group index, it's the last group!");

            return GetGroupItem(groupIndex + 1)?.Tile != null;
        }

        internal void OnVisibilityChanged(bool isVisible)
        {
            FSLogger.Debug($"background visibility changed to {isVisible}");
            // Does nothing when no handler is attached; the same holds for LayerVisibilityChanged
            // below.
            VisibilityChanged?.Invoke(isVisible);
        }
        internal void OnLayerVisibilityChanged()
        {
            FSLogger.Debug( $"OnLayerVisibilityChanged" );
            LayerVisibilityChanged?.Invoke();
        }

        protected override void BindData(TileView view, TileViewModel data)
        {
            base.BindData(view, data);
            // Full opacity is restored on every bind, so a view dimmed to 0.4 by
            // SettingListLayerView.OnUpdateItem is shown opaque once it is rebound.
            view.Opacity = 1.0f;
        }
    }

    /// <summary>
    /// Horizontal linear layout of a main title and a subtitle, each styled from its own part of
    /// the style data. Showing or hiding the subtitle on focus is followed by a relayout, so the
    /// component height tracks the layout.
    /// </summary>
    internal class CustomTitle : Component
    {
        private Layout rootLayout;
        private TextBox mainText;
        private TextBox subText;

        public CustomTitle(LayerViewStyleData styleData)
        {
            rootLayout = new Layout(LayoutTypes.LayoutLinear);
            rootLayout.LayoutParam.ItemGap = 0;
            rootLayout.LayoutParam.Align = Aligns.LEFT | Aligns.V_CENTER;
            rootLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            Add(rootLayout);

            mainText = new TextBox("C_TextBoxSingleLine_01") {
                    HorizontalAlign = HorizontalAlignment.Begin,
                    VerticalAlign = VerticalAlignment.Center,
                    PointSize = styleData.TitleData.PointSize,
                    ThemeTextColorChip = styleData.TitleData.ColorChip,
                    TextWeight = styleData.TitleData.TextWight,
                    UnitSizeHeight = styleData.TitleData.Height
            };
            mainText.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FitToChildren;
            mainText.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;
            rootLayout.Add(mainText);

            subText = new TextBox("C_TextBoxSingleLine_01") {
                    HorizontalAlign = HorizontalAlignment.Begin,
                    VerticalAlign = VerticalAlignment.Center,
                    PointSize = styleData.SubtitleData.PointSize,
                    ThemeTextColorChip = styleData.SubtitleData.ColorChip,
                    TextWeight = styleData.SubtitleData.TextWight,
                    UnitSizeHeight = styleData.SubtitleData.Height,
                    OverflowOption = 5
            };
            subText.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FitToChildren;
            subText.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;
            rootLayout.Add(subText);

            // The SubText is hide when the group is not focused.
            subText.Hide();
        }


        protected override void Dispose(DisposeTypes type)
        {
            // Repeated disposal returns early; the text boxes and layout are released only on
            // explicit disposal, before the base dispose runs.
            if ( Disposed )
            {
                return;
            }

            if ( type == DisposeTypes.Explicit )
            {
                EraseUtil.DisposeAndErase( ref mainText );
                EraseUtil.DisposeAndErase( ref subText );
                EraseUtil.DisposeAndErase( ref rootLayout );
            }

            base.Dispose( type );
        }

        public void UpdateText(string title, string subtitle)
        {
            // Text is assigned only when it differs, which avoids redundant text updates.
            if (mainText.Text != title)
            {
                mainText.Text = title;
            }

            if (subText.Text != subtitle)
            {
                subText.Text = subtitle;
            }
        }

        public override void UpdateLayout()
        {
            // Width flows from this component into the layout, and height flows back after layout,
            // so the title's height follows whether the subtitle is shown.
            rootLayout.UnitSizeWidth = UnitSizeWidth;
            rootLayout.UpdateLayout();
            UnitSizeHeight = rootLayout.UnitSizeHeight;
        }

        public override void OnFocusGained()
        {
            subText.Show();
            UpdateLayout();
        }

        public override void OnFocusLost()
        {
            subText.Hide();
            UpdateLayout();
        }
    }
}
