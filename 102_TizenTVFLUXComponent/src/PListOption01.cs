/*
 * List option preset: a frame root holds a background at tree index 1-1 and, at 1-2, a padded
 * vertical layout with a ListV at 1-2-1. The background is either the UIPlate, built in
 * Initialize, or an ImageBox built on the first ActiveBackgroundImage call; the two Active methods
 * swap which one is shown and which one elements entry 1-1 refers to. CreateListItem and
 * OnDestroyListItem are hooks a subclass overrides to build and tear down list rows.
 */
using System.Collections.Generic;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Tizen.NUI.Components;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    public class PListOption01 : PresetBase
    {
        internal Layout RootLayout;
        internal Layout MainLayout;
        internal ListV ListV;
        internal UIPlate UIPlate;
        internal ImageBox BackgroundImage;

        public PListOption01()
        {
            Initialize();
        }

        /// <summary>
        /// Builds a single-line text tile row and hides its SubText1 part when that part exists.
        /// </summary>
        internal virtual TextTileSingleLine CreateListItem()
        {
            var comp = new TextTileSingleLine("C_TextTileSingleLine_02", true);
            comp.GetElement("SubText1")?.Hide();
            return comp;
        }

        /// <summary>
        /// A null item is ignored.
        /// </summary>
        internal virtual void OnDestroyListItem(Component itemView)
        {
            itemView?.Dispose();
        }

        internal override void Destroy()
        {
            // Base cleanup runs first; the background views go through DestroyUtility, while the
            // layouts and list are only dereferenced.
            base.Destroy();
            DestroyUtility.DestroyView(ref this.UIPlate);
            DestroyUtility.DestroyView(ref BackgroundImage);
            this.RootLayout = null;
            MainLayout = null;
            this.ListV = null;
        }

        private void Initialize()
        {
            // Default size 49x26 units, with a minimum of 19x26.
            this.UnitSize = new UnitSize(49, 26);
            this.MinimumUnitSize = new UnitSize(19, 26);

            RootLayout = new Layout(LayoutTypes.Frame);
            RootLayout.LayoutParam.Rearrange = RearrangeRules.Off;
            RootLayout.LayoutParam.Align = Aligns.Center;
            AddToElementTree("1", RootLayout, "RootLayout");

            this.UIPlate = new UIPlate{
                ThemeBackgroundPlaneColorChip = "CC_BG4100"
            };
            // Both shadows are turned on for the normal state.
            UIPlate.State.ChangeStatePropertyValueInternal(StateUtility.Normal, "Shadow1Visible", true);
            UIPlate.State.ChangeStatePropertyValueInternal(StateUtility.Normal, "Shadow2Visible", true);
            UIPlate.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            UIPlate.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            // Index 1-1 is registered under UIPlate with no element, then under Background with
            // the plate itself.
            AddToElementTree("1-1", null, "UIPlate");
            AddToElementTree("1-1", this.UIPlate, "Background");

            MainLayout = new Layout(LayoutTypes.FlexV);
            this.MainLayout.LayoutParam.Rearrange = RearrangeRules.Off;
            this.MainLayout.LayoutParam.Align = Aligns.Center;
            this.MainLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            this.MainLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            // One unit of padding on each side around the list.
            this.MainLayout.LayoutParam.Padding.Top    = 1;
            this.MainLayout.LayoutParam.Padding.Bottom = 1;
            this.MainLayout.LayoutParam.Padding.Left   = 1;
            this.MainLayout.LayoutParam.Padding.Right  = 1;
            AddToElementTree("1-2", MainLayout, "Dummy");

            // Push-back, bounce-back and remind effects are all off.
            this.ListV = new ListV("P_ListV_01") {
                PushedBackEnabled = false,
                BounceBackEnabled = false,
                RemindEnabled = false,
            };

            // Dividers are turned off only when the list's preset is a ListPresetBase with a List.
            if (this.ListV.preset is ListPresetBase preset2 && preset2.List != null)
            {
                preset2.List.ItemDividerEnabled = false;
                preset2.List.GroupDividerEnabled = false;
            }

            this.ListV.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            this.ListV.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            AddToElementTree("1-2-1", this.ListV, "ListV");
            AddToElementTree("1-2-1", this.ListV, "ListVArea");
        }

        internal void ActiveUIPlate()
        {
            // Hides the image if one was made, points 1-1 at the plate, and lowers the plate to
            // the bottom so it stays behind the list layout.
            BackgroundImage?.Hide();
            elements["1-1"] = UIPlate;
            UIPlate?.Show();
            UIPlate?.LowerToBottom();
        }

        internal void ActiveBackgroundImage()
        {
            this.UIPlate?.Hide();

            // The image is built and added to RootLayout only once; later calls reuse it.
            if (BackgroundImage == null)
            {
                BackgroundImage = new ImageBox();
                BackgroundImage.LayoutParam.WidthResizePolicy  = ResizePolicyTypes.MatchParent;
                BackgroundImage.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
                AddToElementTree("1-1", BackgroundImage, "Background");
                RootLayout.Add(BackgroundImage);
                RootLayout.UpdateLayout();
            }

            // Now 1-1 refers to the image; lowering it keeps the list layout drawn above it.
            elements["1-1"] = BackgroundImage;
            BackgroundImage?.Show();
            BackgroundImage?.LowerToBottom();
        }
    }
}
