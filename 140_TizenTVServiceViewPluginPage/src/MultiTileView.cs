/*
 * Draws a group tile that shows two or three app icons as an overlapping, fading stack above a
 * one-line caption. The constructor builds a fixed tree: a vertical flex background holding an
 * image area with three image tiles, plus a title. Every size in that tree is picked from the
 * portrait flag when the instance is created. BindData reads a MultiTileViewModel, fills the slots
 * and widens the view to fit. OnFocused focuses every slot and dims icons that BindData flagged as
 * lacking an unfocused image.
 */
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;
using System.Collections.Generic;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    internal class MultiTileView : TileViewWrapper
    {
        /// <summary>
        /// All sizes here are in layout units and are fixed when the instance is created, so a
        /// later change of orientation does not resize an existing view.
        /// </summary>
        private UnitSize backgroundSize = CurrentState.PortraitMode ? new UnitSize(24, 13) : new UnitSize(38, 19);
        private UnitSize imageAreaSize = CurrentState.PortraitMode ? new UnitSize(18, 8) : new UnitSize(29, 13);
        private UnitSize imageTileSize = CurrentState.PortraitMode ? new UnitSize(8, 8) : new UnitSize(13, 13);
        private UnitSize textSize = CurrentState.PortraitMode ? new UnitSize(24, 4) : new UnitSize(38, 5);

        private List<ImageTileBasic> imageTiles = new List<ImageTileBasic>();
        private Component imageArea = null;
        private Layout bgLayout = null;
        private TextBox title = null;

        /// <summary>
        /// Holds one flag per image slot, set in BindData when that slot's icon has no unfocused
        /// image; OnFocused reads these flags to apply the black overlay.
        /// </summary>
        private List<bool> noUnfocusedImage = null;
        /// <summary>
        /// This is the horizontal step between stacked icons; it is smaller than the tile width, so
        /// each icon partly covers the one before it.
        /// </summary>
        private readonly int overlapImageSize = CurrentState.PortraitMode ? 5 : 8;
        private readonly int arrowGap = CurrentState.PortraitMode ? 7 : 9;
        private UnitSize viewSize = null;

        public MultiTileView(TileViewAttribute attribute) : base(attribute)
        {
            FSLogger.DebugC("MultiTileView");
            // The width starts at the background width, and the height comes from the attribute or
            // falls back to the default content height when the attribute is null.
            viewSize = new UnitSize(backgroundSize.Width, attribute==null ? VPGUIConfig.DEFAULT_CONTENT_HEIGHT : attribute.ViewHeight);

            bgLayout = new Layout(LayoutTypes.FlexLayout)
            {
                Name = "textFlexV",
                UnitSize = backgroundSize,
                ParentOrigin = Tizen.NUI.ParentOrigin.Center,
                PivotPoint = Tizen.NUI.PivotPoint.Center,
                PositionUsesPivotPoint = true
            };
            bgLayout.LayoutParam.ItemGap = 1;
            bgLayout.LayoutParam.Align = Aligns.CenterVertical;
            bgLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fill;
            Add(bgLayout);

            imageArea = new Component()
            {
                UnitSize = imageAreaSize,
            };
            bgLayout.Add(imageArea);

            //1st tile
            ImageTileBasic tile = new ImageTileBasic("C_ImageTileBasic_03")
            {
                Name = "MoveablTile",
                Focusable = false,
                UnitSize = imageTileSize
            };
            // Keeps each small icon at its normal scale in the focused state, so focusing the
            // group does not enlarge the icons.
            tile.UpdateStateProperty(StateUtility.Focused, "Scale", new Tizen.NUI.Vector3(1, 1, 1));
            imageTiles.Add(tile);
            imageArea.Add(tile);

            var image1 = tile.GetElement("MainImage") as ImageBox;
            if (image1 != null)
            {
                // The image is one unit smaller than its tile and centred in it; for example, it
                // is 12 by 12 inside a 13 by 13 landscape tile.
                image1.UnitSize = new UnitSize(imageTileSize.Width - 1, imageTileSize.Height - 1);
                image1.PivotPoint = Tizen.NUI.PivotPoint.Center;
                image1.ParentOrigin = Tizen.NUI.ParentOrigin.Center;
                image1.PositionUsesPivotPoint = true;
            }

            //2nd tile
            ImageTileBasic tile2 = new ImageTileBasic("C_ImageTileBasic_03")
            {
                Name = "MoveablTile",
                Focusable = false,
                UnitSize = imageTileSize
            };
            tile2.UpdateStateProperty(StateUtility.Focused, "Scale", new Tizen.NUI.Vector3(1, 1, 1));
            imageTiles.Add(tile2);
            imageArea.Add(tile2);

            var image2 = tile2.GetElement("MainImage") as ImageBox;
            if (image2 != null)
            {
                image2.UnitSize = new UnitSize(imageTileSize.Width - 1, imageTileSize.Height - 1);
                image2.PivotPoint = Tizen.NUI.PivotPoint.Center;
                image2.ParentOrigin = Tizen.NUI.ParentOrigin.Center;
                image2.PositionUsesPivotPoint = true;
            }

            //3rd tile
            ImageTileBasic tile3 = new ImageTileBasic("C_ImageTileBasic_03")
            {
                Name = "MoveablTile",
                Focusable = false,
                UnitSize = imageTileSize
            };
            tile3.UpdateStateProperty(StateUtility.Focused, "Scale", new Tizen.NUI.Vector3(1, 1, 1));
            imageTiles.Add(tile3);
            imageArea.Add(tile3);

            var image3 = tile3.GetElement("MainImage") as ImageBox;
            if (image3 != null)
            {
                image3.UnitSize = new UnitSize(imageTileSize.Width - 1, imageTileSize.Height - 1);
                image3.PivotPoint = Tizen.NUI.PivotPoint.Center;
                image3.ParentOrigin = Tizen.NUI.ParentOrigin.Center;
                image3.PositionUsesPivotPoint = true;
            }

            title = new TextBox(@"C_TextBoxSingleLine_01")
            {
                Name = "title",
                UnitSize = textSize,
                ThemeTextColorChip = "CC_Basic190",
                PointSize = CurrentState.PortraitMode ? Constant.T16 : Constant.T24,
                TextWeight = @"QuavilorOneUI_600",
                HorizontalAlign = Tizen.NUI.HorizontalAlignment.Center,
                VerticalAlign = Tizen.NUI.VerticalAlignment.Center,
                OverflowOption = 2,
            };
            title.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fill;
            title.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FitToChildren;
            bgLayout.Add(title);

            bgLayout.UpdateLayout();

            noUnfocusedImage = new List<bool> { false, false, false };
        }

        public override void BindData(TileViewModel data)
        {
            base.BindData(data);
            this.tvm = data;
            
            var multiData = data as MultiTileViewModel;

            // Any other model type is logged and left unbound, and the view keeps its constructor
            // layout.
            if (multiData == null)
            {
                FSLogger.ErrorC("MultiTileViewModel is null");
                return;
            }

            var tiles = multiData.Tiles;

            // The caption is a localised resource text formatted with the number of tiles.
            string text = string.Format(Tizen.Tv.App.CoBA.Edenview.ResourceGUI.ResourceTts.Text(Tizen.Tv.App.CoBA.Edenview.ResourceGUI.ResourceTts.TextType.YourApps), tiles.Count);
            title.Text = text;

            // The image area is one tile wide plus one overlap step per extra icon, and the view
            // adds the arrow gap to that. In landscape, three icons give 13 + 8 × 2 = 29 for the
            // area and 38 for the view, while two give 21 and 30. Any other count leaves the
            // constructor widths unchanged.
            if (tiles.Count == 2 || tiles.Count == 3)
            {
                var imageAreaWidth = imageTileSize.Width + (overlapImageSize * (tiles.Count - 1));
                viewSize.Width = imageAreaWidth + arrowGap;
                imageArea.UnitSizeWidth = imageAreaWidth;
            }

            // With two icons the first slot is hidden and the icons go into slots 1 and 2, so the
            // front icon always sits in the last slot.
            if (tiles.Count == 2)
            {
                imageTiles[0].Hide();     // 첫번째 이미지가 안보이도록
                // Cleared so that OnFocused puts no overlay on the hidden slot.
                noUnfocusedImage[0] = false;
                for (int i = 0; i < tiles.Count; i++)
                {
                    imageTiles[i + 1].MainImageResourceURL = tiles[i].CurrentElement.FocusedIcon;
                    // Earlier icons fade more: with two icons, slot 1 gets 0.8 and slot 2 gets
                    // 1.0. Each icon is placed at i × overlap, so at 0 and 8 units in landscape.
                    imageTiles[i + 1].Opacity = 1 - ((tiles.Count - i - 1) * 0.2f);
                    imageTiles[i + 1].UnitPositionX = i * overlapImageSize;
                    imageTiles[i + 1].Show();
                    imageTiles[i + 1].UpdateLayout();

                    noUnfocusedImage[i + 1] = string.IsNullOrEmpty(tiles[i].CurrentElement.UnfocusedIcon);
                    FSLogger.DebugC($"MultiLauncherView.BindData FocusedIcon = {tiles[i].CurrentElement.FocusedIcon}, Opacity = {imageTiles[i + 1].Opacity}, PositionX = {imageTiles[i + 1].UnitPositionX}");
                }
            }
            else if (tiles.Count == 3)
            {
                for (int i = 0; i < tiles.Count; i++)
                {
                    imageTiles[i].MainImageResourceURL = tiles[i].CurrentElement.FocusedIcon;
                    // With three icons the opacities are 0.6, 0.8 and 1.0 and the offsets are 0, 8
                    // and 16 units in landscape. Show is called on all three, which also brings
                    // back slot 0 if an earlier two-icon bind hid it.
                    imageTiles[i].Opacity = 1 - ((tiles.Count - i - 1) * 0.2f);
                    imageTiles[i].UnitPositionX = i * overlapImageSize;
                    imageTiles[i].Show();
                    imageTiles[i].UpdateLayout();

                    noUnfocusedImage[i] = string.IsNullOrEmpty(tiles[i].CurrentElement.UnfocusedIcon);
                    FSLogger.DebugC($"MultiLauncherView.BindData FocusedIcon = {tiles[i].CurrentElement.FocusedIcon}, Opacity = {imageTiles[i].Opacity}, PositionX = {imageTiles[i].UnitPositionX}");
                }
            }

            FSLogger.DebugC($"MultiLauncherView.BindData tiles.Count = {tiles.Count}, title.Text = {text}");

            bgLayout.UpdateLayout();
            title.UpdateLayout();

            // The view size is applied only after the children are laid out, and SizeChanged then
            // reports the new size.
            this.UnitSize = viewSize;
            UpdateLayout();

            SizeChanged();
        }

        public override void OnFocused(TileViewModel tile, string tts = null)
        {
            base.OnFocused(tile, tts);

            // Loops over all three slots regardless of the bound count, so a hidden slot also
            // receives SetFocus.
            for (int i = 0; i < 3; i++)
            {
                imageTiles[i].SetFocus();

                // Unfocused가 없는 경우는 임시적으로 black dim 처리해줌.
                if (noUnfocusedImage[i])
                {
                    var img = imageTiles[i].GetElement("MainImage") as ImageBox;
                    if (img != null)
                    {
                        img.OverlayColor = Tizen.NUI.Color.Black;
                    }
                }
            }
            title.SetFocus();
        }

        public override void DisposeItem()
        {
            EraseUtil.DisposeAndEraseComponent(ref title);

            // Each image tile is detached from the image area before disposal and its slot is set
            // to null, so a repeated call skips it.
            for (int i = 0; i < 3; i++)
            {
                if (imageTiles[i] != null)
                {
                    imageArea.Remove(imageTiles[i]);
                    imageTiles[i].Dispose();
                    imageTiles[i] = null;
                }
            }

            // Containers are released after their children: the image area, then the background
            // layout, then the base view.
            EraseUtil.DisposeAndEraseComponent(ref imageArea);
            EraseUtil.DisposeAndEraseLayout(ref bgLayout);
            base.DisposeItem();
        }
    }
}
