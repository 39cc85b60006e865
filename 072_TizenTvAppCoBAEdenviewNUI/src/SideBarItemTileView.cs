/*
 * Base view for a sidebar entry. The constructor looks up the title, image and layouts by name
 * from the preset. BindData fills them from the tile's current element, picks the focused or
 * selected icon, and adds a subtitle box when one is needed. UpdateFocsuedVisual and
 * UpdateNormalVisual reveal or hide the text; they share one animation object, which each call
 * stops and clears first. The ImageResourceUrl, TitleText and SubTitleText setters hide their
 * element on empty input and show it otherwise. PageChanged and ReloadImage are hooks for
 * subclasses, and DisposeItem releases the animation.
 */
using System;
using System.Diagnostics;
using Newtonsoft.Json.Linq;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.Service.ViewPlugin.Page;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    class SideBarItemTileView : TileView
    {
        /// <summary>
        /// These element references are resolved by name in the constructor. subTitle stays null
        /// until BindData sees a non-empty subtitle.
        /// </summary>
        protected TextBox title = null;
        protected ImageBox image = null;
        protected Layout rootLayout = null;
        protected Layout titleLayout = null;
        protected TextBox subTitle = null;

        /// <summary>
        /// Set in BindData. tileID is compared with the selected page tile. focusedIconURL falls
        /// back to the unfocused icon. The last two come from the element's UI extension.
        /// </summary>
        protected string tileID = null;
        protected string focusedIconURL = null;
        protected string selectedIconURL = null;
        protected bool isIconOverlay = true;

        public SideBarItemTileView(string presetName = "SideBarItemTileViewPreset") : base(presetName)
        {
            // The scale states below read FocusedScale and SelectedScale from this attribute, so
            // it must be assigned before them.
            Attribute = new TileViewAttribute(1.0f, 1.0f, 4);
            UpdateStateProperty(StateUtility.Normal, "Scale", new Vector3(1.0f, 1.0f, 1.0f));
            UpdateStateProperty(StateUtility.Focused, "Scale", new Vector3(Attribute.FocusedScale, Attribute.FocusedScale, 1.0f));
            UpdateStateProperty(StateUtility.Selected, "Scale", new Vector3(Attribute.SelectedScale, Attribute.SelectedScale, 1.0f));
            HighContrastStrokeEnabled = false;
            DefaultSelectMotionEnabled = true;

            title = GetElement("title") as TextBox;
            image = GetElement("image") as ImageBox;
            rootLayout = GetElement("RootLayout") as Layout;
            titleLayout = GetElement("titleLayout") as Layout;

            // Both visual-update methods share this animation. Each one stops and clears it before
            // queuing new steps, so a pending hide does not continue into a show.
            opacityAni = new FluxAnimation() { DefaultAlphaFunction = GUIDef.ALPHAFUNCTION_FLUX_BASIC };
        }

        FluxAnimation opacityAni;

        public string ImageResourceUrl
        {
            get => image?.ResourceUrl;
            set
            {
                if (image != null)
                {
                    // Null or empty hides the image but leaves its old URL in place, so the getter
                    // still returns the previous URL. A URL is assigned only when it differs from
                    // the current one.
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

        public void UpdateNormalVisual(bool withAni)
        {
            opacityAni.Stop();
            opacityAni.Clear();
            if (withAni)
            {
                // While fading, the text slides 5 units toward the start edge: left in LTR, right
                // in RTL. For example, X=20 in LTR targets 15. UpdateFocsuedVisual reads the
                // resting position again after UpdateLayout instead of undoing this offset.
                int floatDir = 0;
                if (SystemProperty.Instance.UIDirection == UIDirection.LTR)
                {
                    floatDir = title.UnitPositionX - 5;
                }
                else
                {
                    floatDir = title.UnitPositionX + 5;
                }
                opacityAni.AnimateTo(title, nameof(Opacity), 0.0f, 0, 120);
                opacityAni.AnimateTo(title, nameof(UnitPositionX), floatDir, 0, 500);

                if (subTitle != null)
                {
                    opacityAni.AnimateTo(subTitle, nameof(Opacity), 0.0f, 0, 120);
                    opacityAni.AnimateTo(subTitle, nameof(UnitPositionX), floatDir, 0, 500);
                }
                opacityAni.Play();
            }
            else
            {
                // Without animation only the opacity changes; the position is left as it is.
                title.Opacity = 0.0f;

                if (subTitle != null)
                {
                    subTitle.Opacity = 0.0f;
                }
            }
        }

        public void UpdateFocsuedVisual(bool withAni)
        {
            opacityAni.Stop();
            opacityAni.Clear();
            // The title is made transparent and shown before UpdateLayout so the layout places it.
            // Its resting X is then read as the target of the slide.
            title.Opacity = 0.0f;
            title.Show();
            UpdateLayout();
            int destPosX = title.UnitPositionX;

            if (withAni)
            {
                // The title starts 5 units off its resting place and slides back while fading in.
                // For example, destPosX 20 in LTR starts from 15.
                if (SystemProperty.Instance.UIDirection == UIDirection.LTR)
                {
                    title.UnitPositionX = title.UnitPositionX - 5;
                }
                else
                {
                    title.UnitPositionX = title.UnitPositionX + 5;
                }

                opacityAni.AnimateTo(title, nameof(Opacity), 1.0f, 50, 300);
                opacityAni.AnimateTo(title, nameof(UnitPositionX), destPosX, 0, 500);

                if(subTitle != null)
                {
                    subTitle.Opacity = 0.0f;
                    // The subtitle starts from the title's already offset X and ends at the same
                    // destPosX, so both texts move in step.
                    subTitle.UnitPositionX = title.UnitPositionX;
                    opacityAni.AnimateTo(subTitle, nameof(Opacity), 1.0f, 50, 300);
                    opacityAni.AnimateTo(subTitle, nameof(UnitPositionX), destPosX, 0, 500);
                }

                opacityAni.Play();
            }
            else
            {
                title.Opacity = 1.0f;
                title.UnitPositionX = destPosX;

                if (subTitle != null)
                {
                    subTitle.Opacity = 1.0f;
                    subTitle.UnitPositionX = destPosX;
                }
            }
        }

        public string TitleText
        {
            get => title?.Text;
            set
            {
                if (title != null)
                {
                    // Whitespace-only text counts as empty here, which is stricter than the image
                    // URL check.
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

        public string SubTitleText
        {
            get => subTitle?.Text;
            set
            {
                // This has no effect until BindData has created the subtitle box.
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
        /// Empty here. CategoryTileView overrides it to choose between the selected and focused
        /// icons.
        /// </summary>
        public virtual void PageChanged(string selectedIcon = null, string systemColorPreset = null)
        {

        }

        public override void OnFocused(TileViewModel tile, string tts = null)
        {
            base.OnFocused(tile, tts);
        }

        public override void OnUnfocused(TileViewModel tile, bool selected = false)
        {
            base.OnUnfocused(tile, selected);
        }

        public override void ResetView()
        {
            base.ResetView();
        }

        internal virtual void ReloadImage()
        {
        }

        public override void BindData(TileViewModel data)
        {
            // The current element is read before base.BindData and used after it.
            TileElement tileElement = data.CurrentElement;
            base.BindData(data);

            // A null element is logged and binding stops. tileID, the icon URLs and the texts then
            // keep the values from any earlier binding.
            if(tileElement == null)
            {
                FSLogger.Exception(new Exception("tile element should not be null"));
                return;
            }

            FSLogger.Debug("tileID : " + data.Tile.ID);
            tileID = data.Tile.ID;

            FSLogger.Debug("tileElement.FocusedIcon " + tileElement.FocusedIcon + ", tileElement.UnfocusedIcon " + tileElement.UnfocusedIcon);
            // The fallback applies only when FocusedIcon is null. An empty FocusedIcon is kept,
            // and the setter hides the image.
            focusedIconURL = tileElement.FocusedIcon == null ? tileElement.UnfocusedIcon : tileElement.FocusedIcon;
            ImageResourceUrl = focusedIconURL;

            TitleText = tileElement.Title;

            if (!string.IsNullOrEmpty(tileElement.Subtitle))
            {
                // The subtitle box is created once per view and added to titleLayout. Creating it
                // also shrinks the title from 18x6 to 18x4 units and lowers its font. A later
                // binding without a subtitle keeps the smaller title and only hides the subtitle.
                if (subTitle == null)
                {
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
            SubTitleText = tileElement.Subtitle;

            if (tileElement.UiExtension != null)
            {
                // The extension JSON is converted with Newtonsoft ToObject. Keys missing from the
                // JSON keep the class defaults, for example is_icon_overlay true.
                SideBarUtil.SideBarExtension uiExtension = tileElement.UiExtension.ToObject<SideBarUtil.SideBarExtension>();
                selectedIconURL = uiExtension.selected_icon;
                isIconOverlay = uiExtension.is_icon_overlay;

                // When this tile is the currently selected page and selected_icon is non-empty,
                // the selected icon replaces the focused icon set above.
                if (!string.IsNullOrEmpty(tileID) && tileID.Equals(CurrentStateManager.SelectedPageTile?.ID) && !string.IsNullOrEmpty(selectedIconURL))
                {
                    ImageResourceUrl = selectedIconURL;
                }
            }

            UpdateLayout();
        }

        public override void DisposeItem()
        {
            FSLogger.Debug("DisposeItem");
            // The animation is released before the base cleanup runs.
            EraseUtil.DisposeAndEraseAni(ref opacityAni);
            base.DisposeItem();
        }
    }
}
