/*
 * Turns a tile's layer configuration into the flat set of sizes, gaps, scales and mode strings
 * that a layer view reads. Update chooses a LayerDetail source: either the forced style name, or
 * the layer_style found in the tile's UI extension data. A recognised style name swaps that source
 * for a built-in preset object. UpdateStyleData then fills the properties from the chosen detail,
 * falling back to VPGUIConfig defaults where no detail or value is available, and derives
 * dependent values such as title type, divider use, subtitle motion and an automatic layer height.
 * In portrait mode a second pass overrides selected values with their portrait counterparts and
 * recomputes the height from the adjusted parts.
 */
using Newtonsoft.Json;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;
using static Tizen.TV.UIFW.UIConfig.CustomizingUtil;
using static Tizen.TV.UIFW.UIConfig.ModelConfigUtil;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// Layer view style class
    /// </summary>
    public class LayerViewStyleData
    {
        /// <summary>
        /// Update refills this instance in place instead of replacing it; its Type is derived from
        /// its Height, not read directly from the detail.
        /// </summary>
        public TitleStyleData TitleData = new TitleStyleData();
        /// <summary>
        /// Filled from the subtitle_ fields of the detail; UpdateStyleData leaves its Type unset
        /// and always sets its ShowAttribute to the same fixed value.
        /// </summary>
        public TitleStyleData SubtitleData = new TitleStyleData();

        /// <summary>
        /// Title data of Layer view
        /// </summary>
        public class TitleStyleData
        {
            /// <summary>
            /// height
            /// </summary>
            public int Height { get; set; }

            /// <summary>
            /// color chip
            /// </summary>
            public string ColorChip { get; set; }

            /// <summary>
            /// pt point size
            /// </summary>
            public int PointSize { get; set; }

            /// <summary>
            /// weight
            /// </summary>
            public string TextWight { get; set; }

            /// <summary>
            /// type of the tilte
            /// </summary>
            public string Type { get; set; }

            /// <summary>
            /// title
            /// </summary>
            public string Title { get; set; }
            
            /// <summary>
            /// showattribute
            /// </summary>
            public string ShowAttribute { get; set; }
        }

        /// <summary>
        /// Use Line-type divide line or not
        /// </summary>
        public bool UseGroupDivider { get; set; }

        /// <summary>
        /// Distance between the divider group
        /// </summary>
        public int GroupGap { get; set; }

        /// <summary>
        /// Background ColoChip of Layer
        /// </summary>
        public string BGColorChip { get; set; }

        /// <summary>
        /// The height of layer
        /// </summary>
        public int LayerHeight { get; set; }

        /// <summary>
        /// Top position of list(under title)
        /// </summary>
        public int ListTopPadding { get; set; }

        /// <summary>
        /// the padding for       left side.
        /// </summary>
        public int ListLeftPadding { get; set; }

        /// <summary>
        /// used only in portrait mode => a layer will be reduced the height of above
        /// </summary>
        public int PortraitReduceTopGap { get; set; }

        /// <summary>
        /// used only in portrait mode => a layer will be reduced the height of below
        /// </summary>
        public int PortraitReduceBottomGap { get; set; }

        /// <summary>
        /// Item height
        /// </summary>
        public int ContentHeight { get; set; } = VPGUIConfig.DEFAULT_CONTENT_HEIGHT;

        /// <summary>
        /// Fix focus to center
        /// </summary>
        public bool FixedFocus { get; set; }

        /// <summary>
        /// type of indicator
        /// </summary>
        public string FocusType { get; set; }

        /// <summary>
        /// mode of description
        /// </summary>
        public string DescriptionType { get; set; }

        /// <summary>
        /// how to display focused scroll.
        /// The height of list is maintained when scrolling
        /// </summary>
        public string ScrollType { get; set; }

        /// <summary>
        /// if scrollType is offset then we have to offset
        /// </summary>
        public int ScrollOffset { get; set; }

        /// <summary>
        /// scale of focused item
        /// </summary>
        public float FocusedScale { get; set; } = VPGUIConfig.DEFAULT_FOCUSED_SCALE;

        /// <summary>
        /// scale of selected item
        /// </summary>
        public float SelectedScale { get; set; } = VPGUIConfig.DEFAULT_SELECTED_SCALE;

        /// <summary>
        /// Gap between Title bar <=> region Item    =>> this variable is used to resize layer height layer height = item height + titleheight + title list gap
        /// </summary>
        public int TitleGap { get; set; }

        /// <summary>
        /// Gap between item   =>> used to reaizz middle item region height
        /// </summary>
        public int ItemGap { get; set; }

        /// <summary>
        /// whether to use "SubtitlePushKeep"
        /// </summary>
        public string SubtitleMotion { get; set; }

        /// <summary>
        /// whether to display remind day
        /// </summary>
        public bool RemindEnabled { get; set; }

        /// <summary>
        /// whether to display when add group not only added.
        /// </summary>
        public bool NotifyAddGroup { get; set; }

        /// <summary>
        /// whether display urgent Layer or not"
        /// </summary>
        public bool UrgentLayer { get; set; }

        /// <summary>
        /// expected width for the device.
        /// </summary>
        public int ExpectedWidth { get; set; }

        /// <summary>
        /// layerStyle from TCP.
        /// </summary>
        public string LayerStyle { get; set; }

        /// <summary>
        /// Updates the LayerViewStyle data.
        /// </summary>
        /// <param name="parentTile">ParentTile of Layerview</param>
        /// <param name="forcedLayerStyle">Are we forcing a layer?</param>
        public void Update(Tile parentTile, string forcedLayerStyle = null)
        {
            // A null tile only logs, so every property keeps the values from the previous
            // successful Update, or from its initializer on a fresh object.
            if (parentTile == null)
            {
                FSLogger.ErrorC("parentTile is null");
                return;
            }

            // Stays null when a style is forced, because the tile's own extension data is read
            // only in the non-forced branch.
            LayerDetail layerDetail = null;
            if (string.IsNullOrEmpty(forcedLayerStyle))
            {
                // Json.NET's ToObject maps the tile's UI extension data onto a LayerDetail; a
                // missing element or extension leaves both the detail and LayerStyle null.
                layerDetail = parentTile.CurrentElement?.UiExtension?.ToObject<LayerDetail>();
                LayerStyle = layerDetail?.layer_style;
            }
            else
            {
                // A forced name wins over anything the tile carries and the tile data is never
                // parsed, so a forced name that matches no case ends with a null detail and pure
                // defaults.
                LayerStyle = forcedLayerStyle;
            }

            // A null, empty or blank style skips the preset lookup, and the parsed detail, if any,
            // is used exactly as the tile supplied it.
            if (!string.IsNullOrWhiteSpace(LayerStyle))
            {
                FSLogger.DebugC("layerDetail.layer_style = %s1", LayerStyle);

                // A recognised name throws away the parsed detail and uses a fresh preset instead,
                // so no other value from the tile's extension data survives for these styles. For
                // example, "bigcontent02" yields a MediaContentLineDetail whose description type
                // is "onlytitle".
                switch (LayerStyle)
                {
                    // The three bigcontent styles share one preset class and differ only in the
                    // description type passed in ("full", "onlytitle", "off") and the style name
                    // stored back.
                    case "bigcontent01":
                        layerDetail = new MediaContentLineDetail("full", "bigcontent01", true);
                        break;
                    case "bigcontent02":
                        layerDetail = new MediaContentLineDetail("onlytitle", "bigcontent02", true);
                        break;
                    case "bigcontent03":
                        layerDetail = new MediaContentLineDetail("off", "bigcontent03", true);
                        break;
                    // The smallcontent styles follow the same three description types as
                    // bigcontent, but use the preset whose portrait heights are smaller (36 layer,
                    // 21 content instead of 45 and 31).
                    case "smallcontent01":
                        layerDetail = new MediaSmallContentLineDetail("full", "smallcontent01", false);
                        break;
                    case "smallcontent02":
                        layerDetail = new MediaSmallContentLineDetail("onlytitle", "smallcontent02", false);
                        break;
                    case "smallcontent03":
                        layerDetail = new MediaSmallContentLineDetail("off", "smallcontent03", false);
                        break;
                    case "webappline01":
                        layerDetail = new MediaWebAppLineDetail();
                        break;
                    case "dynamiclist01":
                        layerDetail = new DynamicLineDetail();
                        break;
                    case "thumbnailbanner01":
                        layerDetail = new DynamicThumnailDetail();
                        break;
                    case "applist01":
                        layerDetail = new MediaAppsLineDetail01();
                        break;
                    case "topbanner01":
                        layerDetail = new MediaTopBannerLineDetail01();
                        break;
                    case "topbanner02":
                        layerDetail = new MediaTopBannerLineDetail02();
                        break;
                    case "topfullbanner01":
                        layerDetail = new MediaTopFullBannerLineDetail01();
                        break;
                    case "bannerlist01":
                        layerDetail = new MediaBannerListLineDetail01();
                        break;
                    case "bannerlist02":
                        layerDetail = new MediaBannerListLineDetail02();
                        break;
                    case "optionlist01":
                        layerDetail = new MediaOptionLineDetail01();
                        break;
                    case "onnow01":
                        layerDetail = new MediaOnNowLineDetail01();
                        break;
                    case "onnow02":
                        layerDetail = new MediaOnNowLineDetail02();
                        break;
                    case "bottomlist01":
                        layerDetail = new MediaBottomLineDetail01();
                        break;
                    case "systemlist01":
                        layerDetail = new SystemLineDetail01();
                        break;
                    case "systemlist02":
                        layerDetail = new SystemLineDetail02();
                        break;
                    case "systemlist03":
                        layerDetail = new SystemLineDetail03();
                        break;
                    case "systemlist04":
                        layerDetail = new SystemLineDetail04();
                        break;
                    case "systemeditlist01":
                        layerDetail = new SystemEditLineDetail01();
                        break;
                    // This preset stores "systemcommonlist" in its own layer_style, while
                    // LayerStyle here keeps the matched name "systemlauncher".
                    case "systemlauncher":
                        layerDetail = new SystemLauncherLineDetail();
                        break;
                    case "systemtopmenu":
                        layerDetail = new SystemTopMenuLineDetail();
                        break;
                    case "partialuilist01":
                        layerDetail = new PartialUILineDetail01();
                        break;
                    // An unmatched name only logs: the detail parsed from the tile stays in use,
                    // or the detail stays null when the style was forced.
                    default:
                        FSLogger.ErrorC("%s1 is not in case!", this.LayerStyle);
                        break;
                }
            }

            // Runs even when no detail was found; then every value comes from the VPGUIConfig
            // defaults and the fixed fallbacks in UpdateStyleData.
            UpdateStyleData(parentTile, layerDetail);
            layerDetail = null;
        }

        /// <summary>
        /// Works in two passes: the landscape values with defaults first, then portrait overrides
        /// whose fallbacks are the landscape results just computed. The second pass therefore must
        /// come after the first, and values derived only in the first pass (TitleData.Type,
        /// UseGroupDivider, FixedFocus, SubtitleMotion) are not derived again.
        /// </summary>
        private void UpdateStyleData(Tile parentTile, LayerDetail layerDetail)
        {
            // Title                        
            this.TitleData.Title = parentTile.CurrentElement?.Title;
            // Each ?? here yields the VPGUIConfig default when the detail is null or carries no
            // value for that field.
            this.TitleData.TextWight = layerDetail?.title_weight ?? VPGUIConfig.DEFAULT_TITLE_WEIGHT;
            // The detail's font size goes through GetPointSize, so PointSize holds the converted
            // value rather than the raw font size.
            this.TitleData.PointSize = VPGUIConfig.GetPointSize(layerDetail?.title_font_size ?? VPGUIConfig.DEFAULT_TITLE_FONT_SIZE);
            this.TitleData.ColorChip = layerDetail?.title_color_chip ?? VPGUIConfig.DEFAULT_TITLE_COLOR_CHIP;
            this.TitleData.ShowAttribute = layerDetail?.title_show_attribute ?? VPGUIConfig.DEFAULT_TITLE_SHOW_ATTRIBUTE;

            // Sub Title
            SubtitleData.Title = parentTile.CurrentElement?.Subtitle;
            SubtitleData.TextWight = layerDetail?.subtitle_weight ?? VPGUIConfig.DEFAULT_SUBTITLE_WEIGHT;
            SubtitleData.PointSize = VPGUIConfig.GetPointSize(layerDetail?.subtitle_font_size ?? VPGUIConfig.DEFAULT_SUBTITLE_FONT_SIZE);
            SubtitleData.ColorChip = layerDetail?.subtitle_color_chip ?? VPGUIConfig.DEFAULT_SUBTITLE_COLOR_CHIP;
            // The subtitle's show attribute ignores the detail and is always "HighlightedOnly".
            SubtitleData.ShowAttribute = "HighlightedOnly";
            SubtitleData.Height = layerDetail?.subtitle_height ?? VPGUIConfig.DEFAULT_SUBTITLE_HEIGHT;

            // The title type is resolved before the height because a "none" type decides the
            // height.
            var tiltetype = layerDetail?.title_type ?? VPGUIConfig.DEFAULT_TITLE_TYPE;
            // A "none" type forces height 0 even if the detail supplies a title_height.
            this.TitleData.Height = (tiltetype == "none") ? 0 :
                layerDetail?.title_height ?? VPGUIConfig.DEFAULT_TITLE_HEIGHT;
            // A zero height also turns any type into "none". For example, type "layer" with
            // title_height 0 ends as Height 0 and Type "none".
            this.TitleData.Type = (this.TitleData.Height == 0) ? "none" : tiltetype;

            // The gap is 0 unless group_divider is true. When it is true, a positive group_gap is
            // used, otherwise DEFAULT_GROUP_GAP. For example, systemlist03 enables the divider
            // without assigning group_gap, so it gets the default.
            this.GroupGap = (layerDetail?.group_divider == true) ? layerDetail?.group_gap > 0
                ? layerDetail.group_gap
                : VPGUIConfig.DEFAULT_GROUP_GAP : 0;
            // A gap of exactly 1 still leaves the divider off; only 2 or more turns it on.
            // Portrait changes to GroupGap below do not update this flag.
            UseGroupDivider = (this.GroupGap > 1) ? true : false;

            this.FocusType = layerDetail?.layer_focus_type ?? VPGUIConfig.DEFAULT_FOCUS_TYPE;
            // Only the focus type "fixed" pins focus; "lastposition" and any other value leave it
            // free.
            this.FixedFocus = (this.FocusType == "fixed") ? true : false;
            this.DescriptionType = layerDetail?.description_type ?? VPGUIConfig.DEFAULT_DESCRIPTION_TYPE;
            this.FocusedScale = layerDetail?.focused_scale ?? VPGUIConfig.DEFAULT_FOCUSED_SCALE;
            this.SelectedScale = layerDetail?.selected_scale ?? VPGUIConfig.DEFAULT_SELECTED_SCALE;
            // Uses the landscape title type. For example, onnow02 (lastposition focus, "group"
            // title) gets "Push", while any fixed-focus layer or any "layer" title gets
            // "PushKeep".
            this.SubtitleMotion = (this.FixedFocus || this.TitleData.Type == "layer") ? "PushKeep" : "Push";

            this.ItemGap = layerDetail?.item_gap ?? VPGUIConfig.DEFAULT_ITEM_GAP;
            this.TitleGap = layerDetail?.title_gap ?? VPGUIConfig.DEFAULT_TITLE_GAP;
            this.ContentHeight = layerDetail?.content_height ?? VPGUIConfig.DEFAULT_CONTENT_HEIGHT;
            this.ListTopPadding = layerDetail?.list_top_padding ?? VPGUIConfig.DEFAULT_LIST_TOP_PADDING;
            this.ListLeftPadding = layerDetail?.list_left_padding ?? VPGUIConfig.DEFAULT_LIST_LEFT_PADDING;
            // The automatic height sums the parts stacked in the layer. For example, content 36 +
            // title 6 + top padding 5 + title gap 1 = 48.
            var autoHeight = this.ContentHeight + this.TitleData.Height + this.ListTopPadding + this.TitleGap;
            // A positive layer_height wins over the sum; a zero, negative or missing value uses
            // autoHeight.
            this.LayerHeight = (layerDetail?.layer_height > 0) ? layerDetail.layer_height : autoHeight;
            this.NotifyAddGroup = (layerDetail?.notify_add_group == true) ? true : false;

            // A blank or missing scroll type falls back to the default.
            this.ScrollType = string.IsNullOrWhiteSpace(layerDetail?.scroll_type)
                ? VPGUIConfig.DEFAULT_SCROLL_TYPE : layerDetail.scroll_type;
            // Only a positive offset is taken, so a preset offset of 0 (as in applist01) ends as
            // DEFAULT_SCROLL_OFFSET.
            this.ScrollOffset = (layerDetail?.scroll_offset > 0)
                ? layerDetail.scroll_offset : VPGUIConfig.DEFAULT_SCROLL_OFFSET;

            // A blank or missing chip name falls back to the default layer chip.
            this.BGColorChip = string.IsNullOrWhiteSpace(layerDetail?.layer_colorchip)
                ? VPGUIConfig.DEFAULT_LAYER_COLORCHIP : layerDetail.layer_colorchip;

            this.RemindEnabled = layerDetail?.remind_enabled ?? VPGUIConfig.DEFAULT_REMIND_ENABLED;
            // Both reduce gaps become 0 unless the detail gives a positive value; they have no
            // VPGUIConfig default.
            this.PortraitReduceTopGap = (layerDetail?.portrait_reduce_top_gap > 0) ? layerDetail.portrait_reduce_top_gap : 0;
            this.PortraitReduceBottomGap = (layerDetail?.portrait_reduce_bottom_gap > 0) ? layerDetail.portrait_reduce_bottom_gap : 0;

            this.UrgentLayer = layerDetail?.urgent_layer ?? false;
            // Falls back to 48 only when the detail is null or has no value for expected_width.
            this.ExpectedWidth = layerDetail?.expected_width ?? 48;

            // The portrait checks differ: the >= 0 tests accept 0 as a real override, while the >
            // 0 tests treat 0 as "keep the landscape value".
            if (CurrentState.PortraitMode)
            {
                // A blank portrait scroll type keeps the landscape type. For example, optionlist01
                // goes from "bottom" to "fit".
                this.ScrollType = !string.IsNullOrWhiteSpace(layerDetail?.portrait_scroll_type)
                    ? layerDetail.portrait_scroll_type : ScrollType;
                // Unlike the landscape rule, a portrait offset of 0 is applied. For example,
                // dynamiclist01 goes from 20 to 45.
                this.ScrollOffset = (layerDetail?.portrait_scroll_offset >= 0)
                    ? layerDetail.portrait_scroll_offset : ScrollOffset;
                // For example, dynamiclist01 content goes from 36 to 21.
                this.ContentHeight = (layerDetail?.portrait_content_height >= 0)
                    ? layerDetail.portrait_content_height : ContentHeight;
                this.ListTopPadding = (layerDetail?.portrait_list_top_padding >= 0)
                    ? layerDetail.portrait_list_top_padding : ListTopPadding;
                // A "none" type still forces 0. Otherwise only a positive portrait height replaces
                // the landscape one, for example 6 to 5 for the content presets.
                this.TitleData.Height = (tiltetype == "none") ? 0 :
                    (layerDetail?.portrait_title_height > 0) ? layerDetail.portrait_title_height : TitleData.Height;
                // TitleData.PointSize already went through GetPointSize above, so without a
                // portrait size the converted value is kept as it is.
                this.TitleData.PointSize = (layerDetail?.portrait_title_font_size > 0) ?
                    VPGUIConfig.GetPointSize(layerDetail.portrait_title_font_size) : TitleData.PointSize;

                // A portrait item gap of 0 or more replaces the landscape gap, for example 5 to 3
                // for dynamiclist01.
                this.ItemGap = (layerDetail?.portrait_item_gap >= 0) ? layerDetail.portrait_item_gap : ItemGap;

                // Applied even when group_divider is false, and it bypasses the DEFAULT_GROUP_GAP
                // fallback used above.
                this.GroupGap = (layerDetail?.portrait_group_gap >= 0) ? layerDetail.portrait_group_gap : GroupGap;
                // Only a positive portrait scale is taken. For example, applist01 goes from 1.38
                // to 1.2.
                this.FocusedScale = ((layerDetail != null) && (layerDetail.portrait_focused_scale > 0)) ?
                    layerDetail.portrait_focused_scale : FocusedScale;

                // Only a positive portrait title gap replaces the landscape one. For example,
                // optionlist01 goes from 5 to 4.
                this.TitleGap = (layerDetail?.portrait_title_gap > 0) ? layerDetail.portrait_title_gap : TitleGap;

                var autoPortraitHeight = this.ContentHeight + this.TitleData.Height + this.ListTopPadding + this.TitleGap;
                // Three-way choice: a positive portrait height wins; otherwise a positive
                // landscape layer_height is kept as is; only when neither exists is the height
                // re-summed from the portrait-adjusted parts. For example, bannerlist01 keeps 38
                // even though its portrait content shrinks to 19.
                this.LayerHeight = (layerDetail?.portrait_layer_height > 0) ? layerDetail.portrait_layer_height 
                    :(layerDetail?.layer_height > 0) ? LayerHeight : autoPortraitHeight;
            }
        }
    }
}
