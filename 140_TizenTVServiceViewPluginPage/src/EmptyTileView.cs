/*
 * Shows a tile that holds only a full-size background layer and no content, and answers the
 * banner-item interface with no button. The constructor builds the background once. BindData sizes
 * both the view and that background to a square taken from the attribute height. DisposeItem
 * releases the background and then the base view.
 */
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    internal class EmptyTileView : TileViewWrapper, IBannerItem
    {
        private readonly string backgroundColorchip = @"CC_Point11100";
        private Layout bgLayout = null;

        public EmptyTileView(TileViewAttribute attribute) : base(attribute)
        {
            base.HighContrastStrokeEnabled = false;
            base.DefaultSelectMotionEnabled = true;

            // Fill on both axes makes the background cover the whole tile, whatever size BindData
            // sets later.
            bgLayout = new Layout(LayoutTypes.AbsoluteLayout);
            bgLayout.ThemeBackgroundColorChip = backgroundColorchip;
            bgLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fill;
            bgLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fill;
            Add(bgLayout);
            bgLayout.UpdateLayout();
        }

        public override void OnFocused(TileViewModel tile, string tts = null)
        {
            FSLogger.InfoC($"{tile?.Tile?.ID}");
            base.OnFocused(tile, tts);
        }

        public override void OnUnfocused(TileViewModel tile, bool selected = false)
        {
            FSLogger.InfoC($"{tile?.Tile?.ID}");
            // The caller's selected flag is not passed on; the base always receives false here.
            base.OnUnfocused(tile, false);
        }

        public override void BindData(TileViewModel data)
        {
            var item = data.CurrentElement;
            base.BindData(data);
            // A missing element is only logged, and binding and sizing still go ahead.
            if (item == null)
            {
                FSLogger.Exception(new global::System.Exception("tile element should not be null"));
            }
            // The tile is square, with each side equal to the attribute's view height; for
            // example, a height of 13 gives a 13 by 13 unit tile.
            base.UnitSize = new UnitSize(this.Attribute.ViewHeight, this.Attribute.ViewHeight);

            if (this.bgLayout != null)
            {
                this.bgLayout.UnitSize = this.UnitSize;
            }

            SizeChanged();

            UpdateLayout();
            FSLogger.InfoC($"Tile size = {this.UnitSizeWidth}, {this.UnitSizeHeight}");
        }

        public override void DisposeItem()
        {
            EraseUtil.DisposeAndErase(ref bgLayout);
            base.DisposeItem();
        }

        #region IBannerItem
        public ButtonBase GetButton() => null;
        #endregion
    }
}
