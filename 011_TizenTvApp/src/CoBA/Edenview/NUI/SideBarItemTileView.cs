/*
 * Builds a sidebar tile from the elements its preset registers: a root layout, an image, and a
 * title inside a title layout. The constructor looks these elements up by name and sets a scale
 * for each state. BindData fills the icon, the title and an optional subtitle from the model's
 * current element. It creates the subtitle box the first time a subtitle appears and makes the
 * title smaller to fit it. It then reads a JSON UI extension for a selected icon, an overlay flag,
 * a BP key and an optional colour table. UpdateNormalVisual and UpdateFocusedVisual fade the text
 * out or in through one shared FluxAnimation, and DisposeItem releases that animation before the
 * base teardown.
 */
namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    using System;
    using Newtonsoft.Json.Linq;
    using Tizen.TV.FLUX;
    using Tizen.TV.FLUX.Component;
    using Tizen.TV.Service.CoBA.Common;
    using Tizen.TV.Broadcast.TVService;
    using Tizen.TV.Service.ViewPlugin.Page;
    using Tizen.TV.Service.ViewPlugin.Common;

    /// <summary>
    /// Sidebu TileView
    /// </summary>
    internal class SideBarItemTileView: TileView
    {
        /// <summary>
        /// BP Key
        /// </summary>
        public string bpId { get; private set; } = "";

        /// <summary>
        /// Focused Title
        /// </summary>
        internal TextBox title = null;

        /// <summary>
        /// Focused Image
        /// </summary>
        internal ImageBox image = null;

        /// <summary>
        /// Root Layout
        /// </summary>
        internal Layout rootLayout = null;

        /// <summary>
        /// title layout
        /// </summary>
        protected Layout titleLayout = null;

        /// <summary>
        /// Shared by UpdateNormalVisual and UpdateFocusedVisual. Each of them stops and clears it
        /// before queuing new steps, so a fade-out and a fade-in never run on it together.
        /// DisposeItem hands it by ref to the dispose helper.
        /// </summary>
        private FluxAnimation opacityAni;

        /// <summary>
        /// the TextBox for subtitle.
        /// </summary>
        protected TextBox subTitle = null;

        /// <summary>
        /// Tile ID
        /// </summary>
        protected string tileID = null;

        /// <summary>
        /// Focused Icon URL
        /// </summary>
        protected string focusedIconURL = null;

        /// <summary>
        /// the selected state icon.
        /// </summary>
        protected string selectedIconURL = null;

        /// <summary>
        /// is icon overlay
        /// </summary>
        protected bool isIconOverlay = true;

        /// <summary>
        /// Constructor of SideBarItemTileView
        /// </summary>
        public SideBarItemTileView(string presetName = "SideBarItemTileViewPreset"): base(presetName)
        {
            // The Focused and Selected scale states set next read their factors from this
            // attribute, so it must be assigned first.
            Attribute = new TileViewAttribute(1.0f, 1.0f, 4);

            UpdateStateProperty(StateUtility.Normal, "Scale", new Tizen.NUI.Vector3(1.0f, 1.0f, 1.0f));
            UpdateStateProperty(StateUtility.Focused, "Scale", new Tizen.NUI.Vector3(Attribute.FocusedScale, Attribute.FocusedScale, 1.0f));
            UpdateStateProperty(StateUtility.Selected, "Scale", new Tizen.NUI.Vector3(Attribute.SelectedScale, Attribute.SelectedScale, 1.0f));

            HighContrastStrokeEnabled = false;
            DefaultSelectMotionEnabled = true;

            // These names must match the ElementName keys the preset registers; a mismatch leaves
            // the field null through the as cast. The visual-update methods need title to be
            // non-null.
            title = GetElement("title") as TextBox;
            image = GetElement("image") as ImageBox;
            rootLayout = GetElement("RootLayout") as Layout;
            titleLayout = GetElement("titleLayout") as Layout;
            opacityAni = new FluxAnimation()
            {
                DefaultAlphaFunction = GUIDef.ALPHAFUNCTION_FLUX_BASIC
            };
        }

        /// <summary>
        /// get/set to image component
        /// </summary>
        public string ImageResourceUrl
        {
            get
            {
                return image?.ResourceUrl;
            }
            // Null or empty hides the image but keeps its old URL, so the getter still returns
            // that URL. Setting the same URL again only shows the image again.
            set
            {
                if (image != null)
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        image.Hide();
                    }
                    else
                    {
                        if (image.ResourceUrl != value)
                        {
                            image.ResourceUrl = value;
                        }
                        image.Show();
                    }
                }
            }
        }

        /// <summary>
        /// update the opacity of title and subTitle. Set to 0.0f.
        /// </summary>
        /// <param name="withAni">withAni</param>
        public virtual void UpdateNormalVisual(bool withAni)
        {

            //stop previous opacity animation
            opacityAni.Stop();
            // Clear drops the steps queued by the previous call, so the AnimateTo calls below
            // build a fresh animation.
            opacityAni.Clear();

            // The fade-out drifts the text 5 units toward the reading direction: from
            // UnitPositionX 10 it goes to 15 in left-to-right layouts and to 5 in right-to-left
            // ones.
            if (withAni) //with animation
            {
                int titlePositionX = 0;
                if (SystemProperty.Instance.UIDirection == UIDirection.UIDIRECTION_RTL)
                {
                    titlePositionX = title.UnitPositionX - 5;
                }
                else
                {
                    titlePositionX = title.UnitPositionX + 5;
                }
                // The opacity step is given 0 and 120 and the slide 0 and 500, so the text has
                // already faded out while it is still moving.
                opacityAni.AnimateTo(title, "Opacity", 0.0f, 0, 120);
                opacityAni.AnimateTo(title, "UnitPositionX", titlePositionX, 0, 500);
                // subTitle exists only after a BindData has seen a non-empty subtitle.
                if (subTitle != null)
                {
                    opacityAni.AnimateTo(subTitle, "Opacity", 0.0f, 0, 120);
                    opacityAni.AnimateTo(subTitle, "UnitPositionX", titlePositionX, 0, 500);
                }

                opacityAni.Play();
            }
            else //no animation
            {
                // Without animation only opacity changes, and the position is left where it is.
                title.Opacity = 0.0f;
                if (subTitle != null)
                {
                    subTitle.Opacity = 0.0f;
                }
            }
        }

        /// <summary>
        /// update the opacity of title and subTitle. Set to 1.0f.
        /// </summary>
        /// <param name="withAni">withAni</param>
        public virtual void UpdateFocusedVisual(bool withAni)
        {
            //stop previous opacity animation
            opacityAni.Stop();
            opacityAni.Clear();

            //make it visible before get UnitPositionX.
            title.Opacity = 0.0f;
            title.Show();
            // Laying out while the title is shown but at opacity 0 makes the position read next
            // its laid-out value, without a visible flash.
            UpdateLayout();

            // The resting position that both the title and subtitle slide back to.
            int titlePositionX = title.UnitPositionX;

            // The fade-in starts 5 units shifted, the same way the fade-out drifts. It then slides
            // back to the resting position: for a resting X of 10 in left-to-right it starts at 15
            // and returns to 10. The opacity step begins at 50, after the slide has started.
            if (withAni) //with animation
            {
                if (SystemProperty.Instance.UIDirection == UIDirection.UIDIRECTION_RTL)
                {
                    title.UnitPositionX = title.UnitPositionX - 5;
                }
                else
                {
                    title.UnitPositionX = title.UnitPositionX + 5;
                }

                opacityAni.AnimateTo(title, "Opacity", 1.0f, 50, 300);
                opacityAni.AnimateTo(title, "UnitPositionX", titlePositionX, 0, 500);
                if (subTitle != null)
                {
                    subTitle.Opacity = 0.0f;
                    // Starts the subtitle at the title's already shifted X, so both slide in
                    // together.
                    subTitle.UnitPositionX = title.UnitPositionX;

                    opacityAni.AnimateTo(subTitle, "Opacity", 1.0f, 50, 300);
                    opacityAni.AnimateTo(subTitle, "UnitPositionX", titlePositionX, 0, 500);
                }

                opacityAni.Play();
            }
            else //no animation
            {
                title.Opacity = 1.0f;//title TextBox set normal state(in FLUX,opacity need 0.0-1.0)

                // Writes back the position read after layout, and the subtitle below gets the same
                // X, so both line up.
                title.UnitPositionX = titlePositionX;

                if (subTitle != null)
                {
                    subTitle.Opacity = 1.0f;
                    subTitle.UnitPositionX = titlePositionX;
                }
            }
        }

        /// <summary>
        /// title for TV menu tile view item
        /// </summary>
        public string TitleText
        {
            get
            {
                return title?.Text;
            }
            // Whitespace-only text hides the title, a wider test than ImageResourceUrl's
            // null-or-empty check. The old text stays, so the getter still returns it.
            set
            {
                if (title != null)
                {
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        title.Hide();
                    }
                    else
                    {
                        if (title.Text != value)
                        {
                            title.Text = value;
                        }
                        title.Show();
                    }
                }
            }
        }

        /// <summary>
        /// Text to the TextBox for subtitle.
        /// </summary>
        public string SubTitleText
        {
            get
            {
                return subTitle?.Text;
            }
            // Does nothing while subTitle is null, that is, until BindData has created it for a
            // non-empty subtitle.
            set
            {
                if (subTitle != null)
                {
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        subTitle.Hide();
                    }
                    else
                    {
                        if (subTitle.Text != value)
                        {
                            subTitle.Text = value;
                        }
                        subTitle.Show();
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing here; SystemTileView overrides it to retint the icon overlay.
        /// </summary>
        public virtual void PageChanged(string selectedIcon = null, string systemColorPreset = null)
        {
        }

        /// <summary>
        /// Called when Item is focused.
        /// </summary>
        public override void OnFocused(TileViewModel tile, string tts = null)
        {
            base.OnFocused(tile, tts);
        }

        /// <summary>
        /// Called when Item is unfocused.
        /// </summary>
        public override void OnUnfocused(TileViewModel tile, bool selected = false)
        {
            base.OnUnfocused(tile, selected);
        }

        /// <summary>
        /// Called when Item is reset.
        /// </summary>
        public override void ResetView()
        {
            base.ResetView();
        }

        /// <summary>
        /// Reload image if SCREEN(OriginalState cause by screen rotation) or LANGUAGE(language change) change.
        /// default do nothing.
        /// </summary>
        internal virtual void ReloadImage()
        {

        }

        public override void BindData(TileViewModel data)
        {
            // The element is read before base.BindData, and base.BindData runs even if it is null.
            // The null case then only logs and returns, so the icon, texts and extension fields
            // from the previous bind stay as they were.
            TileElement tileElement = data.CurrentElement;
            base.BindData(data);
            if (tileElement == null)
            {
                FSLogger.Exception(new Exception("tile element should not be null"));
                return;
            }

            FSLogger.DebugC("tileID : %s1", data.Tile.ID);
            tileID = data.Tile.ID;
            FSLogger.DebugC("tileElement.FocusedIcon %s1, tileElement.UnfocusedIcon %s2", tileElement.FocusedIcon, tileElement.UnfocusedIcon);
            // Uses the unfocused icon when no focused one is given. If both are null,
            // ImageResourceUrl hides the image.
            focusedIconURL = tileElement.FocusedIcon ?? tileElement.UnfocusedIcon;

            ImageResourceUrl = focusedIconURL;

            TitleText = tileElement.Title;

            // BindData Label on the subbar
            if (!string.IsNullOrEmpty(tileElement.Subtitle))
            {
                // The subtitle box is created once and reused by later binds. Creating it also
                // shrinks the title to 18x4 units at point size 20 so both fit in the title
                // layout. A later bind without a subtitle hides the box but does not restore the
                // title's size.
                if (subTitle == null)
                {
                    //need to sync color chip with title
                    subTitle = new TextBox("C_TextBoxSingleLine_01");
                    subTitle.UnitSize = new UnitSize(18, 3);
                    subTitle.PointSize = 12;
                    subTitle.TextWeight = "QuavilorOneUI_400";

                    titleLayout.Add(subTitle);

                    title.UnitSize = new UnitSize(18, 4);
                    title.PointSize = 20;
                    title.TextWeight = "QuavilorOneUI_600";
                }
            }
            // Runs on every bind, so an empty subtitle hides a box that an earlier bind created.
            SubTitleText = tileElement.Subtitle;

            // UIExtension of tileElement has the SideBarItem selected image and BP ID.
            if (tileElement.UiExtension != null)
            {
                // Json.NET's ToObject maps the extension JSON onto SideBarExtension, whose
                // selected_icon, is_icon_overlay, bp_id and color_table fields are read below.
                SideBarUtil.SideBarExtension sideBarExtension = tileElement.UiExtension.ToObject<SideBarUtil.SideBarExtension>();

                // These fields are overwritten only when an extension is present. A bind without
                // one keeps the values from the previous bind.
                selectedIconURL = sideBarExtension.selected_icon;
                isIconOverlay = sideBarExtension.is_icon_overlay;

                bpId = sideBarExtension.bp_id;

                // The selected icon replaces the focused one only when this tile's ID matches the
                // selected page tile and a selected icon exists. When no page tile is selected,
                // the null-conditional makes the match fail instead of throwing.
                if (!string.IsNullOrEmpty(tileID) &&
                    tileID.Equals(CurrentStateManager.SelectedPageTile?.ID) &&
                    !string.IsNullOrEmpty(selectedIconURL))
                {
                    ImageResourceUrl = selectedIconURL;
                    image.ThemeColor["OverlayColor"].ColorChip = "CC_Basic1100";
                }

                // register the color pallete if the tileElement.UiExtension has the color_table.
                if (!string.IsNullOrWhiteSpace(sideBarExtension.color_table))
                {
                    // The using block disposes the CheckTime when registration ends, including
                    // when RegisterColorChipTable throws.
                    using (var check = new CheckTime("ColorTable"))
                    {
                        PresetController.RegisterColorChipTable(sideBarExtension.color_table);
                    }
                }
            }

            // One layout pass after every size, text and visibility change above.
            UpdateLayout();
        }

        /// <summary>
        /// dispose the opacity animation.
        /// </summary>
        public override void DisposeItem()
        {
            FSLogger.DebugC("DisposeItem");
            // The animation is released before base.DisposeItem tears down the rest of the item.
            Tizen.TV.Service.ViewPlugin.Common.EraseUtil.DisposeAndEraseAni<FluxAnimation>(ref opacityAni);
            base.DisposeItem();
        }
    }
}
