/*
 * Shows one app entry as a tile: an icon in the "AdditionalInfo2" container, a centred title and
 * subtitle below it, and optional overlays. The overlays are an info tray for current-source and
 * power-off icons, a number badge, a bottom badge and a high-contrast stroke. Create builds the
 * component tree and then calls UpdateView, which parses the entity's UI JSON and its "extension"
 * object. UpdateView stores the resolved icon paths and flags in fields. OnFocused and OnUnfocused
 * later read those fields to swap between the focused and unfocused icon, masks and overlay tints.
 * UpdateAttribute supplies a background colour preset, a one-shot disable flag and a home-preview
 * flag, which interact with the state left by the last UpdateView.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Tizen.NUI;

using FLUX_COMP = Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.FLUX;
using Tizen.NUI.Binding;
using Tizen.TV.NUI;

namespace Tizen.TV.Service.ViewPlugin
{
    /// <summary>
    /// Tile plugin keyed by CLASS_ID; besides the tile itself it owns five child components: the
    /// icon stroke, info tray, number badge, bottom badge and image tile.
    /// </summary>
    internal class VPAppsImageTileBottom06 : VPAppsIndicatorView
    {
        // Unfocused the text stays still; it scrolls only when focused and it doesn't fit.
        private const int UnfocusedOverflowAction = FLUX_COMP.TextBox.OverFlowOption4;

        protected FLUX_COMP.ImageTileBottom imageTile = null;
        /// <summary>
        /// Default tile size of 32 by 26 units; UpdateView forces both the hosting view and the
        /// tile to this size whenever they differ.
        /// </summary>
        protected UnitSize ViewSize { get; set; } = new UnitSize(defaultUnfocusedWidth, 26);

        /// <summary>
        /// Singleton obtained in the constructor and used only to resolve icon URLs into local
        /// paths.
        /// </summary>
        protected ResourceManager rmInstance = null;
        private FLUX_COMP.InfoTray infotray;
        private FLUX_COMP.ImageBox hcStrokeLine = null;

        /// <summary>
        /// Set from extension.current_source in UpdateInfoTray; when true the check icon is added
        /// to the info tray.
        /// </summary>
        private bool isCurrentSource = false;
        /// <summary>
        /// Set from extension.power_state; only the value 2 adds the power-off icon to the info
        /// tray.
        /// </summary>
        private int powerState = 0;
        /// <summary>
        /// Badge count from extension.badge_number; a value above zero shows the badge, zero or
        /// less hides it.
        /// </summary>
        private int numBadge = 0;
        /// <summary>
        /// Extension "dim" flag; together with isDisable it lowers the tile opacity to 0.2.
        /// </summary>
        private bool isDim = false;

        // json file explict resource
        private string checkImage = null;
        /// <summary>
        /// Last non-empty values taken from the extension; they are only logged or passed to the
        /// info tray.
        /// </summary>
        private string powerOffImage = null;
        /// <summary>
        /// Local paths resolved by the resource manager in UpdateView; the focus handlers compare
        /// against them so the icon is only reloaded when it actually changes.
        /// </summary>
        private string focusedImage = null;
        private string unfocusedImage = null;

        /// <summary>
        /// Bottom badge URL from the extension; null hides the badge, while any other value, even
        /// an empty string, creates or shows it.
        /// </summary>
        private string bottomBadgeImage = null;
        /// <summary>
        /// True when the JSON has no unfocused_icon. The focused image is then used in both states,
        /// and the icon is tinted through the theme overlay colour instead.
        /// </summary>
        private bool noUnfocusedImage = false;

        /// <summary>
        /// Created lazily, so both stay null until the first entity that needs them.
        /// </summary>
        private FLUX_COMP.ImageBox badge = null;
        private FLUX_COMP.ImageBox bottomBadge = null;

        /// <summary>
        /// An 11 by 11 unit size, used for the icon container and for the icon itself when icon_fit
        /// or home preview applies.
        /// </summary>
        protected UnitSize iconSize = new UnitSize(11, 11);
        /// <summary>
        /// From extension.icon_fit. It selects the 11 by 11 icon size and the stroke colour preset,
        /// and allows the high-contrast stroke to show while unfocused.
        /// </summary>
        private bool isIconFit = false;
        /// <summary>
        /// From extension.masking; when set, each icon swap also swaps the alpha mask between the
        /// focused and unfocused variants.
        /// </summary>
        private bool isMasking = false;
        /// <summary>
        /// Reset to false by every UpdateView and set only by UpdateAttribute, so it reflects the
        /// attribute call that follows the latest update.
        /// </summary>
        private bool isHomePreview = false;

        /// <summary>
        /// Opacity bounds; a dimmed or disabled tile uses op0 + 0.2, giving an opacity of 0.2.
        /// </summary>
        private const float op0 = 0.0f;
        private const float op1 = 1.0f;

        /// <summary>
        /// Last bg_color from UpdateAttribute; UpdateColorPreset applies it only when the extension
        /// asks for auto_bg_color.
        /// </summary>
        private string bgColor = null;
        /// <summary>
        /// Remembers the auto_bg_color choice of the last UpdateView, so a later bg_color attribute
        /// can be applied to the plate at once.
        /// </summary>
        private bool autoBGColor = false;

        /// <summary>
        /// Set by the disable_tileview attribute and cleared at the end of each UpdateView, so it
        /// affects one update only.
        /// </summary>
        private bool isDisable = false;
        /// <summary>
        /// True when either icon path contains ".json". The static MainImage is then hidden, and
        /// the focus handlers skip all image swapping.
        /// </summary>
        private bool supportVectorAnimation = false;

        /// <summary>
        /// Hides the base class's CLASS_ID; Alloc passes this value as the class id of every
        /// instance.
        /// </summary>
        public static new readonly string CLASS_ID = "VPImageTileBottom06";
        public static readonly string DOXYGEN = "This ViewPlugin is base of IconPreview";

        protected static readonly int defaultUnfocusedWidth = 32;

        /// <summary>
        /// Only stores the resource manager singleton; no child components exist until Create runs.
        /// </summary>
        public VPAppsImageTileBottom06(ViewPluginBase parent, string classId, string instanceId) : base(parent, classId, instanceId)
        {
            FSLogger.DebugC("");
            rmInstance = ResourceManager.GetInstance();
        }

        /// <summary>
        /// Factory entry used to build an instance under a parent plugin with the given instance
        /// id.
        /// </summary>
        public static ViewPluginBase Alloc(ViewPluginBase parent, string instanceId)
        {
            FSLogger.DebugC("Alloc : %s1 %s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, instanceId, CLASS_ID);
            return new VPAppsImageTileBottom06(parent, CLASS_ID, instanceId);
        }

        /// <summary>
        /// Order matters here: the tile, text settings, tray and stroke must all exist before
        /// UpdateView, which dereferences imageTile, infotray and hcStrokeLine without checks.
        /// </summary>
        public override void Create(FluxView myView, Entity entity)
        {
            base.Create(myView, entity);
            // Sets the shape to the tile-with-bottom-badge form after the base setup, so the base
            // cannot overwrite it.
            base.Shape = ShapeManager.Shape.TILE_BOTTOM_BADGE;

            using (new CheckTime("Create C_ImageTileBottom_06"))
            {
                imageTile = new FLUX_COMP.ImageTileBottom("C_ImageTileBottom_06")
                {
                    Name = "ImageTile",
                    UnitSize = ViewSize,
                    Focusable = false,
                };
                // Keeps the tile background transparent in every state, so only the icon plate and
                // overlays are visible.
                imageTile.State.ChangeStatePropertyValue(FLUX_COMP.StateUtility.StateAll, "BackgroundColor", Color.Transparent);
            }

            // If the template has no text tile, the title and subtitle keep the component's
            // default layout.
            FLUX_COMP.TextTileBase textTile = imageTile.GetElement("TextTile") as FLUX_COMP.TextTileBase;
            if (textTile != null)
            {
                // The 10-unit text area is split into a 5-unit main line and a 4-unit sub line,
                // both centred and scrolling with a one-second loop delay.
                textTile.UnitSizeHeight = 10;

                FLUX_COMP.TextBox tb0 = textTile.GetElement("MainText") as FLUX_COMP.TextBox;
                if (tb0 != null)
                {
                    tb0.UnitSizeHeight = 5;
                    tb0.OverflowOption = UnfocusedOverflowAction;
                    tb0.AutoScrollLoopDelay = 1.0f;
                    tb0.HorizontalAlign = HorizontalAlignment.Center;
                }

                FLUX_COMP.TextBox tb1 = textTile.GetElement("SubText1") as FLUX_COMP.TextBox;
                if (tb1 != null)
                {
                    tb1.UnitSizeHeight = 4;
                    tb1.OverflowOption = UnfocusedOverflowAction;
                    tb1.AutoScrollLoopDelay = 1.0f;
                    tb1.HorizontalAlign = HorizontalAlignment.Center;
                }
            }

            // A 6 by 3 unit tray anchored to the top-right corner of the icon container;
            // UpdateInfoTray moves it left by 4 units per extra icon.
            infotray = new FLUX_COMP.InfoTray("C_InfoTray_01")
            {
                Name = "infoTray",
                UnitSize = new UnitSize(6, 3),
                ParentOrigin = ParentOrigin.TopRight,
                PivotPoint = PivotPoint.TopRight,
                PositionUsesPivotPoint = true
            };

            // High-contrast outline that fills its parent; it is shown only while unfocused, in
            // high contrast mode, for fitted icons.
            hcStrokeLine = new FLUX_COMP.ImageBox() { ResourceUrl = VPGUIDef.ROUND_STROKE };
            hcStrokeLine.HeightResizePolicy = ResizePolicyType.FillToParent;
            hcStrokeLine.WidthResizePolicy = ResizePolicyType.FillToParent;

            // The stroke and tray are attached only if the template has this container; they are
            // raised so they draw above the icon that is already inside it.
            FLUX_COMP.ImageTileBasic mainImageTile = imageTile.GetElement("AdditionalInfo2") as FLUX_COMP.ImageTileBasic;
            if (mainImageTile != null)
            {
                mainImageTile.Focusable = false;
                mainImageTile.UnitSize = iconSize;
                mainImageTile.Add(hcStrokeLine);
                hcStrokeLine.RaiseToTop();

                mainImageTile.Add(infotray);
                infotray.RaiseToTop();
            }

            // Both start hidden; UpdateView and the focus handlers decide when they appear.
            hcStrokeLine.Hide();
            infotray.Hide();

            imageTile.UpdateLayout();
            myView.Add(imageTile);

            UpdateView(entity);
        }

        /// <summary>
        /// Builds a 4 by 4 unit badge at the icon container's top-right once, then only refreshes
        /// its image from numBadge on later calls.
        /// </summary>
        private void CreateBadge()
        {
            if (badge == null)
            {
                badge = new FLUX_COMP.ImageBox()
                {
                    UnitSize = new UnitSize(4, 4),
                    ParentOrigin = ParentOrigin.TopRight,
                    PivotPoint = PivotPoint.TopRight,
                    PositionUsesPivotPoint = true
                };
                (imageTile.GetElement("AdditionalInfo2") as FLUX_COMP.ImageTileBasic)?.Add(badge);
            }
            badge.ResourceUrl = VPGUIDef.BADGE_NUM(numBadge);
            FSLogger.DebugC("badge resource = %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, badge.ResourceUrl);
        }

        /// <summary>
        /// Builds a 15 by 3 unit badge once, centred horizontally on the whole tile and 13 units
        /// down from its top, then keeps its image in step with bottomBadgeImage.
        /// </summary>
        private void CreateBottomBadge()
        {
            if (bottomBadge == null)
            {
                bottomBadge = new FLUX_COMP.ImageBox()
                {
                    UnitSize = new UnitSize(15, 3),
                    ParentOrigin = ParentOrigin.TopCenter,
                    PivotPoint = PivotPoint.TopCenter,
                    PositionUsesPivotPoint = true
                };
                bottomBadge.UnitPositionY = 13;

                imageTile.Add(bottomBadge);
            }

            // Skips reassignment when the URL is unchanged, so the image is not reloaded.
            if (bottomBadge.ResourceUrl != bottomBadgeImage)
            {
                bottomBadge.ResourceUrl = bottomBadgeImage;
            }
        }

        /// <summary>
        /// Child disposal is handed to FSEventManager.Send as a callback, while base.Destroy runs
        /// straight after the Send call.
        /// </summary>
        public override void Destroy()
        {
            FSLogger.DebugC("Destroy %s1 - %s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, ClassID, InstanceID);

            FSEventManager.Send<FSEventManager.Object>(o =>
            {
                using (new CheckTime("Dispose:VPImageTileBottom06"))
                {
                    // Each field is passed by reference, so the helper can clear it while
                    // disposing the component.
                    EraseUtil.DisposeAndErase(ref bottomBadge);
                    EraseUtil.DisposeAndErase(ref badge);
                    EraseUtil.DisposeAndErase(ref infotray);
                    EraseUtil.DisposeAndErase(ref imageTile);
                    EraseUtil.DisposeAndErase(ref hcStrokeLine);
                }
            });
            base.Destroy();
        }

        /// <summary>
        /// Swaps to the focused look before giving the tile focus, and calls the base last so
        /// notification happens after the visuals are updated.
        /// </summary>
        public override void OnFocused(bool notifyEvent = true)
        {
            FSLogger.DebugC("OnFocused %s1 - %s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, ClassID, InstanceID);

            // A focused tile is never marked selected; OnUnfocused sets the selected state again.
            imageTile.Selected = false;
            if (!supportVectorAnimation)
            {
                FLUX_COMP.ImageTileBasic mainImageTile = imageTile.GetElement("AdditionalInfo2") as FLUX_COMP.ImageTileBasic;
                if (mainImageTile != null)
                {
                    FLUX_COMP.ImageBox mainImage = mainImageTile.GetElement("MainImage") as FLUX_COMP.ImageBox;
                    if (!noUnfocusedImage)
                    {
                        // The image and mask change only when the URL differs, so focusing again
                        // with the same image does not reload it.
                        if (mainImageTile.MainImageResourceURL != focusedImage)
                        {
                            mainImageTile.MainImageResourceURL = focusedImage;

                            if (isMasking && mainImage != null)
                            {
                                mainImage.AlphaMaskUrl = VPGUIDef.APP_MASKING_FOCUSED;
                            }
                        }
                    }
                    else
                    {
                        if (mainImage != null)
                        {
                            // Icons without an unfocused variant are tinted. Home preview uses
                            // CC_Basic1100 and every other case uses CC_Basic2100; OnUnfocused
                            // always returns to CC_Basic1100.
                            mainImage.ThemeOverlayColorChip = isHomePreview ? "CC_Basic1100" : "CC_Basic2100";
                        }
                    }

                    if (mainImage != null)
                    {
                        // The overlay is enabled exactly when the focused image doubles as the
                        // unfocused one.
                        mainImage.UseOverlayColor = noUnfocusedImage;
                    }
                }
            }

            // The high-contrast outline is only an unfocused cue, so it is removed on focus.
            if (SystemProperty.Instance.HighContrast)
            {
                hcStrokeLine.Hide();
            }

            imageTile.SetFocus();
            imageTile.UpdateLayout();

            base.OnFocused(notifyEvent);
        }

        /// <summary>
        /// Null title or subtitle become empty strings, so the previous text is cleared rather than
        /// kept.
        /// </summary>
        protected virtual void UpdateTitle(string titleText, string subtitleText)
        {
            FSLogger.DebugC("<%s1>, <%s2>", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, titleText, subtitleText);
            imageTile.MainText = titleText ?? string.Empty;
            imageTile.SubText1 = subtitleText ?? string.Empty;
        }

        /// <summary>
        /// The base is notified first here. When selected is true the tile keeps its focused image
        /// and focus, and only the layout is refreshed.
        /// </summary>
        public override void OnUnfocused(bool selected = false, bool notifyEvent = true)
        {
            FSLogger.DebugC("OnUnfocused %s1 - %s2 : isMasking=%s3", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, ClassID, InstanceID, isMasking ? "TRUE" : "FALSE");
            base.OnUnfocused(selected, notifyEvent);
            imageTile.Selected = selected;

            if (!selected)
            {
                if (!supportVectorAnimation)
                {
                    FLUX_COMP.ImageTileBasic mainImageTile = imageTile.GetElement("AdditionalInfo2") as FLUX_COMP.ImageTileBasic;
                    if (mainImageTile != null)
                    {
                        FLUX_COMP.ImageBox mainImage = mainImageTile.GetElement("MainImage") as FLUX_COMP.ImageBox;
                        if (!noUnfocusedImage)
                        {
                            // Mirrors OnFocused: it restores the unfocused image and mask only
                            // when the URL actually changes.
                            if (mainImageTile.MainImageResourceURL != unfocusedImage)
                            {
                                mainImageTile.MainImageResourceURL = unfocusedImage;

                                if (isMasking && mainImage != null)
                                {
                                    mainImage.AlphaMaskUrl = VPGUIDef.APP_MASKING_UNFOCUSED;
                                }
                            }
                        }
                        else
                        {
                            if (mainImage != null)
                            {
                                mainImage.ThemeOverlayColorChip = "CC_Basic1100";
                            }
                        }

                        if (mainImage != null)
                        {
                            mainImage.UseOverlayColor = noUnfocusedImage;
                        }
                    }
                }

                // The outline comes back only for fitted icons, matching the check in UpdateView.
                if (SystemProperty.Instance.HighContrast && isIconFit)
                {
                    hcStrokeLine.Show();
                }

                imageTile.KillFocus();
            }

            imageTile.UpdateLayout();
        }

        /// <summary>
        /// The base update runs first, and then the whole view is rebuilt from the new entity.
        /// </summary>
        public override void Update(Entity entity)
        {
            FSLogger.DebugC("Update %s1 - %s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, ClassID, InstanceID);
            base.Update(entity);
            UpdateView(entity);
        }

        public override string Doxygen()
        {
            return DOXYGEN;
        }

        /// <summary>
        /// Expects the entity's current element to carry UI JSON text. A missing "extension" leaves
        /// option null, so every flag below falls back to false or zero.
        /// </summary>
        private void UpdateView(Entity entity)
        {
            JObject jObj = JObject.Parse(entity?.CurrentElement?.UIJson);

            if (MyFluxView.UnitSize != ViewSize)
            {
                MyFluxView.UnitSize = ViewSize;
                imageTile.UnitSize = ViewSize;
            }
            // Clears home preview on every update; only a following UpdateAttribute can set it
            // again.
            isHomePreview = false;

            UpdateTitle(jObj["title"]?.ToString(), jObj["subtitle"]?.ToString());

            VPAppsImageTileBottom06.VPImageTileBottomExtension option = jObj["extension"]?.ToObject<VPAppsImageTileBottom06.VPImageTileBottomExtension>();
            isIconFit = option?.icon_fit ?? false;
            isMasking = option?.masking ?? false;
            FSLogger.DebugC("%s1 : isIconFit = %s2, isMasking = %s3, width = %d1", ViewSize.Width, 9999999L, 9999999L, 9999999L, 9999999L, jObj["title"]?.ToString(), isIconFit ? "TRUE" : "FALSE", isMasking ? "TRUE" : "FALSE");

            // Resolves both icon URLs to local paths. noUnfocusedImage is taken from the raw JSON
            // value, not from the resolved path.
            rmInstance.GetLocalPath(entity, jObj["focused_icon"]?.ToString(), jObj["unfocused_icon"]?.ToString(), out focusedImage, out unfocusedImage);
            noUnfocusedImage = string.IsNullOrEmpty(jObj["unfocused_icon"]?.ToString());

            FLUX_COMP.ImageBox image = (imageTile?.GetElement("AdditionalInfo2") as FLUX_COMP.ImageTileBasic)?.GetElement("MainImage") as FLUX_COMP.ImageBox;
            if (image != null)
            {
                image.UseOverlayColor = noUnfocusedImage;
            }
            // Must follow GetLocalPath and the noUnfocusedImage check, because it picks the image
            // from those fields.
            UpdateImageResource(image, option);

            // 138584 Update ColorPreset Ahead of UpdateInfoTray
            UpdateColorPreset(option);

            if (SystemProperty.Instance.HighContrast && !Focused && isIconFit)
            {
                hcStrokeLine.Show();
                hcStrokeLine.RaiseToTop();
            }
            else
            {
                hcStrokeLine.Hide();
            }

            // Runs after UpdateColorPreset; the comment above marks that order as required.
            UpdateInfoTray(option);

            // For example, badge_number 3 creates or updates the badge with BADGE_NUM(3) and shows
            // it, while 0 or a missing value hides any existing badge.
            numBadge = option?.badge_number ?? 0;
            if (numBadge > 0)
            {
                CreateBadge();
                badge.RaiseToTop();
                badge.Show();
            }
            else
            {
                badge?.Hide();
            }

            bottomBadgeImage = option?.bottom_badge_icon;
            if (bottomBadgeImage != null)
            {
                CreateBottomBadge();
                bottomBadge.RaiseToTop();
                bottomBadge.Show();
            }
            else
            {
                bottomBadge?.Hide();
            }

            isDim = option?.dim ?? false;
            // Example: disable_tileview "1" followed by an update gives opacity 0.2. The next
            // update without a new attribute gives 1.0 again unless dim is set.
            if (isDim || isDisable)
            {
                FSLogger.DebugC("dim");
                imageTile.Opacity = op0 + 0.2f;
            }
            else
            {
                imageTile.Opacity = op1;
            }

            // Clears the disable flag so that it applies to this update only.
            isDisable = false;
            infotray.UpdateLayout();
            imageTile.UpdateLayout();
        }

        /// <summary>
        /// Picks the icon for the current focus state and sizes it. When a path names a ".json"
        /// animation, it hides the static image and leaves it untouched.
        /// </summary>
        private void UpdateImageResource(FLUX_COMP.ImageBox imageBox, VPAppsImageTileBottom06.VPImageTileBottomExtension extension)
        {

            // For example, a focused path such as "anim.json" sets vector mode even when the
            // unfocused path is a plain image.
            supportVectorAnimation = (focusedImage?.Contains(".json") ?? false) || (unfocusedImage?.Contains(".json") ?? false)
                ? true
                : false;

            if (!supportVectorAnimation)
            {
                imageBox?.Show();
                FLUX_COMP.ImageTileBasic mainImageTile = imageTile.GetElement("AdditionalInfo2") as FLUX_COMP.ImageTileBasic;
                if (mainImageTile != null)
                {
                    // Focused uses focusedImage. Unfocused uses unfocusedImage unless none was
                    // given, in which case the focused image is reused.
                    string imgUrl = Focused ? focusedImage : noUnfocusedImage ? focusedImage : unfocusedImage;
                    if (mainImageTile.MainImageResourceURL != imgUrl)
                    {
                        mainImageTile.MainImageResourceURL = imgUrl;

                        if (isMasking && imageBox != null)
                        {
                            if (Focused)
                            {
                                imageBox.AlphaMaskUrl = VPGUIDef.APP_MASKING_FOCUSED;
                            }
                            else
                            {
                                imageBox.AlphaMaskUrl = VPGUIDef.APP_MASKING_UNFOCUSED;
                            }
                        }
                    }
                }

                FSLogger.DebugC("focus=%s1, unfocus=%s2, flag noUnfocusedImage : %d3", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, focusedImage, noUnfocusedImage ? "" : unfocusedImage, noUnfocusedImage ? "TRUE" : "FALSE");

                if (imageBox != null)
                {
                    // Size priority: icon_downscale gives 7 by 7, then icon_fit gives 11 by 11,
                    // otherwise 10 by 10. isHomePreview was just reset by UpdateView, so the
                    // home-preview size is applied later by UpdateAttribute.
                    if (extension?.icon_downscale ?? false)
                    {
                        imageBox.UnitSize = new UnitSize(7, 7);
                    }
                    else if (isIconFit)
                    {
                        imageBox.UnitSize = iconSize;
                    }
                    else
                    {
                        imageBox.UnitSize = isHomePreview ? iconSize : new UnitSize(10, 10);
                    }

                    // Re-centres the icon in its container after the resize.
                    imageBox.PositionUsesPivotPoint = true;
                    imageBox.ParentOrigin = ParentOrigin.Center;
                    imageBox.PivotPoint = PivotPoint.Center;
                }
            }
            else
            {
                imageBox?.Hide();
            }
        }

        /// <summary>
        /// Sets the icon plate's colour preset. With auto_bg_color it uses the stored bg_color, and
        /// keeps the current preset if none has arrived yet.
        /// </summary>
        private void UpdateColorPreset(VPAppsImageTileBottom06.VPImageTileBottomExtension extension)
        {
            // The flag is recorded so that UpdateAttribute knows whether a newly received bg_color
            // should be applied straight away.
            if (extension?.auto_bg_color ?? false)
            {
                autoBGColor = true;
                FLUX_COMP.ImageTileBasic mainImageTile = imageTile.GetElement("AdditionalInfo2") as FLUX_COMP.ImageTileBasic;
                if (mainImageTile != null)
                {
                    FLUX_COMP.UIPlate uiPlate = mainImageTile.GetElement("UIPlate") as FLUX_COMP.UIPlate;
                    if (uiPlate != null)
                    {
                        if (bgColor != null)
                        {
                            uiPlate.ThemeBackgroundPlaneColorPreset = bgColor;
                        }
                    }
                }
            }
            else // mostly appList and animate case for background color is unknown, so set as default
            {
                autoBGColor = false;
                FLUX_COMP.ImageTileBasic mainImageTile = imageTile.GetElement("AdditionalInfo2") as FLUX_COMP.ImageTileBasic;
                if (mainImageTile != null)
                {
                    FLUX_COMP.UIPlate uiPlate = mainImageTile.GetElement("UIPlate") as FLUX_COMP.UIPlate;
                    if (uiPlate != null)
                    {
                        // Fitted icons get the stroke preset CP_Stroke210 and others the plane
                        // preset CP_Plane220.
                        if (isIconFit)
                        {
                            uiPlate.ThemeBackgroundPlaneColorPreset = "CP_Stroke210";
                        }
                        else
                        {
                            uiPlate.ThemeBackgroundPlaneColorPreset = "CP_Plane220";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the tray icons from the extension: a check icon for the current source, then a
        /// power-off icon for power_state 2. Missing icon URLs are logged and skipped.
        /// </summary>
        private void UpdateInfoTray(VPAppsImageTileBottom06.VPImageTileBottomExtension extension)
        {
            isCurrentSource = extension?.current_source ?? false;
            powerState = extension?.power_state ?? 0;

            if (isCurrentSource || powerState == 2)
            {
                List<string> imageList = new List<string>();

                if (isCurrentSource)
                {
                    checkImage = extension?.check_icon;
                    if (!string.IsNullOrEmpty(checkImage))
                    {
                        imageList.Add(checkImage);
                    }
                    else
                    {
                        FSLogger.ErrorC("CheckImage is Null, CheckImage : %s1, extension?.check_icon : %s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, checkImage, extension?.check_icon);
                    }
                }

                if (powerState == 2)
                {
                    powerOffImage = extension?.power_off_icon;
                    if (!string.IsNullOrEmpty(powerOffImage))
                    {
                        imageList.Add(powerOffImage);
                    }
                    else
                    {
                        FSLogger.ErrorC("powerOffImage is Null, powerOffImage : %s1, extension?.power_off_icon : %s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, powerOffImage, extension?.power_off_icon);
                    }
                }

                if (imageList.Count > 0)
                {
                    FSLogger.DebugC("Show InfoTray %d1", imageList.Count);
                    infotray.ResourceUrlList = imageList;
                    // Shifts the tray 4 units per extra icon: one icon gives X = 0, and two icons
                    // give X = 4.
                    infotray.UnitPositionX = 4 * (imageList.Count - 1);
                    infotray.Show();
                    infotray.RaiseToTop();
                }
                else
                {
                    // With no usable icon, the list is reset to a single null entry and the tray
                    // is hidden.
                    infotray.ResourceUrlList = new List<string>() { null };
                    infotray.UnitPositionX = 0;
                    infotray.Hide();
                }
            }
            else
            {
                // Neither a current source nor power_state 2 applies, so the tray is cleared to a
                // single null entry and hidden.
                infotray.ResourceUrlList = new List<string>() { null };
                infotray.Hide();
            }
        }

        /// <summary>
        /// Attribute JSON mapped by Newtonsoft property-name matching. bg_color is a theme preset
        /// name, disable_tileview is compared with "1", and home_preview defaults to false.
        /// </summary>
        internal class Attribute
        {
            public string bg_color
            {
                get; set;
            }
            public string disable_tileview
            {
                get; set;
            }
            public bool home_preview { get; set; } = false;
        }

        /// <summary>
        /// Shape of the entity's "extension" object. Absent keys keep the C# defaults of 0, false
        /// or null.
        /// </summary>
        internal class VPImageTileBottomExtension
        {
            public int badge_number { get; set; }
            public bool icon_downscale { get; set; }
            public bool icon_fit { get; set; }
            public bool current_source { get; set; }
            public int power_state { get; set; }
            public string check_icon { get; set; }
            public string power_off_icon { get; set; }
            public string bottom_badge_icon { get; set; }
            public bool auto_bg_color { get; set; }
            public bool dim { get; set; }
            public int width { get; set; }
            public bool masking { get; set; }
        }

        /// <summary>
        /// A null argument returns straight away, without calling the base. Otherwise the attribute
        /// values are applied and the base is called last.
        /// </summary>
        public override void UpdateAttribute(JObject json)
        {
            if (json == null) return;
            VPAppsImageTileBottom06.Attribute att = json.ToObject<VPAppsImageTileBottom06.Attribute>();

            bgColor = att?.bg_color;
            if (!string.IsNullOrEmpty(bgColor))
            {
                FSLogger.DebugC("bg_color - %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, bgColor);

                // Applied at once only if the last UpdateView asked for auto_bg_color; otherwise
                // the value is just stored for UpdateColorPreset.
                if (autoBGColor)
                {
                    FLUX_COMP.ImageTileBasic mainImageTile = imageTile.GetElement("AdditionalInfo2") as FLUX_COMP.ImageTileBasic;
                    if (mainImageTile != null)
                    {
                        FLUX_COMP.UIPlate uiPlate = mainImageTile.GetElement("UIPlate") as FLUX_COMP.UIPlate;
                        if (uiPlate != null)
                        {
                            uiPlate.ThemeBackgroundPlaneColorPreset = bgColor;
                        }
                    }
                }
            }

            if (!string.IsNullOrEmpty(att?.disable_tileview))
            {
                FSLogger.DebugC("disable_tileview %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, att.disable_tileview);
                // Any non-empty value other than "1" turns the flag off, while an empty or missing
                // value leaves it unchanged; the flag takes effect at the next UpdateView.
                isDisable = att.disable_tileview == "1" ? true : false;
            }

            isHomePreview = att?.home_preview ?? false;
            // Home preview forces the 11 by 11 icon and the CC_Basic1100 tint, overriding the size
            // UpdateImageResource chose.
            if (isHomePreview)
            {
                FLUX_COMP.ImageBox image = (imageTile?.GetElement("AdditionalInfo2") as FLUX_COMP.ImageTileBasic)?.GetElement("MainImage") as FLUX_COMP.ImageBox;
                if (image != null)
                {
                    image.UnitSize = iconSize;
                    image.ThemeOverlayColorChip = "CC_Basic1100";
                }

                // In high contrast mode while unfocused, the tray and badge are raised again so
                // they stay above the stroke outline.
                if (SystemProperty.Instance.HighContrast && !Focused)
                {
                    infotray?.RaiseToTop();
                    badge?.RaiseToTop();
                }
            }

            base.UpdateAttribute(json);
        }

        /// <summary>
        /// Reports the hosting view's current size, or 0 by 0 before a view exists.
        /// </summary>
        public override UnitSize UnfocusedUnitSize()
        {
            return MyFluxView?.UnitSize ?? new UnitSize(0, 0);
        }
    }
}
