/*
 * Shows a rounded launcher card with the icon and subtitle stacked from the top and the title
 * pinned to the bottom, using a compact variant when the view is under 10 units tall. Create puts
 * two overlapping full-size linear layouts on the base roundCard, adds the icon, title and a
 * hidden subtitle, then calls UpdateView, which Update repeats with new entity data. UpdateView
 * recomputes the compact flag, sets the icon from focusedIcon, rebuilds the title and resizes the
 * icon when the view size changed, and sends the text through properties that show, hide and
 * re-pad the layouts. Focus changes move text focus and switch ellipsis; Destroy disposes the
 * children before the base teardown.
 */
using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.UIFW.UIConfig;
using static Tizen.TV.FLUX.FluxView;
using FSLogger = Tizen.TV.Service.CoBA.Common.FSLogger;


namespace Tizen.TV.Service.ViewPlugin {

    /// <summary>
    /// This ViewPlugin is used to display preview for liveTV Launcher Icon.
    /// @Required Item : focused_icon, Unfosuced_icon, title, subtitle
    /// </summary>
    internal class VPLauncherIconTitleView : VPHomeRoundedView {
        /// <summary>
        /// Passed by Alloc to the constructor as the class ID of each instance.
        /// </summary>
        public static readonly string CLASS_ID = "IconTitleLauncher";
        public static readonly string DOXYGEN = "This ViewPlugin is used to display preview for liveTV Launcher Icon.\n@Required Item : focused_icon, Unfosuced_icon, title, subtitle";

        private Layout iconSubtitleLayout = null;
        private Layout titleLayout = null;
        private TextBox title = null;
        private TextBox subtitle = null;
        private ImageBox icon = null;
        /// <summary>
        /// True when the view height is under 10 units; it picks the icon size (5x5 or 8x8), the
        /// title size and point size, the paddings, and suppresses the subtitle.
        /// </summary>
        private Boolean smallIcon = false;

        public VPLauncherIconTitleView(ViewPluginBase parent, string classId, string instanceId)
            : base(parent, classId, instanceId) {
            FSLogger.DebugC("");
        }

        public static ViewPluginBase Alloc(ViewPluginBase parent, string instanceId) {
            FSLogger.DebugC("Alloc : %s1 %s2", s1: instanceId, s2: CLASS_ID);
            return new VPLauncherIconTitleView(parent, CLASS_ID, instanceId);
        }

        /// <summary>
        /// A null or empty URL clears and hides the icon. The URL is only reassigned when it
        /// differs, which avoids reloading the same image.
        /// </summary>
        string IconResourceUrl {
            // Null until Create has built the icon; before that the setter below does nothing.
            get => icon?.ResourceUrl;
            set {
                if (icon != null) {
                    if (String.IsNullOrEmpty(value)) {
                        icon.ResourceUrl = string.Empty;
                        icon.Hide();
                    } else {
                        // The unchanged-URL check keeps an image that is already loaded from being
                        // assigned again.
                        if (icon.ResourceUrl != value) {
                            icon.ResourceUrl = value;
                        }
                        icon.Show();
                    }
                }
            }
        }

        /// <summary>
        /// Blank or whitespace hides the title but keeps its old text; other values are written
        /// only when different and then shown. The title must exist, so this works only after
        /// CreateTitle.
        /// </summary>
        string TitleText {
            get => title.Text;
            set {
                if(String.IsNullOrWhiteSpace(value)) {
                    title.Hide();
                } else {
                    if(title.Text != value){
                        title.Text = value;
                    }
                    title.Show();
                }
            }
        }

        /// <summary>
        /// Besides showing or hiding the subtitle, it re-pads both layouts: with a subtitle the top
        /// padding drops to 0 and the title's bottom padding grows to 3 so icon, subtitle and title
        /// fit, and without one the values Create uses come back (1 and 1, or 0 and 0 when
        /// compact).
        /// </summary>
        string SubtitleText {
            get => subtitle.Text;
            set {
                if(String.IsNullOrWhiteSpace(value)) {
                    subtitle.Hide();
                    iconSubtitleLayout.LayoutParam.Padding.Top = smallIcon ? 0 : 1;
                    titleLayout.LayoutParam.Padding.Bottom = smallIcon ? 0 : 1;
                } else {
                    if(subtitle.Text != value){
                        subtitle.Text = value;
                    }
                    subtitle.Show();
                    iconSubtitleLayout.LayoutParam.Padding.Top = 0;
                    titleLayout.LayoutParam.Padding.Bottom = 3;
                }
            }
        }

        // Override
        public override void Create(FluxView myView, Tizen.TV.Service.CoBA.BPI.Entity entity) {
            FSLogger.DebugC("Create: %s1 - %s2", s1: ClassID, s2: InstanceID);
            base.Create(myView, entity);

            // Example: a height of 8 gives the compact layout and 13 the normal one.
            smallIcon = viewSize.Height < 10;

            // Both layouts fill the whole view and are centred, so they overlap; this one aligns
            // its children to the top and titleLayout aligns to the bottom.
            iconSubtitleLayout = new Layout(LayoutTypes.LinearLayout) {
                UnitSize = viewSize,
                PositionUsesPivotPoint = true,
                ParentOrigin = ParentOrigin.Center,
                PivotPoint = PivotPoint.Center
            };

            iconSubtitleLayout.LayoutParam.Align = Aligns.Top;
            iconSubtitleLayout.LayoutParam.ItemGap = 1;

            if(smallIcon) {
                iconSubtitleLayout.LayoutParam.Padding.Top = 0;
            } else {
                iconSubtitleLayout.LayoutParam.Padding.Top = 1;
            }
            iconSubtitleLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.DiscardSpace;
            iconSubtitleLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.DiscardSpace;
            roundCard.Add(iconSubtitleLayout);

            // Theme
            roundCard.ThemeBackgroundColorChip = ColorChipTable.Instance.ExistColorChip("CC_Home_Device")
                ? "CC_Home_Device"
                : "CC_Point440"
            ;

            // Touch and tap input are turned off on the icon, as they are on the title and
            // subtitle.
            icon = new ImageBox() {
                UnitSize = smallIcon ? new UnitSize(5, 5) : new UnitSize(8, 8),
            };
            icon.InputEnabler["Touch"] = false;
            icon.InputEnabler["Tap"] = false;
            iconSubtitleLayout.Add(icon);

            titleLayout = new Layout(LayoutTypes.LinearLayout) {
                UnitSize = viewSize,
                PositionUsesPivotPoint = true,
                ParentOrigin = ParentOrigin.Center,
                PivotPoint = PivotPoint.Center
            };
            titleLayout.LayoutParam.Align = Aligns.Bottom;
            titleLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.DiscardSpace;
            titleLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.DiscardSpace;
            // Matches the padding SubtitleText restores when there is no subtitle.
            titleLayout.LayoutParam.Padding.Bottom = smallIcon ? 0 : 1;
            roundCard.Add(titleLayout);

            // Title
            CreateTitle();

            // Starts hidden; SubtitleText shows it only for non-blank text in the normal layout.
            subtitle = new TextBox("C_TextBoxSingleLine_01") {
                UnitSize = new UnitSize(11, 4)
            };
            subtitle.ThemeTextColorChip = "CC_Basic180";
            subtitle.TextWeight = "QuavilorOneUI_600";
            subtitle.PointSize = Constant.T16;
            subtitle.HorizontalAlign = HorizontalAlignment.Center;
            subtitle.VerticalAlign = VerticalAlignment.Center;
            subtitle.OverflowOption = FSLText.Ellipsis;
            subtitle.InputEnabler["Touch"] = false;
            subtitle.InputEnabler["Tap"] = false;
            subtitle.Hide();
            iconSubtitleLayout.Add(subtitle);

            // Called last because it uses the icon, title, subtitle and both layouts.
            UpdateView(entity);
        }

        public override void Destroy() {
            FSLogger.DebugC("Destroy %s1 - %s2", s1: ClassID, s2: InstanceID);

            // Children are disposed before base.Destroy, while roundCard that holds the layouts
            // still exists.
            EraseUtil.DisposeAndErase(ref subtitle);
            EraseUtil.DisposeAndErase(ref title);
            EraseUtil.DisposeAndErase(ref icon);
            EraseUtil.DisposeAndErase(ref titleLayout);
            EraseUtil.DisposeAndErase(ref iconSubtitleLayout);

            base.Destroy();
        }

        public override void OnFocused(bool notifyEvent = true) {
            FSLogger.DebugC("OnFocused %s1 - %s2", s1: ClassID, s2: InstanceID);

            // Brings back ellipsis that a selected unfocus may have switched off; auto-scroll
            // disabled then is not re-enabled here.
            title.OverflowOption = FSLText.Ellipsis;
            subtitle.OverflowOption = FSLText.Ellipsis;

            title.SetFocus();
            subtitle.SetFocus();

            base.OnFocused(notifyEvent);
        }

        public override void OnUnfocused(bool selected = false, bool notifyEvent = true) {
            FSLogger.DebugC("OnUnfocused %s1 - %s2", s1: ClassID, s2: InstanceID);

            // Only a selected unfocus turns off ellipsis and auto-scroll; a plain unfocus keeps
            // the current overflow settings.
            if (selected) {
                title.OverflowOption = FSLText.None;
                title.EnableAutoScroll = false;
                subtitle.OverflowOption = FSLText.None;
                subtitle.EnableAutoScroll = false;
            }

            title.KillFocus();
            subtitle.KillFocus();
            base.OnUnfocused(selected, notifyEvent);
        }

        public override void Update(Tizen.TV.Service.CoBA.BPI.Entity entity) {
            FSLogger.DebugC("Update %s1 - %s2", s1: ClassID, s2: InstanceID);
            base.Update(entity);

            UpdateView(entity);
        }

        private void CreateTitle() {
            if (title == null) {
                title = new TextBox("C_TextBoxSingleLine_01") {
                    UnitSize = smallIcon
                        ? new UnitSize(6, 3)
                        : new UnitSize(11, 4)
                };
                title.ThemeTextColorChip = "CC_Basic1100";
                title.TextWeight = "QuavilorOneUI_700";
                title.PointSize = smallIcon ? 12 : Constant.T20;
                title.HorizontalAlign = HorizontalAlignment.Center;
                title.VerticalAlign = VerticalAlignment.Center;
                title.OverflowOption = FSLText.Ellipsis;
                title.InputEnabler["Touch"] = false;
                title.InputEnabler["Tap"] = false;
                titleLayout.Add(title);
            }
        }

        private void UpdateView(Tizen.TV.Service.CoBA.BPI.Entity entity) {
            // Recomputed on every update so the compact choice follows the current view size.
            smallIcon = viewSize.Height < 10;
            var uiData = GetUIData(entity);

            // focusedIcon comes from the base; a null or empty value hides the icon through the
            // setter.
            if (IconResourceUrl != focusedIcon) {
                IconResourceUrl = focusedIcon;
            }

            FSLogger.DebugC("viewSize = %d1x%d2", viewSize.Width, viewSize.Height);
            // Title size and point size are fixed when the title is built, so a size change
            // rebuilds it, while the icon is resized in place. Example: height 13 to 9 gives a 6x3
            // title at point size 12 and a 5x5 icon.
            if (iconSubtitleLayout.UnitSize != viewSize) {
                // CreateTitle only builds when the field is null, so the old title has to be
                // disposed and cleared first.
                EraseUtil.DisposeAndErase(ref title);

                iconSubtitleLayout.UnitSize = viewSize;
                titleLayout.UnitSize = viewSize;
                CreateTitle();
                if (smallIcon) {
                    icon.UnitSize = new UnitSize(5, 5);
                }
                else {
                    icon.UnitSize = new UnitSize(8, 8);
                }
                title.UpdateLayout();
            }

            TitleText = uiData.title;
            // A compact view never shows the subtitle; null hides it and applies the compact
            // paddings.
            SubtitleText = smallIcon ? null : uiData.subtitle;

            // Relayout after the text and padding changes above.
            iconSubtitleLayout.UpdateLayout();
            titleLayout.UpdateLayout();
        }

        /// <summary>
        /// Returns the view's current unit size rather than a fixed value.
        /// </summary>
        public override UnitSize UnfocusedUnitSize() {
            return MyFluxView.UnitSize;
        }

        public override string Doxygen() {
            return DOXYGEN;
        }
    }
}
