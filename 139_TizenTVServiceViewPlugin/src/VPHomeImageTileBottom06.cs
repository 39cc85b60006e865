/*
 * Drives a TV home-screen tile that shows an icon over a title and subtitle, with an optional
 * number badge, a bottom badge, an info tray, a dim state and a high-contrast stroke. Create
 * builds the ImageTileBottom element tree and then runs UpdateView; Update repeats UpdateView for
 * each new entity. UpdateView reads the entity's extension JSON into VPImageTileBottomExtension
 * flags and pushes them into the icon, badges, tray and plate color. OnFocused and OnUnfocused
 * swap the icon between its focused and unfocused look, and UpdateAttribute applies a separate
 * attribute JSON that sets the background color, disabling and home-preview sizing.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using System;
using System.Collections.Generic;

using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.System;

using NuiColor = Tizen.NUI.Color;

namespace Tizen.TV.Service.ViewPlugin
{
    using NUI = Tizen.NUI;

    /// <summary>
    /// This class provides View of Flexible View
    /// </summary>
    /// <since_tizen> 6 </since_tizen>
    internal class VPHomeImageTileBottom06 : VPFlexibleViewBase
    {
        //property
        public static readonly string CLASS_ID = "VPImageTileBottom06";
        /// <summary>
        /// Returned unchanged by Doxygen().
        /// </summary>
        public static readonly string DOXYGEN = "This ViewPlugin is base of IconPreview";
        /// <summary>
        /// Default unfocused width in units; ViewSize starts as 30 x 26 and UpdateView copies it
        /// onto both the FluxView and imageTile.
        /// </summary>
        protected static readonly int defaultUnfocusedWidth = 30;

        // Element
        private InfoTray infotray = null;

        // UI member
        protected ImageTileBottom imageTile = null;
        /// <summary>
        /// Created lazily, and only while high contrast is on, the tile is unfocused and the icon
        /// is in fit mode; otherwise UpdateView hides and erases it.
        /// </summary>
        private ImageBox hcStrokeLine = null;

        // update status
        private int numBadge = 0;           //number badge

        // resource status
        protected bool isDim = false;       // dim
        /// <summary>
        /// Set by UpdateTitle on every call: true only when the main text really changed.
        /// </summary>
        protected bool isTitleUpdated = false;   //title
        private string focusedImage = null;     // focused icon
        private string unfocusedImage = null;   // unfocused icon
        /// <summary>
        /// Resource for the bottom badge taken from the extension; null means the bottom badge is
        /// hidden.
        /// </summary>
        private string bottomBadgeImage = null; // bottom badge
        private ImageBox badge = null;          // big badge
        private ImageBox bottomBadge = null;    // small badge
        private ImageBox mainIcon = null;      // main icon
        /// <summary>
        /// Size the tile is forced to on each UpdateView, compared first so the views are only
        /// resized when it differs.
        /// </summary>
        protected Tizen.TV.FLUX.UnitSize ViewSize { get; set; } = new UnitSize(defaultUnfocusedWidth, 26);
        private bool isDownScale = false;       // icon is downscaled
        private bool isIconFit = false;         // icon is as big as possible to have much margin
        /// <summary>
        /// True when the entity gives no unfocused icon; the icon then keeps the focused image and
        /// is tinted through an overlay color chip instead of swapping images.
        /// </summary>
        private bool noUnfocusedImage = false;  // the flag to do not use unfocused image
        private bool isMasking = false;         //masking status
        /// <summary>
        /// Reset to false at the start of each UpdateView and set again only by UpdateAttribute
        /// from the home_preview attribute.
        /// </summary>
        private bool isHomePreview = false;     // home preview 
        /// <summary>
        /// 11 x 11 units, used for the icon area and for the icon in fit or home-preview mode.
        /// </summary>
        protected UnitSize iconSize = new UnitSize(11, 11);  //home preview size
        private string bgColor = null;
        /// <summary>
        /// Remembers whether the last extension asked for auto_bg_color, so a later UpdateAttribute
        /// knows whether to apply bgColor at once.
        /// </summary>
        private bool autoBGColor = false;
        /// <summary>
        /// Set by UpdateAttribute and cleared at the end of the next UpdateView, so it affects the
        /// opacity of that one pass only.
        /// </summary>
        private bool isDisable = false;
        /// <summary>
        /// True when either icon path contains ".json"; mainIcon is then detached and the focus
        /// handlers leave it alone.
        /// </summary>
        private bool supportVectorAnimation = false;

        public VPHomeImageTileBottom06(ViewPluginBase parent, string classId, string instanceId) : base(parent, classId, instanceId)
        {
            // create sub view
            FSLogger.Debug("");
            // rmInstance resolves the entity's icon names to local paths in UpdateView.
            rmInstance = ResourceManager.GetInstance();
        }

        public static ViewPluginBase Alloc(ViewPluginBase parent, string instanceId)
        {
            // Factory used to make a tile instance; the class id handed to the base is CLASS_ID,
            // not the C# type name.
            FSLogger.Debug($"Alloc : {instanceId} {CLASS_ID}");
            return new VPHomeImageTileBottom06(parent, CLASS_ID, instanceId);
        }

        /// <summary>
        /// base.Create must run first so MyFluxView exists, and imageTile must exist before
        /// UpdateView, which reads it without a null check.
        /// </summary>
        public override void Create(FluxView myView, Entity entity)
        {
            base.Create(myView, entity);
            using (new CheckTime("Create C_ImageTileBottom_06"))
            {
                //main ImageTileBase
                imageTile = new ImageTileBottom("C_ImageTileBottom_06")
                {
                    Name = "ImageTile",
                    UnitSize = ViewSize,
                    Focusable = false,
                };
                // Clears the background in every state so only the inner elements draw.
                imageTile.State.ChangeStatePropertyValue(StateUtility.StateAll, "BackgroundColor", NuiColor.Transparent);

                // The tile ignores touch and tap input itself and is not focusable.
                imageTile.InputEnabler["Touch"] = false;
                imageTile.InputEnabler["Tap"] = false;

                //mainText, subText
                var textTile = imageTile.GetElement("TextTile") as TextTileBase;
                if (textTile != null)
                {
                    // Text area is 10 units high, split into a 5-unit main line and a 4-unit sub
                    // line; both scroll automatically when too long, pausing 1 second per loop,
                    // and are centered.
                    textTile.UnitSizeHeight = 10;   //constant
                    var mainText = textTile.GetElement("MainText") as TextBox;
                    if (mainText != null)
                    {
                        mainText.UnitSizeHeight = 5;    //constant
                        mainText.OverflowOption = TextBox.Overflow.AutoScroll;
                        mainText.AutoScrollLoopDelay = 1.0f;
                        mainText.HorizontalAlign = NUI.HorizontalAlignment.Center;
                    }
                    var subText = textTile.GetElement("SubText1") as TextBox;
                    if (subText != null)
                    {
                        subText.UnitSizeHeight = 4;     //constant
                        subText.OverflowOption = TextBox.Overflow.AutoScroll;
                        subText.AutoScrollLoopDelay = 1.0f;
                        subText.HorizontalAlign = NUI.HorizontalAlignment.Center;
                    }
                }
                // AdditionalInfo2 is the icon area; the icon, badge, info tray and stroke line are
                // all added to it, and it is sized to iconSize.
                var imageTileBasic = imageTile.GetElement("AdditionalInfo2") as ImageTileBasic;
                if (imageTileBasic != null)
                {
                    imageTileBasic.Focusable = false;
                    imageTileBasic.UnitSize = iconSize;
                }
            }
            // The tile must be in the view before UpdateView lays it out.
            myView.Add(imageTile);
            UpdateView(entity);
        }

        /// <summary>
        /// Builds the number badge once and then only refreshes its image, so calling it on every
        /// update with badge_number above zero is fine.
        /// </summary>
        private void CreateBadge()
        {
            // create if not created
            if (badge == null)
            {
                // A 4 x 4 unit image pinned to the icon area's top-right corner; if
                // AdditionalInfo2 is absent it is made but never parented.
                badge = new ImageBox
                {
                    UnitSize = new UnitSize(4, 4),
                    ParentOrigin = NUI.ParentOrigin.TopRight,
                    PivotPoint = NUI.PivotPoint.TopRight,
                    PositionUsesPivotPoint = true,
                };
                badge.InputEnabler["Touch"] = false;
                badge.InputEnabler["Tap"] = false;

                (imageTile.GetElement("AdditionalInfo2") as ImageTileBasic)?.Add(badge);
            }
            // set image
            badge.ResourceUrl = VPGUIDef.BADGE_NUM(numBadge);
            // Image is chosen from the current numBadge, which UpdateView sets before calling
            // this.
            FSLogger.Debug($"badge resource = {badge.ResourceUrl}");
        }

        /// <summary>
        /// Builds the small bottom badge once, directly on imageTile, and updates its image only
        /// when bottomBadgeImage changed.
        /// </summary>
        private void CreateBottomBadge()
        {
            // create if not created
            if (bottomBadge == null)
            {
                // 15 x 3 units centered horizontally, pushed 13 units down from the tile's top
                // edge.
                bottomBadge = new ImageBox
                {
                    UnitSize = new UnitSize(15, 3),
                    ParentOrigin = NUI.ParentOrigin.TopCenter,
                    PivotPoint = NUI.PivotPoint.TopCenter,
                    PositionUsesPivotPoint = true,
                };
                bottomBadge.UnitPositionY = 13;
                bottomBadge.InputEnabler["Touch"] = false;
                bottomBadge.InputEnabler["Tap"] = false;
                imageTile.Add(bottomBadge);
            }
            // set image
            if (bottomBadge.ResourceUrl != bottomBadgeImage)
            {
                bottomBadge.ResourceUrl = bottomBadgeImage;
            }
        }

        // execute at destroy
        public override void Destroy()
        {
            // Disposal of the owned elements is handed to FSEventManager.Send as a callback
            // instead of being done inline; base.Destroy runs right after Send returns.
            FSLogger.Debug($"Destroy {this.ClassID} - {this.InstanceID}");
            // destroy all element
            FSEventManager.Send<FSEventManager.Object>(o =>
            {
                // destroy all element
                using (new CheckTime("Dispose:VPImageTileBottom06"))
                {
                    // Each field is passed by ref so the helper can clear it; children go before
                    // imageTile, which holds some of them.
                    EraseUtil.DisposeAndErase(ref bottomBadge);
                    EraseUtil.DisposeAndErase(ref badge);
                    EraseUtil.DisposeAndErase(ref infotray);
                    EraseUtil.DisposeAndErase(ref mainIcon);
                    EraseUtil.DisposeAndErase(ref imageTile);
                    EraseUtil.DisposeAndErase(ref hcStrokeLine);
                }
            });
            base.Destroy();
        }

        /// <summary>
        /// Swaps the icon to its focused look, clears any selected effect and hides the
        /// high-contrast stroke before the base handles focus.
        /// </summary>
        public override void OnFocused(bool notifyEvent = true)
        {
            FSLogger.Debug($"OnFocused {this.ClassID} - {this.InstanceID}");
            // A tile left selected by a previous OnUnfocused(selected: true) drops that state on
            // focus.
            if (imageTile.Selected)
            {
                imageTile.Selected = false;
            }

            // update UI
            if (supportVectorAnimation == false && mainIcon != null)
            {
                // if focused icon given
                if (noUnfocusedImage == false)
                {
                    // Image swap case: set the focused image, and the focused alpha mask if
                    // masking is on, only when the URL actually changes.
                    if (mainIcon.ResourceUrl != focusedImage)
                    {
                        mainIcon.ResourceUrl = focusedImage;
                        if (isMasking)
                        {
                            if (mainIcon.AlphaMaskUrl != VPGUIDef.APP_MASKING_FOCUSED)
                            {
                                mainIcon.AlphaMaskUrl = VPGUIDef.APP_MASKING_FOCUSED;
                            }
                        }
                    }
                }
                // if use overlay color
                else
                {
                    // Overlay case: focused tint is CC_Basic1100 in home preview and CC_Basic2100
                    // otherwise; OnUnfocused always goes back to CC_Basic1100.
                    if (mainIcon.ThemeOverlayColorChip != (isHomePreview ?  "CC_Basic1100" : "CC_Basic2100"))
                    {
                        mainIcon.ThemeOverlayColorChip = isHomePreview ? "CC_Basic1100" : "CC_Basic2100";
                    }
                }
                // Overlay color is on exactly when there is no unfocused image.
                if (mainIcon.UseOverlayColor != noUnfocusedImage)
                {
                    mainIcon.UseOverlayColor = noUnfocusedImage;
                }
            }

            // The stroke line outlines the tile only while unfocused, so focus hides it.
            if (SystemProperty.Instance.HighContrast)
            {
                hcStrokeLine?.Hide();
            }

            base.OnFocused(notifyEvent);
        }


        /// <summary>
        /// Writes title and subtitle, treating null as empty so a null title over an empty one
        /// counts as no change; supportMarker is not read here.
        /// </summary>
        protected virtual void UpdateTitle(string titleText, string subtitleText, bool supportMarker)
        {
            FSLogger.Info($"original: <{imageTile.MainText ?? "null"}> -> <{titleText}>, <{subtitleText}>");

            isTitleUpdated = false;
            if (imageTile.MainText != (titleText ?? string.Empty))
            {
                isTitleUpdated = true;
                imageTile.MainText = titleText ?? string.Empty;
            }

            if (imageTile.SubText1 != (subtitleText ?? string.Empty))
            {
                imageTile.SubText1 = subtitleText ?? string.Empty;
            }
        }

        /// <summary>
        /// Base runs first, then the selected effect is synced; the icon is restored only when not
        /// selected, so a selected tile keeps its focused look.
        /// </summary>
        public override void OnUnfocused(bool selected = false, bool notifyEvent = true)
        {
            FSLogger.Debug($"OnUnfocused {this.ClassID} - {this.InstanceID} : isMasking={(isMasking ? "T" : "F")}");

            base.OnUnfocused(selected, notifyEvent);

            /* selected effect */
            if (imageTile.Selected != selected)
            {
                imageTile.Selected = selected;
            }

            if (!selected)
            {
                // update UI
                if (supportVectorAnimation == false && mainIcon != null)
                {
                    // Mirrors OnFocused: unfocused image and mask when an unfocused image exists,
                    // otherwise the CC_Basic1100 tint.
                    if (noUnfocusedImage == false)
                    {
                        if (mainIcon.ResourceUrl != unfocusedImage)
                        {
                            mainIcon.ResourceUrl = unfocusedImage;
                            if (isMasking)
                            {
                                if (mainIcon.AlphaMaskUrl != VPGUIDef.APP_MASKING_UNFOCUSED)
                                {
                                    mainIcon.AlphaMaskUrl = VPGUIDef.APP_MASKING_UNFOCUSED;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (mainIcon.ThemeOverlayColorChip != "CC_Basic1100")
                        {
                            mainIcon.ThemeOverlayColorChip = "CC_Basic1100";
                        }
                    }

                    if (mainIcon.UseOverlayColor != noUnfocusedImage)
                    {
                        mainIcon.UseOverlayColor = noUnfocusedImage;
                    }
                }

                // HC setting
                if (SystemProperty.Instance.HighContrast && isIconFit == true)
                {
                    hcStrokeLine?.Show();
                }
            }
        }

        /// <summary>
        /// Base update runs before UpdateView so base state such as MyFluxView reflects the new
        /// entity.
        /// </summary>
        public override void Update(Entity entity)
        {
            FSLogger.Debug($"Update {this.ClassID} - {this.InstanceID}");
            base.Update(entity);
            UpdateView(entity);
        }

        public override string Doxygen()
        {
            return DOXYGEN;
        }

        /// <summary>
        /// Hook for subclasses, called from UpdateView after isHomePreview is reset and before the
        /// extension is read; empty here.
        /// </summary>
        public virtual void SetPagination(Entity entity)
        {
        }

        /// <summary>
        /// Creates the high-contrast stroke once, filling the icon area in both directions; it is
        /// left unparented if AdditionalInfo2 is missing.
        /// </summary>
        private void CreateHCStokeLine()
        {
            // create if not created
            if (hcStrokeLine == null)
            {
                hcStrokeLine = new ImageBox
                {
                    ResourceUrl = VPGUIDef.ROUND_STROKE,
                    HeightResizePolicy = NUI.ResizePolicyType.FillToParent,
                    WidthResizePolicy = NUI.ResizePolicyType.FillToParent,
                };
                var imageTileBasic = imageTile.GetElement("AdditionalInfo2") as ImageTileBasic;
                if (imageTileBasic != null)
                {
                    imageTileBasic.Add(hcStrokeLine);
                }
            }
        }

        /// <summary>
        /// Runs the full refresh on each Create or Update: size, title, extension flags, icon,
        /// plate color, stroke, tray, badges and opacity, in that order, with timing checkpoints
        /// between steps.
        /// </summary>
        private void UpdateView(Entity entity)
        {
            using (var checkTime = new CheckTime("Update C_ImageTileBottom_06"))
            {
                UIData uiData = GetUIData(entity);
                // The view and tile are resized only when ViewSize differs from the current view
                // size.
                if (MyFluxView.UnitSize != ViewSize)
                {
                    MyFluxView.UnitSize = ViewSize;
                    imageTile.UnitSize = ViewSize;
                }

                isHomePreview = false;
                SetPagination(entity);
                checkTime.Check();

                // Null when the entity has no extension or it fails to parse; every flag below
                // then falls back to false, 0 or null.
                var @extension = GetBottomExtension(uiData);

                // title & subtitle
                UpdateTitle(uiData.title, uiData.subtitle, @extension?.support_marker ?? false);

                // These three flags must be set before UpdateImageResource, which picks the icon
                // size from them.
                isIconFit = @extension?.icon_fit ?? false;
                isMasking = @extension?.masking ?? false;
                isDownScale = @extension?.icon_downscale ?? false;

                FSLogger.Debug($"{uiData.title}: fit={(isIconFit ? "T" : "F")}, downscale={(isDownScale ? "T" : "F")}, masking={(isMasking ? "T" : "F")}, width={ViewSize.Width}");

                // image
                rmInstance.GetLocalPath(entity, uiData.focused_icon, uiData.unfocused_icon, out focusedImage, out unfocusedImage);
                checkTime.Check();
                // An empty or missing unfocused icon switches the tile to overlay tinting for the
                // unfocused state.
                noUnfocusedImage = string.IsNullOrEmpty(uiData.unfocused_icon);
                this.UpdateImageResource(@extension);

                checkTime.Check();
                this.UpdateColorPreset(@extension);

                checkTime.Check();
                // high contrast enabled
                if (SystemProperty.Instance.HighContrast && base.Focused == false && isIconFit == true)
                {
                    CreateHCStokeLine();
                    hcStrokeLine?.Show();
                    hcStrokeLine?.RaiseToTop();
                }
                else
                {
                    hcStrokeLine?.Hide();
                    EraseUtil.DisposeAndErase(ref hcStrokeLine);
                }

                // infotray
                this.UpdateInfoTray(@extension);

                checkTime.Check();
                // badge
                numBadge = @extension?.badge_number ?? 0;
                if (numBadge > 0)
                {
                    this.CreateBadge();
                    badge.RaiseToTop();
                    badge.Show();
                }
                else
                {
                    badge?.Hide();
                }

                // bottom badge
                bottomBadgeImage = @extension?.bottom_badge_icon;
                if (bottomBadgeImage != null)
                {
                    this.CreateBottomBadge();
                    bottomBadge.RaiseToTop();
                    bottomBadge.Show();
                }
                else
                {
                    bottomBadge?.Hide();
                }

                // dim
                isDim = @extension?.dim ?? false;
                // Example: dim false but isDisable true from the last attribute gives opacity 0.3;
                // both false gives 1.0. isDisable is cleared right after, so the next update
                // returns to 1.0 unless the attribute is sent again.
                var opacity = isDim || isDisable;
                if (imageTile.Opacity != (opacity ? 0.3f : 1.0f))
                {
                    imageTile.Opacity = (opacity ? 0.3f : 1.0f);
                }
                isDisable = false;

                // Layout is refreshed once after all child changes.
                imageTile.UpdateLayout();

                checkTime.Check();
            }
        }

        /// <summary>
        /// Creates, sizes and points the main icon, or detaches it when the icons are vector
        /// animations; does nothing if AdditionalInfo2 is missing.
        /// </summary>
        private void UpdateImageResource(VPImageTileBottomExtension extension)
        {
            var imageTileBasic = imageTile.GetElement("AdditionalInfo2") as ImageTileBasic;
            if (imageTileBasic != null)
            {
                // A ".json" substring anywhere in either resolved path selects vector animation
                // mode.
                supportVectorAnimation = (focusedImage?.Contains(".json") ?? false) || (unfocusedImage?.Contains(".json") ?? false);

                if (supportVectorAnimation == false)
                {
                    if (mainIcon == null)
                    {
                        // Created once and kept; later passes only change size, overlay and URL.
                        mainIcon = new ImageBox
                        {
                            ThemeOverlayColorChip = "CC_Basic1100",
                            ParentOrigin = NUI.ParentOrigin.Center,
                            PivotPoint = NUI.PivotPoint.Center,
                            PositionUsesPivotPoint = true,
                        };
                    }
                    //icon size
                    if (isDownScale)
                    {
                        mainIcon.UnitSize = new UnitSize(7, 7);
                    }
                    else if (isIconFit)
                    {
                        mainIcon.UnitSize = iconSize;
                    }
                    else
                    {
                        mainIcon.UnitSize = isHomePreview ? iconSize : new UnitSize(10, 10);  //constant
                    }

                    //overlay color
                    if (mainIcon.UseOverlayColor != noUnfocusedImage)
                    {
                        mainIcon.UseOverlayColor = noUnfocusedImage;
                    }

                    //url
                    string resUrl;
                    // With no unfocused image the focused image is used in both states and only
                    // the tint differs.
                    if (base.Focused)
                    {
                        resUrl = focusedImage;
                    }
                    else
                    {
                        resUrl = noUnfocusedImage ? focusedImage : unfocusedImage;
                    }

                    //update
                    if (mainIcon.ResourceUrl != resUrl)
                    {
                        mainIcon.ResourceUrl = resUrl;
                        // The alpha mask is set only together with a URL change, matching the
                        // current focus state.
                        if (isMasking)
                        {
                            if (base.Focused)
                            {
                                mainIcon.AlphaMaskUrl = VPGUIDef.APP_MASKING_FOCUSED;
                            }
                            else
                            {
                                mainIcon.AlphaMaskUrl = VPGUIDef.APP_MASKING_UNFOCUSED;
                            }
                        }
                    }

                    // Attached on every pass, including when nothing changed.
                    imageTileBasic.Attach(mainIcon);
                    FSLogger.Debug($"focus={focusedImage}, unfocus={(noUnfocusedImage ? "" : unfocusedImage)}, flag noUnfocusedImage : {(noUnfocusedImage ? "T" : "F")}");
                }
                else
                {
                    // In vector animation mode the existing icon is detached but kept in mainIcon.
                    if (mainIcon != null)
                    {
                        imageTileBasic.Detach(mainIcon);
                    }
                }
            }
        }

        /// <summary>
        /// Picks the icon plate color: bgColor when auto_bg_color is set and a color has arrived,
        /// else CP_Plane110; also records autoBGColor for UpdateAttribute.
        /// </summary>
        private void UpdateColorPreset(VPHomeImageTileBottom06.VPImageTileBottomExtension extension)
        {
            if (extension?.auto_bg_color ?? false)
            {
                autoBGColor = true;
                if (bgColor != null)
                {
                    SetUIPlateColorPreset(bgColor);
                }
                else
                {
                    SetUIPlateColorPreset("CP_Plane110");
                }
            }
            else
            {
                autoBGColor = false;
                SetUIPlateColorPreset("CP_Plane110");
            }
        }

        /// <summary>
        /// The local imageTile is the AdditionalInfo2 element, not the field; missing
        /// AdditionalInfo2 or UIPlate makes this a no-op, and the preset is written only when it
        /// differs.
        /// </summary>
        private void SetUIPlateColorPreset(string colorPreset)
        {
            var imageTile = this.imageTile.GetElement("AdditionalInfo2") as ImageTileBasic;
            if (imageTile != null)
            {
                var uiPlate = imageTile.GetElement("UIPlate") as UIPlate;
                if (uiPlate != null)
                {
                    if (uiPlate.ThemeBackgroundPlaneColorPreset != colorPreset)
                    {
                        uiPlate.ThemeBackgroundPlaneColorPreset = colorPreset;
                    }
                }
            }
        }

        /// <summary>
        /// Creates the info tray once in the icon area, then sets its corner on every call so a
        /// change of UI direction is picked up.
        /// </summary>
        private void CreateInfoTray()
        {
            if (infotray == null)
            {
                // A 6 x 3 unit tray anchored by its pivot.
                infotray = new InfoTray("C_InfoTray_01")
                {
                    Name = "infoTray",
                    UnitSize = new UnitSize(6, 3),  //constant
                    PositionUsesPivotPoint = true,
                };
                var imageTile = this.imageTile.GetElement("AdditionalInfo2") as ImageTileBasic;
                if (imageTile != null)
                {
                    imageTile.Add(infotray);
                }
            }

            // Right-to-left layouts pin the tray top-left, others top-right.
            if (SystemProperty.Instance.UIDirection == UIDirection.Rtl)
            {
                infotray.ParentOrigin = NUI.ParentOrigin.TopLeft;
                infotray.PivotPoint = NUI.PivotPoint.TopLeft;
            }
            else
            {
                infotray.ParentOrigin = NUI.ParentOrigin.TopRight;
                infotray.PivotPoint = NUI.PivotPoint.TopRight;
            }
        }

        /// <summary>
        /// Shows a tray of status icons or disposes it; the tray exists only while it has at least
        /// one icon.
        /// </summary>
        private void UpdateInfoTray(VPHomeImageTileBottom06.VPImageTileBottomExtension extension)
        {
            Vconf.GetInt("memory/eden/display_current_source", out int currentSource);
            // current_source counts only when the system key reads 1; otherwise the connector
            // check is false whatever the extension says.
            var currentIsOnConnector = currentSource == 1 ? (extension?.current_source ?? false) : false;      //for connector check
            var powerState = extension?.power_state ?? 0;               //for power off check
            // power_state 2 is the value that brings in power_off_icon.
            if (currentIsOnConnector || powerState == 2)
            {
                // create
                CreateInfoTray();
                this.infotray.RaiseToTop();

                List<string> tray = new List<string>();
                // configure tray
                string checkIcon = currentIsOnConnector ? extension?.check_icon : null;
                if (!string.IsNullOrEmpty(checkIcon))
                {
                    tray.Add(checkIcon);
                }

                string poffIcon = powerState == 2 ? extension?.power_off_icon : null;
                if (!string.IsNullOrEmpty(poffIcon))
                {
                    tray.Add(poffIcon);
                }

                if (tray.Count > 0)
                {
                    FSLogger.Debug($"Show InfoTray {tray.Count}");
                    infotray.ResourceUrlList = tray;
                    if (SystemProperty.Instance.UIDirection == UIDirection.Rtl)
                    {
                        // The tray is shifted by 4 units for each icon beyond the first: one icon
                        // gives 0, two give 4, mirrored to -4 in right-to-left layouts.
                        infotray.UnitPositionX = -4 * (tray.Count - 1);
                    }
                    else
                    {
                        infotray.UnitPositionX = 4 * (tray.Count - 1);
                    }
                    this.infotray.Show();
                    this.infotray.RaiseToTop();
                }
                else
                {
                    // Conditions met but no usable icon leaves an empty tray, which is disposed.
                    EraseUtil.DisposeAndErase(ref this.infotray);
                }
            }
            else
            {
                // dispose if created
                EraseUtil.DisposeAndErase(ref this.infotray);
            }
        }

        /// <summary>
        /// Lets subclasses replace the icon image directly; no-op when mainIcon is null, as before
        /// the first non-vector update.
        /// </summary>
        protected void SetMainImageResourceURL(string url)
        {
            if (mainIcon != null)
            {
                if (mainIcon.ResourceUrl != url)
                {
                    mainIcon.ResourceUrl = url;
                }
            }
        }

        /// <summary>
        /// Applies the attribute JSON; a null json returns early without reaching
        /// base.UpdateAttribute.
        /// </summary>
        public override void UpdateAttribute(JObject json)
        {
            if (json == null)
            {
                return;
            }
            // Missing properties keep their defaults, so an absent home_preview becomes false.
            var bg = json.ToObject<Attribute>();

            // Stored even when empty; it is applied now only when the last extension set
            // auto_bg_color, otherwise at the next UpdateColorPreset.
            bgColor = bg?.bg_color;
            if (!string.IsNullOrEmpty(bgColor))
            {
                FSLogger.Debug($"bg_color - {bgColor}");

                if (autoBGColor)
                {
                    SetUIPlateColorPreset(bgColor);
                }
                
            }

            // "1" disables the tile and any other non-empty value enables it; an absent or empty
            // value keeps the previous state. The opacity change shows at the next UpdateView.
            if (!string.IsNullOrEmpty(bg?.disable_tileview))
            {
                FSLogger.Debug($"disable_tileview {bg.disable_tileview}");
                isDisable = (bg.disable_tileview == "1") ? true : false;
            }

            isHomePreview = bg?.home_preview ?? false;

            // Home preview shrinks an existing icon to 11 x 11 with the CC_Basic1100 tint at once,
            // and in high contrast while unfocused raises the tray and badge above the stroke
            // line.
            if (isHomePreview)
            {
                if (mainIcon != null)
                {
                    mainIcon.UnitSize = iconSize;
                    mainIcon.ThemeOverlayColorChip = "CC_Basic1100";
                }
                if (SystemProperty.Instance.HighContrast && this.Focused == false)
                {
                    infotray?.RaiseToTop();
                    badge?.RaiseToTop();
                }
            }

            base.UpdateAttribute(json);
        }

        public override UnitSize UnfocusedUnitSize()
        {
            // Reports the current view size, or 0 x 0 when there is no view.
            return MyFluxView?.UnitSize ?? new UnitSize(0, 0);
        }

        /// <summary>
        /// Parses uiData.extension with System.Text.Json; null, empty or whitespace gives null, and
        /// any parse exception is logged and also gives null.
        /// </summary>
        protected VPHomeImageTileBottom06.VPImageTileBottomExtension GetBottomExtension(UIData uiData)
        {
            VPHomeImageTileBottom06.VPImageTileBottomExtension @extension = null;

            try
            {
                if (string.IsNullOrWhiteSpace(uiData?.extension?.ToString()) == false)
                {
                    @extension = global::System.Text.Json.JsonSerializer.Deserialize<VPHomeImageTileBottom06.VPImageTileBottomExtension>(uiData.extension.ToString());
                }
            }
            catch
            {
                FSLogger.Error($"[{uiData?.title}] Fail to Deserialize");
                @extension = null;
            }

            return @extension;
        }

        /// <summary>
        /// Shape of the attribute JSON read by UpdateAttribute through Newtonsoft; property names
        /// must match the JSON keys.
        /// </summary>
        internal class Attribute
        {
            public string bg_color { get; set; }
            public string disable_tileview { get; set; }
            public bool home_preview { get; set; } = false;
        }
        /// <summary>
        /// Shape of the extension JSON read by GetBottomExtension; unset fields stay 0, false or
        /// null, which UpdateView treats as off.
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
            public bool support_marker { get; set; }
        }
    }
}
