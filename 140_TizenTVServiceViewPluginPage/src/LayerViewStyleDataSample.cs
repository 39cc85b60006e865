/*
 * Built-in LayerDetail presets that LayerViewStyleData.Update uses in place of a tile's own layout
 * data whenever the tile's layer style name matches one of them. Each constructor only assigns
 * fields. The values are read later by UpdateStyleData, which applies defaults to anything missing
 * or not positive and reads the portrait_ fields only in portrait mode. Fields a preset does not
 * assign keep whatever LayerDetail starts them with. A new instance is built on every matching
 * Update, so the ColorChipTable checks in the system presets run each time such a layer is styled.
 */
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// Preset for "dynamiclist01". Fixed focus plus a "layer" title gives SubtitleMotion
    /// "PushKeep". Explicit heights (53 landscape, 36 portrait) mean the automatic height sum is
    /// never used.
    /// </summary>
    public class DynamicLineDetail : LayerDetail
    {
        public DynamicLineDetail()
        {
            // With the divider off, GroupGap resolves to 0 and UseGroupDivider to false.
            group_divider = false;
            layer_height = 53;
            layer_colorchip = VPGUIConfig.DEFAULT_LAYER_COLORCHIP;
            content_height = 36;
            title_color_chip = VPGUIConfig.DEFAULT_TITLE_COLOR_CHIP;
            title_font_size = VPGUIConfig.DEFAULT_TITLE_FONT_SIZE;
            title_weight = VPGUIConfig.DEFAULT_TITLE_WEIGHT;
            title_height = 6;
            title_type = "layer";
            layer_focus_type = "fixed";
            description_type = "dynamiclinetitle";
            layer_type = "dynamiclist";
            // Overrides the default show attribute so the title is shown only while the layer is
            // unfocused.
            title_show_attribute = "UnfocusedOnly";
            focused_scale = 1.1f;
            selected_scale = 1.1f;
            // Offset scrolling: 20 in landscape, replaced by portrait_scroll_offset 45 in
            // portrait.
            scroll_type = "offset";
            scroll_offset = 20;
            layer_style = "dynamiclist01";
            list_top_padding = 5;
            list_left_padding = 10;
            item_gap = 5;
            expected_width = 64;
            portrait_layer_height = 36;
            portrait_content_height = 21;
            portrait_title_height = 5;
            // In portrait this size goes through GetPointSize and replaces the landscape point
            // size.
            portrait_title_font_size = 24;
            portrait_scroll_offset = 45;
            portrait_list_top_padding = 4;
            portrait_item_gap = 3;
        }
    }

    /// <summary>
    /// Preset for "thumbnailbanner01". A "none" title keeps TitleData at height 0 and type "none".
    /// Focus type, chips and fonts are not assigned, so they come from LayerDetail's initial values
    /// or the VPGUIConfig defaults.
    /// </summary>
    public class DynamicThumnailDetail : LayerDetail
    {
        public DynamicThumnailDetail()
        {
            group_divider = false;
            layer_height = 120;
            title_height = 0;
            title_type = "none";
            description_type = "off";
            layer_type = "thumbnailbanner";
            focused_scale = 1.08f;
            selected_scale = 1.08f;
            // scroll_offset is not assigned, so ScrollOffset falls back to DEFAULT_SCROLL_OFFSET
            // unless LayerDetail starts it positive.
            scroll_type = "top";
            layer_style = "thumbnailbanner01";
            list_top_padding = 12;
            item_gap = 3;
            // Replaces the landscape layer_height of 120 in portrait; no portrait content height
            // is set here.
            portrait_layer_height = 225;
        }
    }

    /// <summary>
    /// Shared preset for the three bigcontent styles. The caller supplies the description type and
    /// the style name. Its portrait sizes (45 layer, 31 content) are larger than the smallcontent
    /// preset's.
    /// </summary>
    public class MediaContentLineDetail : LayerDetail
    {
        public MediaContentLineDetail(string descriptionType, string layerStyle, bool bigContent)
        {
            group_divider = false;
            // A positive value, so the landscape sum of content, title, padding and title gap is
            // ignored for this preset.
            layer_height = 55;
            layer_colorchip = VPGUIConfig.DEFAULT_LAYER_COLORCHIP;
            content_height = 36;
            title_height = 6;
            title_color_chip = VPGUIConfig.DEFAULT_TITLE_COLOR_CHIP;
            title_font_size = VPGUIConfig.DEFAULT_TITLE_FONT_SIZE;
            title_weight = VPGUIConfig.DEFAULT_TITLE_WEIGHT;
            title_type = "layer";
            layer_focus_type = "fixed";
            description_type = descriptionType;
            layer_type = "list";
            focused_scale = 1.1f;
            selected_scale = 1.1f;
            scroll_type = "offset";
            scroll_offset = 24;
            layer_style = layerStyle;
            list_top_padding = 5;
            item_gap = 5;
            expected_width = 64;
            // The portrait title size replaces the landscape point size, while
            // portrait_title_height 5 replaces the title height of 6.
            portrait_title_font_size = 24;
            portrait_layer_height = 45;
            portrait_list_top_padding = 4;
            portrait_item_gap = 2;
            portrait_scroll_offset = 45;
            portrait_content_height = 31;
            portrait_title_height = 5;
        }
    }

    /// <summary>
    /// Preset for the smallcontent styles; apart from the portrait sizes it matches the
    /// bigcontent preset, and bigContent is not read.
    /// </summary>
    public class MediaSmallContentLineDetail : LayerDetail
    {
        /// <summary>
        /// Called with a description type of "full", "onlytitle" or "off", paired with the matching
        /// smallcontent style name.
        /// </summary>
        public MediaSmallContentLineDetail(string descriptionType, string layerStyle, bool bigContent)
        {
            group_divider = false;
            layer_height = 55;
            layer_colorchip = VPGUIConfig.DEFAULT_LAYER_COLORCHIP;
            content_height = 36;
            title_height = 6;
            title_color_chip = VPGUIConfig.DEFAULT_TITLE_COLOR_CHIP;
            title_font_size = VPGUIConfig.DEFAULT_TITLE_FONT_SIZE;
            title_weight = VPGUIConfig.DEFAULT_TITLE_WEIGHT;
            title_type = "layer";
            layer_focus_type = "fixed";
            description_type = descriptionType;
            layer_type = "list";
            focused_scale = 1.1f;
            selected_scale = 1.1f;
            scroll_type = "offset";
            scroll_offset = 24;
            layer_style = layerStyle;
            list_top_padding = 5;
            item_gap = 5;
            expected_width = 64;
            // These portrait values are the only settings that set this preset apart from the
            // bigcontent one.
            portrait_layer_height = 36;
            portrait_content_height = 21;
            portrait_title_height = 5;
            portrait_title_font_size = 24;
            portrait_scroll_offset = 45;
            portrait_list_top_padding = 4;
            portrait_item_gap = 3;
        }
    }

    /// <summary>
    /// Preset for "webappline01". It matches the smallcontent preset except for a fixed "onlytitle"
    /// description and an enabled group divider.
    /// </summary>
    public class MediaWebAppLineDetail : LayerDetail
    {
        public MediaWebAppLineDetail()
        {
            // Together with group_gap 5 this gives GroupGap 5, which is above 1, so
            // UseGroupDivider becomes true.
            group_divider = true;
            layer_height = 55;
            layer_colorchip = VPGUIConfig.DEFAULT_LAYER_COLORCHIP;
            content_height = 36;
            title_height = 6;
            title_color_chip = VPGUIConfig.DEFAULT_TITLE_COLOR_CHIP;
            title_font_size = VPGUIConfig.DEFAULT_TITLE_FONT_SIZE;
            title_weight = VPGUIConfig.DEFAULT_TITLE_WEIGHT;
            title_type = "layer";
            layer_focus_type = "fixed";
            description_type = "onlytitle";
            layer_type = "list";
            focused_scale = 1.1f;
            selected_scale = 1.1f;
            scroll_type = "offset";
            scroll_offset = 24;
            layer_style = "webappline01";
            list_top_padding = 5;
            item_gap = 5;
            group_gap = 5;
            expected_width = 64;
            portrait_layer_height = 36;
            portrait_content_height = 21;
            portrait_title_height = 5;
            portrait_title_font_size = 24;
            portrait_scroll_offset = 45;
            portrait_list_top_padding = 4;
            portrait_item_gap = 3;
        }
    }

    /// <summary>
    /// Preset for "applist01". With no title, lastposition focus and a "none" type, SubtitleMotion
    /// is "Push". The focused scale of 1.38 drops to 1.2 in portrait.
    /// </summary>
    public class MediaAppsLineDetail01 : LayerDetail
    {
        public MediaAppsLineDetail01()
        {
            group_divider = false;
            layer_height = 20;
            layer_colorchip = VPGUIConfig.DEFAULT_LAYER_COLORCHIP;
            content_height = 13;
            title_height = 0;
            // Assigned explicitly so TitleGap is 0 rather than a default.
            title_gap = 0;
            title_color_chip = VPGUIConfig.DEFAULT_TITLE_COLOR_CHIP;
            title_font_size = VPGUIConfig.DEFAULT_TITLE_FONT_SIZE;
            title_weight = VPGUIConfig.DEFAULT_TITLE_WEIGHT;
            title_type = "none";
            layer_focus_type = "lastposition";
            description_type = "off";
            layer_type = "applist";
            focused_scale = 1.38f;
            selected_scale = 1.2f;
            scroll_type = "top";
            // An offset of 0 fails the positive check, so the landscape ScrollOffset ends as
            // DEFAULT_SCROLL_OFFSET.
            scroll_offset = 0;
            layer_style = "applist01";
            list_top_padding = 4;
            item_gap = 2;
            expected_width = 13;
            portrait_focused_scale = 1.2f;
            // Replaces the landscape height of 20 in portrait; content becomes 8 and the top
            // padding becomes 3.
            portrait_layer_height = 13;
            portrait_content_height = 8;
            portrait_title_font_size = 24;
            portrait_list_top_padding = 3;
            portrait_item_gap = 1;

        }
    }
    
    /// <summary>
    /// Preset for "onnow01". A "group" title with fixed focus gives "PushKeep", and the divider is
    /// on with a gap of 4.
    /// </summary>
    public class MediaOnNowLineDetail01 : LayerDetail
    {
        public MediaOnNowLineDetail01()
        {
            group_divider = true;
            layer_height = 41;
            layer_colorchip = VPGUIConfig.DEFAULT_LAYER_COLORCHIP;
            content_height = 27;
            title_height = 6;
            title_color_chip = VPGUIConfig.DEFAULT_TITLE_COLOR_CHIP;
            title_font_size = VPGUIConfig.DEFAULT_TITLE_FONT_SIZE;
            title_weight = VPGUIConfig.DEFAULT_TITLE_WEIGHT;
            title_type = "group";
            layer_focus_type = "fixed";
            description_type = "off";
            // Sets NotifyAddGroup; no other preset here assigns notify_add_group.
            notify_add_group = true;
            layer_type = "list";
            focused_scale = 1.1f;
            selected_scale = 1.1f;
            scroll_type = "top";
            scroll_offset = 0;
            layer_style = "onnow01";
            list_top_padding = 5;
            // Read directly into UrgentLayer; layers without this field set get false.
            urgent_layer = true;
            group_gap = 4;
            item_gap = 4;
            expected_width = 43;
            portrait_layer_height = 36;
            portrait_item_gap = 3;
            portrait_list_top_padding = 4;
            portrait_content_height = 21;
            portrait_title_height = 5;
            portrait_title_font_size = 24;
        }
    }

    /// <summary>
    /// Preset for "onnow02". Unlike onnow01 it uses lastposition focus, so SubtitleMotion becomes
    /// "Push". It also does not assign notify_add_group or item_gap, and it uses a group gap of 5.
    /// </summary>
    public class MediaOnNowLineDetail02 : LayerDetail
    {
        public MediaOnNowLineDetail02()
        {
            group_divider = true;
            layer_height = 41;
            layer_colorchip = VPGUIConfig.DEFAULT_LAYER_COLORCHIP;
            content_height = 27;
            title_height = 6;
            title_color_chip = VPGUIConfig.DEFAULT_TITLE_COLOR_CHIP;
            title_font_size = VPGUIConfig.DEFAULT_TITLE_FONT_SIZE;
            title_weight = VPGUIConfig.DEFAULT_TITLE_WEIGHT;
            title_type = "group";
            layer_focus_type = "lastposition";
            description_type = "off";
            layer_type = "list";
            focused_scale = 1.1f;
            selected_scale = 1.1f;
            scroll_type = "top";
            scroll_offset = 0;
            layer_style = "onnow02";
            urgent_layer = true;
            list_top_padding = 5;
            group_gap = 5;
            expected_width = 43;
            portrait_title_height = 5;
            portrait_content_height = 21;
            portrait_layer_height = 36;
            portrait_title_font_size = 24;
            portrait_list_top_padding = 4;

        }
    }

    /// <summary>
    /// Preset for "topbanner01": a banner with no title and no scaling (both scales 1.0). Content
    /// height equals layer height, 56 in landscape and 31 in portrait.
    /// </summary>
    public class MediaTopBannerLineDetail01 : LayerDetail
    {
        public MediaTopBannerLineDetail01()
        {
            group_divider = false;
            layer_height = 56;
            portrait_layer_height = 31;
            layer_colorchip = VPGUIConfig.DEFAULT_LAYER_COLORCHIP;
            content_height = 56;
            portrait_content_height = 31;

            title_height = 0;
            title_color_chip = VPGUIConfig.DEFAULT_TITLE_COLOR_CHIP;
            title_font_size = VPGUIConfig.DEFAULT_TITLE_FONT_SIZE;
            portrait_title_font_size = 24;
            title_weight = VPGUIConfig.DEFAULT_TITLE_WEIGHT;
            title_type = "none";
            layer_focus_type = "lastposition";
            description_type = "off";
            layer_type = "topbanner";
            focused_scale = 1.0f;
            selected_scale = 1.0f;
            scroll_type = "top";
            scroll_offset = 0;
            layer_style = "topbanner01";
            list_top_padding = 0;
            item_gap = 0;
            expected_width = 208;
        }
    }

    /// <summary>
    /// Topbanner02 inherits every value from topbanner01, because the base constructor runs first.
    /// Only the two portrait heights are then overridden, to 60.
    /// </summary>
    public class MediaTopBannerLineDetail02 : MediaTopBannerLineDetail01
    {
        public MediaTopBannerLineDetail02()
        {
            portrait_layer_height = 60;
            portrait_content_height = 60;
        }
    }

    /// <summary>
    /// Preset for "topfullbanner01". It has the same no-title, unscaled shape as topbanner01 at 62
    /// (33 in portrait), but assigns no chips or title fonts.
    /// </summary>
    public class MediaTopFullBannerLineDetail01 : LayerDetail
    {
        public MediaTopFullBannerLineDetail01()
        {
            group_divider = false;
            layer_height = 62;
            content_height = 62;
            portrait_layer_height = 33;
            portrait_content_height = 33;
            title_height = 0;
            title_type = "none";
            layer_focus_type = "lastposition";
            description_type = "off";
            layer_type = "topfullbanner";
            focused_scale = 1.0f;
            selected_scale = 1.0f;
            scroll_type = "top";
            scroll_offset = 0;
            layer_style = "topfullbanner01";
            list_top_padding = 0;
            item_gap = 0;
            expected_width = 208;
        }
    }

    /// <summary>
    /// Preset for "bannerlist01". No portrait_layer_height is assigned, so in portrait LayerHeight
    /// stays at the landscape 38 while content becomes 19.
    /// </summary>
    public class MediaBannerListLineDetail01 : LayerDetail
    {
        public MediaBannerListLineDetail01()
        {
            group_divider = false;
            layer_height = 38;
            layer_colorchip = VPGUIConfig.DEFAULT_LAYER_COLORCHIP;
            content_height = 22;
            title_height = 6;
            title_color_chip = VPGUIConfig.DEFAULT_TITLE_COLOR_CHIP;
            title_font_size = VPGUIConfig.DEFAULT_TITLE_FONT_SIZE;
            title_weight = VPGUIConfig.DEFAULT_TITLE_WEIGHT;
            title_type = "layer";
            layer_focus_type = "lastposition";
            description_type = "off";
            layer_type = "list";
            focused_scale = 1.1f;
            selected_scale = 1.1f;
            scroll_type = "offset";
            scroll_offset = 24;
            layer_style = "bannerlist01";
            list_top_padding = 4;
            // A title gap of 1 is kept in portrait because no positive portrait_title_gap is
            // given.
            title_gap = 1;
            item_gap = 5;
            expected_width = 52;
            portrait_content_height = 19;
            portrait_title_height = 5;
            portrait_title_font_size = 24;
            portrait_scroll_offset = 45;
            portrait_item_gap = 3;
        }
    }

    /// <summary>
    /// Preset for "bannerlist02". It has no title, fixed focus (so "PushKeep"), unscaled items and
    /// offset scrolling that becomes 45 in portrait.
    /// </summary>
    public class MediaBannerListLineDetail02 : LayerDetail
    {
        public MediaBannerListLineDetail02()
        {
            group_divider = false;
            layer_height = 68;
            content_height = 44;
            title_height = 0;
            title_type = "none";
            layer_focus_type = "fixed";
            description_type = "off";
            layer_type = "list";
            focused_scale = 1.0f;
            selected_scale = 1.0f;
            scroll_type = "offset";
            scroll_offset = 24;
            portrait_scroll_offset = 45;
            layer_style = "bannerlist02";
            list_top_padding = 4;
            title_gap = 0;
            item_gap = 0;
            // Assigned explicitly so RemindEnabled is false here instead of the default.
            remind_enabled = false;
        }
    }

    /// <summary>
    /// Preset for "optionlist01". It scrolls from the "bottom" in landscape and switches to "fit"
    /// in portrait. Its focused scale of 1.188 is larger than its selected scale.
    /// </summary>
    public class MediaOptionLineDetail01 : LayerDetail
    {
        public MediaOptionLineDetail01()
        {
            group_divider = false;
            layer_height = 46;
            layer_colorchip = VPGUIConfig.DEFAULT_LAYER_COLORCHIP;
            content_height = 26;
            title_height = 6;
            title_color_chip = VPGUIConfig.DEFAULT_TITLE_COLOR_CHIP;
            title_font_size = VPGUIConfig.DEFAULT_TITLE_FONT_SIZE;
            title_weight = VPGUIConfig.DEFAULT_TITLE_WEIGHT;
            title_type = "layer";
            layer_focus_type = "lastposition";
            description_type = "off";
            layer_type = "list";
            focused_scale = 1.188f;
            selected_scale = 1.1f;
            scroll_type = "bottom";
            // Picked up in portrait because the scroll type is not blank.
            portrait_scroll_type = "fit";
            layer_style = "optionlist01";
            list_top_padding = 3;
            title_gap = 5;
            portrait_list_top_padding = 3;
            // Positive, so in portrait it replaces the landscape title gap of 5.
            portrait_title_gap = 4;
            portrait_content_height = 24;
            portrait_layer_height = 41;
            portrait_title_height = 5;
            portrait_title_font_size = 24;
            item_gap = 2;
            expected_width = 32;
        }
    }

    /// <summary>
    /// Preset for "bottomlist01". It is a short list with no title and fit scrolling, and its item
    /// gap of 10 is the widest among these presets.
    /// </summary>
    public class MediaBottomLineDetail01 : LayerDetail
    {
        public MediaBottomLineDetail01()
        {
            group_divider = false;
            layer_height = 19;
            content_height = 9;
            title_height = 0;
            title_type = "none";
            layer_focus_type = "lastposition";
            description_type = "off";
            layer_type = "bottomlist";
            focused_scale = 1.0f;
            selected_scale = 1.0f;
            scroll_type = "fit";
            layer_style = "bottomlist01";
            list_top_padding = 0;
            title_gap = 0;
            item_gap = 10;
            expected_width = 9;
        }
    }

    /// <summary>
    /// Preset for "systemeditlist01". It has a "group" title with the divider on and a gap of 13,
    /// indented lists, and a chip chosen from the colour table.
    /// </summary>
    public class SystemEditLineDetail01 : LayerDetail
    {
        public SystemEditLineDetail01()
        {
            group_divider = true;
            layer_height = 43;
            content_height = 26;
            title_height = 6;
            title_type = "group";
            // If the table has the first chip name, that name is used; otherwise the second. The
            // lookup runs each time this preset is built.
            layer_colorchip = ColorChipTable.Instance.ExistColorChip("CC_Home_System280") ? "CC_Home_System280" : "CC_Basic240";
            layer_focus_type = "lastposition";
            description_type = "off";
            layer_type = "systemeditlist";
            focused_scale = 1.2f;
            selected_scale = 1.1f;
            layer_style = "systemeditlist01";
            list_top_padding = 2;
            list_left_padding = 9;
            title_gap = 2;
            group_gap = 13;
            item_gap = 6;
            expected_width = 30;
        }
    }
    /// <summary>
    /// Preset for "systemlist01". It matches the edit list apart from a group gap of 5, no item
    /// gap, and its own layer_type and layer_style.
    /// </summary>
    public class SystemLineDetail01 : LayerDetail
    {
        public SystemLineDetail01()
        {
            group_divider = true;
            layer_height = 43;
            content_height = 26;
            title_height = 6;
            title_type = "group";
            layer_colorchip = ColorChipTable.Instance.ExistColorChip("CC_Home_System280") ? "CC_Home_System280" : "CC_Basic240";
            layer_focus_type = "lastposition";
            description_type = "off";
            layer_type = "systemlist";
            focused_scale = 1.2f;
            selected_scale = 1.1f;
            layer_style = "systemlist01";
            list_top_padding = 2;
            list_left_padding = 9;
            title_gap = 2;
            group_gap = 5;
            expected_width = 30;
        }
    }
    /// <summary>
    /// Preset for "systemlist02". The divider is off and the title is a "layer" title, so
    /// SubtitleMotion is "PushKeep" even though focus is lastposition.
    /// </summary>
    public class SystemLineDetail02 : LayerDetail
    {
        public SystemLineDetail02()
        {
            group_divider = false;
            layer_height = 43;
            content_height = 26;
            title_height = 6;
            layer_colorchip = ColorChipTable.Instance.ExistColorChip("CC_Home_System280") ? "CC_Home_System280" : "CC_Basic240";
            // This size is converted by GetPointSize into the landscape title point size.
            title_font_size = 24;
            title_type = "layer";
            // Shows the title only while the layer is highlighted, the same attribute the subtitle
            // always uses.
            title_show_attribute = "HighlightedOnly";
            layer_focus_type = "lastposition";
            description_type = "off";
            layer_type = "systemlist";
            focused_scale = 1.19f;
            selected_scale = 1.1f;
            layer_style = "systemlist02";
            list_top_padding = 5;
            list_left_padding = 9;
            title_gap = 1;
            expected_width = 30;
        }
    }
    /// <summary>
    /// Preset for "systemlist03". The divider is on, but group_gap is not assigned, so GroupGap
    /// falls back to DEFAULT_GROUP_GAP unless LayerDetail starts it positive.
    /// </summary>
    public class SystemLineDetail03 : LayerDetail
    {
        public SystemLineDetail03()
        {
            group_divider = true;
            layer_height = 43;
            content_height = 28;
            title_height = 6;
            layer_colorchip = ColorChipTable.Instance.ExistColorChip("CC_Home_System280") ? "CC_Home_System280" : "CC_Basic240";
            title_type = "group";
            layer_focus_type = "lastposition";
            title_font_size = 24;
            description_type = "off";
            layer_type = "systemlist";
            focused_scale = 1.2f;
            selected_scale = 1.1f;
            layer_style = "systemlist03";
            list_top_padding = 3;
            title_gap = 1;
            list_left_padding = 9;
            expected_width = 30;
        }
    }
    /// <summary>
    /// Preset for "systemlist04". It has a "group" title, the divider on with a gap of 11, and a
    /// focused scale of 1.19.
    /// </summary>
    public class SystemLineDetail04 : LayerDetail
    {
        public SystemLineDetail04()
        {
            group_divider = true;
            layer_height = 43;
            content_height = 26;
            title_height = 6;
            title_font_size = 24;
            title_type = "group";
            layer_colorchip = ColorChipTable.Instance.ExistColorChip("CC_Home_System280") ? "CC_Home_System280" : "CC_Basic240";
            layer_focus_type = "lastposition";
            description_type = "off";
            layer_type = "systemlist";
            focused_scale = 1.19f;
            selected_scale = 1.1f;
            layer_style = "systemlist04";
            list_top_padding = 3;
            list_left_padding = 9;
            title_gap = 1;
            group_gap = 11;
            expected_width = 30;
        }
    }
    /// <summary>
    /// Preset matched by "systemlauncher", although it stores "systemcommonlist" as its
    /// layer_style. It has no title, a focused scale of 1.25 and no selected scaling.
    /// </summary>
    public class SystemLauncherLineDetail : LayerDetail
    {
        public SystemLauncherLineDetail()
        {
            group_divider = false;
            layer_height = 32;
            content_height = 19;
            title_height = 0;
            // With type "none" the title height is 0, but the point size is still computed from
            // this font size.
            title_font_size = 24;
            title_type = "none";
            layer_focus_type = "lastposition";
            description_type = "off";
            layer_type = "systemlauncher";
            focused_scale = 1.25f;
            selected_scale = 1.0f;
            layer_style = "systemcommonlist";
            item_gap = 4;
            list_top_padding = 6;
            list_left_padding = 9;
            title_gap = 0;
            // With the divider off, GroupGap would be 0 regardless of this value.
            group_gap = 0;
            expected_width = 35;
        }
    }
}
