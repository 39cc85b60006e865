/*
 * Builds and refreshes a content description block of title, logos, metadata row and description
 * text, all inside one root layout that a caller gets from GetRootLayout. The constructor makes
 * only the root and its fade-in animation; the child views are built lazily by CreatePart on the
 * first UpdateDescription with a non-null item. They are torn down by DestroyPart when portrait
 * mode changes, on HideDescription(true), and in Destroy. Each update fills the child views
 * through helper methods that return visibility flags and store them in shared fields.
 * UpdateLayoutSize then reads those flags to size the widths from the caller's width.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;
using static Tizen.NUI.AlphaFunction;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    public class Description
    {
        /// <summary>
        /// Created in the constructor and kept until Destroy; every other view is attached below
        /// it, so hiding or fading it affects the whole block.
        /// </summary>
        private Layout rootLayout = null;
        /// <summary>
        /// Number of logo slots built and filled; entries past the third in logo_icon_list are not
        /// shown.
        /// </summary>
        private static readonly int maxLogoImageCount = 3;
        /// <summary>
        /// One divider per metadata field; the index follows field order: price 0, season 1,
        /// parental rating 2, year 3, hdr 4.
        /// </summary>
        private static readonly int maxDividerImage = 5;

        private Layout titleLayout = null;
        private TextBox title = null;
        private Layout infoLayout = null;
        private Layout logoLayout = null;
        private Layout titleLogoLayout = null;
        private Layout infoLogoLayout = null;
        private Layout contentLayout = null;
        private Layout contentFirstLayer = null;
        private Layout contentSecondLayer = null;
        private Layout descriptionTextLayout = null;
        private TextBox descriptionText = null;
        private List<ImageBox> logoImage = new List<ImageBox>();
        private TextBox extraLogoinfo = null;
        private TextBox badgeInfo = null;
        private List<ImageBox> divider = new List<ImageBox>();
        private TextBox price = null;
        private TextBox seasonAndEpisode = null;
        private TextBox year = null;
        private TextBox hdr = null;
        private TextBox parentalGuidance = null;
        private Layout metacriticLayout = null;
        private TextBox metacriticScore = null;
        private ImageBox metacriticImage = null;
        private FluxAnimation textAppearAnimation = null;

        /// <summary>
        /// Available width in layout units, set on each UpdateDescription; UpdateLayoutSize
        /// subtracts the logo area and a margin from it.
        /// </summary>
        int descriptionWidth = 0;

        /// <summary>
        /// Set by ClearLogoImage from the item; it picks whether logoLayout sits in the title row
        /// or the info row, and whether UpdateTitleLayout or UpdateInformation calls UpdateLogo.
        /// </summary>
        private bool showTitleLogo = false;
        /// <summary>
        /// The portrait flag the current child views were built with; all portrait/landscape sizes
        /// are read from it, and a change in CurrentState.PortraitMode forces a rebuild.
        /// </summary>
        private bool currentPortraitMode = false;

        /// <summary>
        /// These flags are written during UpdateDescription and read afterwards by
        /// UpdateLayoutSize, so they only hold meaning after the update steps have run.
        /// </summary>
        bool titleVisible = false;
        bool titleLogoLayoutVisible = false;
        bool logoLayoutVisible = false;
        bool descriptionLayoutVisible = false;
        bool contentLayoutVisible = false;

        /// <summary>
        /// True when the metadata row plus the logo width exceeds 80 units; in portrait it sends
        /// the metacritic block to the second row.
        /// </summary>
        bool contentMaxCase = false;
        /// <summary>
        /// Type from the previous update, compared in UpdateTitleLayout to switch title size;
        /// CreateTitleInfo also reads it, so a type stored while parts were absent takes effect at
        /// build time.
        /// </summary>
        string descriptionType = "full";

        /// <summary>
        /// Only the root is built here; the animation is configured once to move root opacity to 1
        /// over 500 ms and is replayed by UpdateDescription after it sets opacity to 0, which gives
        /// a fade-in.
        /// </summary>
        public Description()
        {
            rootLayout = new Layout(LayoutTypes.LAYOUT_VERTICAL);
            rootLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
            rootLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
            rootLayout.LayoutParam.ItemGap = 0;

            if (textAppearAnimation == null)
            {
                textAppearAnimation = new FluxAnimation(500);
            }
            textAppearAnimation.AnimateTo(rootLayout, "Opacity", 1.0f,0, 500, new AlphaFunction(Constant.CURVE_BASIC_V1, Constant.CURVE_BASIC_V2));
        }

        /// <summary>
        /// Guarded by titleLayout, which DestroyPart resets to null, so the parts are built once
        /// per portrait mode. The order matters because each Create helper adds to a layout made
        /// just before it.
        /// </summary>
        private void CreatePart()
        {
            if (titleLayout == null)
            {
                FSLogger.InfoC("CreatePart");

                titleLayout = new Layout(LayoutTypes.LAYOUT_HORIZONTAL);
                titleLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
                // Row heights depend on the portrait flag captured at build time; a later mode
                // change goes through DestroyPart and a rebuild, not a resize.
                titleLayout.UnitSizeHeight = currentPortraitMode ? 7 : 8;
                titleLayout.LayoutParam.ItemGap = 3;
                rootLayout.Add(titleLayout);

                titleLogoLayout = new Layout(LayoutTypes.LAYOUT_HORIZONTAL);
                titleLogoLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
                titleLogoLayout.UpdateLayout();
                // Starts hidden and empty; ClearLogoImage moves logoLayout into it when the item
                // asks for logos in the title row.
                titleLogoLayout.Hide();
                titleLayout.Add(titleLogoLayout);

                // Added after titleLogoLayout, so the logo area sits left of the title in the
                // horizontal row.
                CreateTitleInfo();

                infoLayout = new Layout(LayoutTypes.LAYOUT_HORIZONTAL);
                infoLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
                infoLayout.LayoutParam.Align = Aligns.CENTER;
                infoLayout.UnitSizeHeight = currentPortraitMode ? 11 : 13;
                infoLayout.LayoutParam.ItemGap = 3;
                rootLayout.Add(infoLayout);

                infoLogoLayout = new Layout(LayoutTypes.LAYOUT_HORIZONTAL);
                infoLogoLayout.UnitSize = new UnitSize(10, currentPortraitMode ? 7 : 8);
                infoLogoLayout.LayoutParam.Align = Aligns.LEFT | Aligns.VCENTER;
                infoLogoLayout.UpdateLayout();
                infoLayout.Add(infoLogoLayout);

                // The add order sets the info row's order: logo area, then metadata rows, then
                // description text.
                CreateLogoInfo();

                CreateContentInfo();

                CreateDescriptionTextInfo();
            }
        }

        /// <summary>
        /// The three slots are appended to the empty logoImage list and indexed right away.
        /// DestroyPart clears the list so a rebuild starts again at index 0.
        /// </summary>
        private void CreateLogoInfo()
        {
            logoLayout = new Layout(LayoutTypes.LAYOUT_HORIZONTAL);
            logoLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
            logoLayout.LayoutParam.Align = Aligns.LEFT | Aligns.VCENTER;
            logoLayout.LayoutParam.ItemGap = 1;
            infoLogoLayout.Add(logoLayout);

            for (int i = 0; i < maxLogoImageCount; ++i)
            {
                var item = new ImageBox { UnitSize = new UnitSize(7, 7) };
                logoImage.Add(item);
                logoLayout.Add(logoImage[i]);
            }

            // badgeInfo is created first but added after extraLogoinfo, so the row reads logos,
            // "+N" count, badge.
            CreateTextBox(ref badgeInfo, "QuavilorOneUI_600", "CC_Basic1100", new UnitSize(8, 4), Constant.T20, 3);
            CreateTextBox(ref extraLogoinfo, "QuavilorOneUI_500", "CC_Basic170", new UnitSize(3, currentPortraitMode ? 4 : 5), currentPortraitMode ? Constant.T20 : Constant.T24, 3);
            logoLayout.Add(extraLogoinfo);
            logoLayout.Add(badgeInfo);
            logoLayout.UpdateLayout();
            infoLogoLayout.UpdateLayout();
        }

        /// <summary>
        /// A multi-line text box that fills its layout; the layout's width is set later by
        /// UpdateLayoutSize.
        /// </summary>
        private void CreateDescriptionTextInfo()
        {
            descriptionTextLayout = new Layout(LayoutTypes.LAYOUT_HORIZONTAL);
            descriptionTextLayout.UnitSizeHeight = 8;
            descriptionTextLayout.LayoutParam.Align = Aligns.LEFT | Aligns.VCENTER;
            descriptionTextLayout.LayoutParam.ItemGap = 0;
            descriptionTextLayout.UpdateLayout();

            descriptionText = new TextBox("C_TextBoxMultiLine_01")
            {
                PointSize = Constant.T20,
                TextWeight = "QuavilorOneUI_700",
                ThemeTextColorChip = "CC_Basic190",
                HorizontalAlign = HorizontalAlignment.Begin,
                VerticalAlign = VerticalAlignment.Center
            };

            descriptionText.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
            descriptionText.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
            descriptionTextLayout.Add(descriptionText);
            descriptionText.UpdateLayout();
            descriptionTextLayout.UpdateLayout();
            infoLayout.Add(descriptionTextLayout);
        }

        /// <summary>
        /// The size depends on descriptionType: for "dynamiclinetitle" it uses T24/height 5 in
        /// portrait and T32/height 7 in landscape; otherwise T36/7 and T44/8.
        /// </summary>
        private void CreateTitleInfo()
        {
            title = new TextBox("C_TextBoxSingleLine_01")
            {
                Text = "Description Title",
                PointSize = descriptionType == "dynamiclinetitle" ? currentPortraitMode ? Constant.T24 : Constant.T32 : currentPortraitMode ? Constant.T36 : Constant.T44,
                TextWeight = "QuavilorOneUI_600",
                Name = "descriptionTitle",
                ThemeTextColorChip = "CC_Basic1100",
                HorizontalAlign = HorizontalAlignment.Begin,
                VerticalAlign = VerticalAlignment.Center,
                OverflowOption = 4,
                UnitSize = new UnitSize(120, descriptionType == "dynamiclinetitle" ? currentPortraitMode ? 5 : 7 : currentPortraitMode ? 7 : 8)
            };

            title.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
            titleLayout.Add(title);
            titleLayout.UpdateLayout();
        }

        /// <summary>
        /// Assigns through ref so the caller's field holds the new box; the box is not attached to
        /// any parent here.
        /// </summary>
        private void CreateTextBox(ref TextBox texbox, string textWight, string colorChip, UnitSize unitsize, int pointSize, int overflow)
        {
            texbox = new TextBox("C_TextBoxSingleLine_01")
            {
                PointSize = pointSize,
                TextWeight = textWight,
                ThemeTextColorChip = colorChip,
                HorizontalAlign = HorizontalAlignment.Center,
                VerticalAlign = VerticalAlignment.Center,
                UnitSize = unitsize,
                OverflowOption = overflow,
            };
            texbox.UpdateLayout();
        }

        /// <summary>
        /// Adds the text and then the divider at the given index, so each field is followed by its
        /// own divider; the divider list must already be filled.
        /// </summary>
        private void CreateContentInfoText(ref TextBox texbox, string textWight, string colorChip, UnitSize unitsize, int pointSize, int overflow, int dividerCount)
        {
            CreateTextBox(ref texbox, textWight, colorChip, unitsize, pointSize, overflow);
            contentFirstLayer.Add(texbox);
            contentFirstLayer.Add(divider[dividerCount]);
        }

        private void CreateContentInfo()
        {
            contentLayout = new Layout(LayoutTypes.LAYOUT_VERTICAL);
            contentLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
            contentLayout.LayoutParam.Align = Aligns.CENTER;
            contentLayout.LayoutParam.ItemGap = 0;
            contentLayout.UpdateLayout();
            infoLayout.Add(contentLayout);

            contentFirstLayer = new Layout(LayoutTypes.LAYOUT_HORIZONTAL);
            contentFirstLayer.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
            contentFirstLayer.UnitSizeHeight = currentPortraitMode ? 7 : 8;
            contentFirstLayer.LayoutParam.Align = Aligns.LEFT | Aligns.VCENTER;
            contentFirstLayer.LayoutParam.Padding.Right = 5;
            contentFirstLayer.LayoutParam.ItemGap = 0;
            contentFirstLayer.UpdateLayout();
            contentLayout.Add(contentFirstLayer);

            contentSecondLayer = new Layout(LayoutTypes.LAYOUT_HORIZONTAL);
            contentSecondLayer.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
            contentSecondLayer.UnitSizeHeight = currentPortraitMode ? 4 : 5;
            contentSecondLayer.LayoutParam.Align = Aligns.LEFT | Aligns.VCENTER;
            contentSecondLayer.LayoutParam.Padding.Right = 5;
            contentSecondLayer.LayoutParam.ItemGap = 0;
            contentSecondLayer.UpdateLayout();
            contentLayout.Add(contentSecondLayer);


            // The dividers must exist before the CreateContentInfoText calls below index into the
            // list.
            for (int i = 0; i < maxDividerImage; i++)
            {
                var dividerImage = new ImageBox { UnitSize = currentPortraitMode ? new UnitSize(3, 3) : new UnitSize(4, 4), ResourceUrl = VPGUIConfig.DIVIDER };
                divider.Add(dividerImage);
                divider[i].UpdateLayout();
            }

            var pointsize = currentPortraitMode ? Constant.T20 : Constant.T24;
            var unitSizeHeight = currentPortraitMode ? 4 : 5;

            // Fixed widths 5, 8, 4, 5 and 4 units; UpdateContent sums these widths with the
            // divider widths to judge row length.
            CreateContentInfoText(ref price, "QuavilorOneUI_700", "CC_Point190", new UnitSize(5, unitSizeHeight), pointsize, 3, 0);
            CreateContentInfoText(ref seasonAndEpisode, "QuavilorOneUI_700", "CC_Basic1100", new UnitSize(8, unitSizeHeight), pointsize, 3, 1);
            CreateContentInfoText(ref parentalGuidance, "QuavilorOneUI_500", "CC_Basic170", new UnitSize(4, unitSizeHeight), pointsize, 3, 2);
            CreateContentInfoText(ref year, "QuavilorOneUI_500", "CC_Basic170", new UnitSize(5, unitSizeHeight), pointsize, 3, 3);
            CreateContentInfoText(ref hdr, "QuavilorOneUI_500", "CC_Basic170", new UnitSize(4, unitSizeHeight), pointsize, 3, 4);
            // The metacritic block is built but not attached; SetMetacriticPosition places it
            // during UpdateContent.
            Createmetacritic();
            contentLayout.UpdateLayout();
        }

        /// <summary>
        /// Score box and icon sit side by side; the score's background colour is set per update
        /// from GetBackgroundColorChip.
        /// </summary>
        private void Createmetacritic()
        {
            metacriticLayout = new Layout(LayoutTypes.LAYOUT_HORIZONTAL);
            metacriticLayout.UnitSize = currentPortraitMode ? new UnitSize(18, 3) : new UnitSize(25, 4);
            metacriticLayout.LayoutParam.Align = Aligns.LEFT | Aligns.VCENTER;
            metacriticLayout.LayoutParam.ItemGap = 1;

            CreateTextBox(ref metacriticScore, "QuavilorOneUI_700", "CC_Basic1100",
                currentPortraitMode ? new UnitSize(3, 3) : new UnitSize(4, 4),
                currentPortraitMode ? Constant.T16 : Constant.T20, 3);
            metacriticLayout.Add(metacriticScore);

            metacriticImage = new ImageBox { UnitSize = currentPortraitMode ? new UnitSize(12, 3) : new UnitSize(15, 4), ResourceUrl = VPGUIConfig.METACTRIC_ICON }; ;
            metacriticImage.UpdateLayout();
            metacriticLayout.Add(metacriticImage);

            metacriticLayout.UpdateLayout();
        }

        public Layout GetRootLayout()
        {
            return rootLayout;
        }

        /// <summary>
        /// Reparents logoLayout for the new item's title-logo setting, then resets all three slots.
        /// A slot's background is cleared when it will go unused or when its stored image differs
        /// from the new list entry. Every slot ends hidden, and UpdateLogo shows the ones it fills.
        /// </summary>
        private void ClearLogoImage(ContentDetail contentDetail)
        {
            showTitleLogo = contentDetail?.show_title_logo ?? false;
            // Detaches first so the layout can be added to whichever host is chosen below.
            logoLayout.Unparent();
            if (showTitleLogo)
            {
                infoLogoLayout.Hide();
                titleLogoLayout.Add(logoLayout);
            }
            else
            {
                titleLogoLayout.Hide();
                infoLogoLayout.Add(logoLayout);
            }

            // With no item or no icon list, the slots keep their images; UpdateLogo then hides
            // them all.
            if (contentDetail == null || contentDetail.logo_icon_list == null) return;

            for (int i = 0; i < maxLogoImageCount; i++)
            {
                // Caps the used slots at three, e.g. five icons give 3 and two icons give 2.
                int logoCount = contentDetail.logo_icon_list.Count > maxLogoImageCount ? maxLogoImageCount : contentDetail.logo_icon_list.Count;
                if (logoCount > i)
                {
                    if (logoImage[i].BackgroundImage != contentDetail.logo_icon_list[i])
                    {
                        logoImage[i].ClearBackground();
                    }
                }
                else
                {
                    logoImage[i].ClearBackground();
                }

                logoImage[i].Hide();
            }
        }

        /// <summary>
        /// With destroy true the child views are disposed, and the next UpdateDescription rebuilds
        /// them.
        /// </summary>
        public void HideDescription(bool destroy = false)
        {
            if (destroy)
            {
                DestroyPart();
            }

            // Uses a null-conditional because DestroyPart above may have just cleared title.
            title?.KillFocus();
            textAppearAnimation.Stop();
            rootLayout.Hide();
        }

        /// <summary>
        /// Returns true when a title, logo, metadata or description is shown. The result can be
        /// true even when type "off" hides the root afterwards.
        /// </summary>
        public bool UpdateDescription(ContentDetail contentDetail, string descriptionType, int descriptionWidth, bool withAni)
        {
            // A portrait change disposes the parts so CreatePart rebuilds them with the new sizes.
            if (currentPortraitMode != CurrentState.PortraitMode)
            {
                currentPortraitMode = CurrentState.PortraitMode;
                DestroyPart();
            }

            this.descriptionWidth = descriptionWidth;

            FSLogger.DebugC("descriptionWidth = %d1", descriptionWidth);
            // An empty item hides the block, and records the type only while the parts are not
            // built. The parts are not created,
            // so the other members must not touch child views until CreatePart has run.
            if (contentDetail == null)
            {
                if (titleLayout == null)
                {
                    this.descriptionType = descriptionType;
                }
                rootLayout.Hide();
                return false;
            }

            // Safe to call on every update; it builds only when titleLayout is null.
            CreatePart();

            bool isAvailable = false;
            // Stops a running fade so the opacity set below is not overwritten mid-update.
            textAppearAnimation.Stop();
            try
            {
                // Order matters: ClearLogoImage sets showTitleLogo, which both later calls read.
                // UpdateInformation sets the logo flags that UpdateContent and UpdateLayoutSize
                // read.
                ClearLogoImage(contentDetail);

                bool infomation = UpdateInfomation(contentDetail);

                bool titleLayoutVisible = UpdateTitleLayout(contentDetail, descriptionType);

                if (infomation || titleLayoutVisible)
                {
                    isAvailable = true;

                    rootLayout.Show();

                    infoLayout.UpdateLayout();
                    titleLayout.UpdateLayout();
                    rootLayout.UpdateLayout();
                    // Runs after the update calls because it reads the visibility flags and logo
                    // widths they just set.
                    UpdateLayoutSize();

                    // Sets opacity to 0 first so the animation fades from invisible to 1; without
                    // animation the root is shown at full opacity.
                    if (withAni)
                    {
                        rootLayout.Opacity = 0.0f;
                        textAppearAnimation.Play();
                    }
                    else
                    {
                        rootLayout.Opacity = 1.0f;
                    }
                    title.SetFocus();
                }
                else
                {
                    rootLayout.Hide();
                }

                // Any type other than "full" keeps only the title row; "off" also hides the whole
                // block.
                if (descriptionType != "full")
                {
                    infoLayout.Hide();
                    if (descriptionType == "off")
                    {
                        rootLayout.Hide();
                    }
                }
            }
            catch (Exception e)
            {
                // A failure in any step hides the block and returns false, unless the flag was set
                // to true before the error.
                FSLogger.Exception(new Exception("Exception" + e), "UpdateDescription");
                rootLayout.Hide();
            }

            rootLayout.UpdateLayout();
            // Stored last so that UpdateTitleLayout above could compare the previous type with the
            // new one.
            this.descriptionType = descriptionType;

            return isAvailable;
        }

        /// <summary>
        /// Whitespace-only titles count as empty and hide the box; the text is reassigned only when
        /// it changed.
        /// </summary>
        private bool UpdateTitle(ContentDetail contentDetail)
        {
            bool title_visible = false;
            var contentTitle = contentDetail.content_title;
            if (!string.IsNullOrWhiteSpace(contentTitle))
            {
                title.Show();
                title_visible = true;
                if (title.Text != contentTitle)
                {
                    title.Text = contentTitle;
                    title.UpdateLayout();
                }
            }
            else
            {
                title.Hide();
            }

            return title_visible;
        }

        /// <summary>
        /// Fills the title row and reports whether either the title or the title-row logos are
        /// visible.
        /// </summary>
        private bool UpdateTitleLayout(ContentDetail contentDetail, string descriptionType)
        {
            bool titleLayoutVisible = false;
            // Logos are shown here only in title-logo mode; otherwise UpdateInformation handles
            // them and this flag is false.
            titleLogoLayoutVisible = showTitleLogo ? UpdateLogo(contentDetail) : false;
            titleVisible = UpdateTitle(contentDetail);

            if (titleLogoLayoutVisible || titleVisible)
            {
                titleLayoutVisible = true;
                titleLayout.Show();
            }
            else
            {
                titleLayout.Hide();
            }

            // The size switches only when entering or leaving "dynamiclinetitle"; a change between
            // other types, such as "full" to "off", leaves the size as it is.
            if (this.descriptionType != descriptionType)
            {
                if (descriptionType == "dynamiclinetitle")
                {
                    title.PointSize = currentPortraitMode ? Constant.T24 : Constant.T32;
                    title.UnitSizeHeight = currentPortraitMode ? 5 : 7;
                }
                else if (this.descriptionType == "dynamiclinetitle")
                {
                    title.PointSize = currentPortraitMode ? Constant.T36 : Constant.T44;
                    title.UnitSizeHeight = currentPortraitMode ? 7 : 8;
                }
            }

            titleLayout.UpdateLayout();
            return titleLayoutVisible;
        }

        /// <summary>
        /// Each visible area gets the caller's width minus the logo area plus 8, or minus 5 with no
        /// logos. For example, width 100 and a 27-unit logo area give 73; without logos they give
        /// 95.
        /// </summary>
        private void UpdateLayoutSize()
        {
            if (contentLayoutVisible)
            {
                contentLayout.UnitSizeWidth = descriptionWidth - (logoLayoutVisible ? logoLayout.UnitSizeWidth + 8 : 5);
                contentLayout.UpdateLayout();
            }

            if (descriptionLayoutVisible)
            {
                descriptionTextLayout.UnitSizeWidth = descriptionWidth - (logoLayoutVisible ? logoLayout.UnitSizeWidth + 8 : 5);
            }

            if (titleVisible)
            {
                // Uses the title-row logo width, which UpdateLogo sets only in title-logo mode.
                title.UnitSizeWidth = descriptionWidth - (titleLogoLayoutVisible ? titleLogoLayout.UnitSizeWidth + 8 : 5);
            }
        }

        /// <summary>
        /// Detaches and reattaches on each call, so the block ends up in exactly one of the two
        /// rows.
        /// </summary>
        private void SetMetacriticPosition()
        {
            metacriticLayout.Unparent();
            if (contentMaxCase && currentPortraitMode)
            {
                contentSecondLayer.Add(metacriticLayout);
            }
            else
            {
                contentFirstLayer.Add(metacriticLayout);
            }
        }

        /// <summary>
        /// Fills the info row and shows it if any logo, metadata or description text is visible.
        /// </summary>
        private bool UpdateInfomation(ContentDetail contentDetail)
        {
            bool Infomation_visible = false;
            // Short-circuits in title-logo mode, so UpdateLogo is not called a second time here
            // and the info-row logo flag stays false.
            logoLayoutVisible = !showTitleLogo && UpdateLogo(contentDetail);
            contentLayoutVisible = UpdateContent(contentDetail);
            descriptionLayoutVisible = UpdateDescriptionText(contentDetail);

            if (logoLayoutVisible || contentLayoutVisible || descriptionLayoutVisible)
            {
                Infomation_visible = true;
                infoLayout.Show();
            }
            else
            {
                infoLayout.Hide();
            }

            infoLayout.UpdateLayout();
            return Infomation_visible;
        }

        /// <summary>
        /// The text is compared with the raw description, and whitespace-only descriptions hide the
        /// layout.
        /// </summary>
        private bool UpdateDescriptionText(ContentDetail contentDetail)
        {
            bool descriptionText_visible = false;
            if (!string.IsNullOrWhiteSpace(contentDetail.content_description))
            {
                descriptionText_visible = true;
                descriptionTextLayout.Show();
                if (descriptionText.Text != contentDetail.content_description)
                {
                    var descriptionString = contentDetail.content_description;
                    // Removes line breaks and tabs so the text flows as one paragraph in the box.
                    descriptionText.Text = descriptionString.Replace("\n", "").Replace("\r", "").Replace("\t", "");
                    descriptionText.UpdateLayout();
                }
            }
            else
            {
                descriptionTextLayout.Hide();
            }
            descriptionTextLayout.UpdateLayout();
            return descriptionText_visible;
        }

        /// <summary>
        /// Fills the logo slots, the "+N" count and the badge. It sums their widths into logoSize
        /// and gives that width to logoLayout and its current host. It returns true if there is at
        /// least one icon or a badge.
        /// </summary>
        private bool UpdateLogo(ContentDetail contentDetail)
        {
            bool logo_visible = false;
            int logoSize = 0;

            if ((contentDetail.logo_icon_list?.Count ?? 0) > 0)
            {
                logo_visible = true;
                int logoCount = contentDetail.logo_icon_list.Count > maxLogoImageCount ? maxLogoImageCount : contentDetail.logo_icon_list.Count;
                for (int i = 0; i < maxLogoImageCount; i++)
                {
                    if (logoCount > i)
                    {
                        logoImage[i].Show();
                        // Uses the local path from ResourceManager when it gives one, and falls
                        // back to the raw entry when the result is empty or whitespace.
                        ResourceManager.GetInstance().GetLocalPath(null, contentDetail.logo_icon_list[i], out var logoUrl);
                        logoUrl = string.IsNullOrWhiteSpace(logoUrl) ? contentDetail.logo_icon_list[i] : logoUrl;
                        if (logoImage[i].BackgroundImage != logoUrl)
                        {
                            logoImage[i].BackgroundImage = logoUrl;
                        }
                        // In the title row the first logo is 8x4 and the others 4x4; in the info
                        // row all are 6x6 in portrait or 7x7 in landscape.
                        if (showTitleLogo)
                        {
                            if (i == 0)
                            {
                                logoImage[i].UnitSize = new UnitSize(8, 4);
                            }
                            else
                            {
                                logoImage[i].UnitSize = new UnitSize(4, 4);
                            }
                        }
                        else
                        {
                            logoImage[i].UnitSize = currentPortraitMode ? new UnitSize(6, 6) : new UnitSize(7, 7);
                        }
                        // Adds one gap unit for each logo after the first, matching ItemGap 1. For
                        // example, two 7-wide logos give 7 + 8 = 15.
                        logoSize += logoImage[i].UnitSizeWidth + (i > 0 ? 1 : 0);
                    }
                    else
                    {
                        logoImage[i].Hide();
                    }
                }

                if (contentDetail.extra_logo_count > 0)
                {
                    extraLogoinfo.Show();
                    extraLogoinfo.Text = "+" + contentDetail.extra_logo_count.ToString();
                    // Adds a gap plus the 3-unit box, so 15 becomes 19.
                    logoSize += 1 + extraLogoinfo.UnitSizeWidth;
                }
                else
                {
                    extraLogoinfo.Hide();
                }
            }
            else
            {
                for (int i = 0; i < maxLogoImageCount; i++)
                {
                    logoImage[i].Hide();
                }

                extraLogoinfo.Hide();
            }

            // A badge alone makes the logo area visible, even with no icons.
            if (!string.IsNullOrWhiteSpace(contentDetail.badge_info))
            {
                logo_visible = true;
                badgeInfo.Show();
                badgeInfo.Text = contentDetail.badge_info;
                badgeInfo.ThemeBackgroundColorChip = contentDetail.badge_color_chip;
                // Adds the badge width without a gap, so 19 becomes 27 with the 8-unit badge.
                logoSize += badgeInfo.UnitSizeWidth;
            }
            else
            {
                badgeInfo.Hide();
            }

            // With no icons and no badge, logoSize stays 0 and every host is hidden below.
            logoLayout.UnitSizeWidth = logoSize;

            if (logo_visible)
            {
                logoLayout.Show();
                if (showTitleLogo)
                {
                    infoLogoLayout.Hide();
                    titleLogoLayout.Show();
                    titleLogoLayout.UnitSizeWidth = logoSize;
                }
                else
                {
                    infoLogoLayout.Show();
                    infoLogoLayout.UnitSizeWidth = logoSize;
                    titleLogoLayout.Hide();
                }
            }
            else
            {
                logoLayout.Hide();
                titleLogoLayout.Hide();
                infoLogoLayout.Hide();
            }

            logoLayout.UpdateLayout();
            infoLogoLayout.UpdateLayout();
            titleLogoLayout.UpdateLayout();

            return logo_visible;
        }

        /// <summary>
        /// Shows each non-empty metadata field with its divider, sums their widths, places the
        /// metacritic block and returns whether anything in the rows is visible.
        /// </summary>
        private bool UpdateContent(ContentDetail contentDetail)
        {
            bool content_visible = false;
            contentMaxCase = false;
            int contentWidth = 0;
            // Tracks the last shown divider, so that without a metacritic score the row does not
            // end on a divider; -1 means no field was shown.
            int dividerCount = -1;
            if (!string.IsNullOrWhiteSpace(contentDetail.price))
            {
                content_visible = true;
                price.Show();
                price.Text = contentDetail.price;
                divider[0].Show();
                dividerCount = 0;
                contentWidth += divider[0].UnitSizeWidth;
                contentWidth += price.UnitSizeWidth;
            }
            else
            {
                price.Hide();
                divider[0].Hide();
            }

            if (!string.IsNullOrWhiteSpace(contentDetail.season_info))
            {
                content_visible = true;
                seasonAndEpisode.Show();
                seasonAndEpisode.Text = contentDetail.season_info;
                divider[1].Show();
                dividerCount = 1;
                contentWidth += divider[1].UnitSizeWidth;
                contentWidth += seasonAndEpisode.UnitSizeWidth;
            }
            else
            {
                seasonAndEpisode.Hide();
                divider[1].Hide();
            }

            if (!string.IsNullOrWhiteSpace(contentDetail.parental_rating))
            {
                content_visible = true;
                parentalGuidance.Show();
                parentalGuidance.Text = contentDetail.parental_rating;
                divider[2].Show();
                dividerCount = 2;
                contentWidth += divider[2].UnitSizeWidth;
                contentWidth += parentalGuidance.UnitSizeWidth;
            }
            else
            {
                parentalGuidance.Hide();
                divider[2].Hide();
            }

            if (!string.IsNullOrWhiteSpace(contentDetail.year))
            {
                content_visible = true;
                year.Show();
                year.Text = contentDetail.year;
                divider[3].Show();
                dividerCount = 3;
                contentWidth += divider[3].UnitSizeWidth;
                contentWidth += year.UnitSizeWidth;
            }
            else
            {
                year.Hide();
                divider[3].Hide();
            }

            if (!string.IsNullOrWhiteSpace(contentDetail.hdr))
            {
                content_visible = true;
                hdr.Show();
                hdr.Text = contentDetail.hdr;
                divider[4].Show();
                dividerCount = 4;
                contentWidth += divider[4].UnitSizeWidth;
                contentWidth += hdr.UnitSizeWidth;
            }
            else
            {
                hdr.Hide();
                divider[4].Hide();
            }

            if (contentDetail.metacritic_score > 0)
            {
                content_visible = true;
                // In landscape, all five fields give 26 text units plus 5 dividers of 4, which is
                // 46. Adding a 27-unit logo area gives 73, which stays at or below 80 and leaves
                // contentMaxCase false.
                if (contentWidth + (logoLayoutVisible ? logoLayout.UnitSizeWidth : 0) > 80)
                {
                    contentMaxCase = true;
                }
                SetMetacriticPosition();

                metacriticLayout.Show();
                metacriticScore.Text = contentDetail.metacritic_score.ToString();
                metacriticScore.ThemeBackgroundColorChip = GetBackgroundColorChip(contentDetail.metacritic_score);
            }
            else
            {
                // Without a score, the last shown field's divider is hidden; with a score, it
                // stays as the separator before the metacritic block.
                if (dividerCount != -1)
                {
                    divider[dividerCount].Hide();
                }
                metacriticLayout.Hide();
            }

            if (content_visible)
            {
                contentLayout.Show();
            }
            else
            {
                contentLayout.Hide();
            }
            contentLayout.UpdateLayout();
            return content_visible;
        }

        /// <summary>
        /// Below 40, from 40 to 59, and 60 or above each map to a chip; for example 39, 40 and 60
        /// fall into the three bands. Only scores above 0 reach it.
        /// </summary>
        private string GetBackgroundColorChip(int score)
        {
            if (score < 40)
            {
                return "CC_Point5100";
            }
            else if (score < 60)
            {
                return "CC_Point3100";
            }
            else
            {
                return "CC_Point1100";
            }
        }

        /// <summary>
        /// Guarded by titleLayout, so a second call does nothing. It disposes every child view and
        /// empties both lists so that CreatePart can add to them from index 0 again.
        /// </summary>
        private void DestroyPart()
        {
            if (titleLayout != null)
            {
                FSLogger.InfoC("DestroyPart");
                EraseUtil.DisposeAndEraseLayout(ref titleLayout);
                EraseUtil.DisposeAndEraseLayout(ref infoLayout);
                EraseUtil.DisposeAndEraseLayout(ref logoLayout);
                EraseUtil.DisposeAndEraseLayout(ref contentFirstLayer);
                EraseUtil.DisposeAndEraseLayout(ref contentLayout);
                EraseUtil.DisposeAndEraseLayout(ref contentSecondLayer);
                EraseUtil.DisposeAndEraseLayout(ref metacriticLayout);
                EraseUtil.DisposeAndEraseLayout(ref descriptionTextLayout);
                EraseUtil.DisposeAndEraseLayout(ref titleLogoLayout);
                EraseUtil.DisposeAndEraseLayout(ref infoLogoLayout);
                EraseUtil.DisposeAndEraseComponent(ref title);
                EraseUtil.DisposeAndEraseComponent(ref extraLogoinfo);
                EraseUtil.DisposeAndEraseComponent(ref price);
                EraseUtil.DisposeAndEraseComponent(ref parentalGuidance);
                EraseUtil.DisposeAndEraseComponent(ref hdr);
                EraseUtil.DisposeAndEraseComponent(ref year);
                EraseUtil.DisposeAndEraseComponent(ref seasonAndEpisode);
                EraseUtil.DisposeAndEraseComponent(ref metacriticImage);
                EraseUtil.DisposeAndEraseComponent(ref metacriticScore);
                EraseUtil.DisposeAndEraseComponent(ref descriptionText);
                EraseUtil.DisposeAndEraseComponent(ref badgeInfo);
                // Each divider is detached and disposed one by one, because not every divider sits
                // in a layout disposed above.
                foreach (var dividerImage in divider)
                {
                    dividerImage.Unparent();
                    dividerImage.Dispose();
                }
                divider.Clear();
                foreach (var logo in logoImage)
                {
                    logo.Unparent();
                    logo.Dispose();
                }
                logoImage.Clear();
            }
        }

        /// <summary>
        /// After this the lists are null and the root is gone, so the instance cannot be rebuilt:
        /// CreatePart would add to the null lists.
        /// </summary>
        public void Destroy()
        {
            DestroyPart();
            divider = null;
            logoImage = null;
            EraseUtil.DisposeAndEraseAni(ref textAppearAnimation);
            EraseUtil.DisposeAndEraseLayout(ref rootLayout);
        }
    }
}
