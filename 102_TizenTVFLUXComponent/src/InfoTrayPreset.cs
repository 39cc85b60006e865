/*
 * Base info tray preset: a subclass sets RootLayout, then CreateImageBox adds fixed-size image
 * boxes to it, one per index, and keeps them in ImageBoxList.
 */
using System.Collections.Generic;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;


namespace Tizen.TV.FLUX.Component
{
    public class InfoTrayPreset : PresetBase
    {
        /// <summary>
        /// Requested image height in units; GetItemHeight allows only 3 or 4.
        /// </summary>
        internal int ItemHeight { get; set; } = 4;

        // Layout : RootLayout
        internal Layout RootLayout = null;
        internal List<ImageBox> ImageBoxList = new List<ImageBox>();
 
        public InfoTrayPreset()
        {
        }

        internal void CreateImageBox(int index)
        {
            // Index 2 gives tree index 1-2 and the name Image2.
            string treeIndex = "1-" + index.ToString();

            ImageBox imageBox = new ImageBox()
            {
                ScaleType = ImageBox.ScaleTypes.Fit,
                UnitSizeWidth = 4,
                UnitSizeHeight = GetItemHeight()
            };

            imageBox.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            imageBox.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
            imageBox.ThemeColor["PlaneColorInternal"].ColorChip = "CC_Basic200";

            AddToElementTree(treeIndex, imageBox, "Image" + index.ToString());
            // RootLayout must already be set or this throws.
            this.RootLayout.Add(imageBox);
            ImageBoxList.Add(imageBox);
        }

        private int GetItemHeight()
        {
            // Only 3 is kept; any other ItemHeight, such as 5, gives 4.
            if (ItemHeight == 3)
            {
                return 3;
            }

            return 4;
        }

        internal override void Destroy()
        {
            // References are cleared before the base cleanup runs.
            this.RootLayout = null;
            ImageBoxList?.Clear();
            ImageBoxList = null;

            base.Destroy();
        }
    }
}
