/*
 * Builds a loading view: an animated indicator above a text area with a main line and a sub line.
 * They are stacked top-centre in a vertical root whose height wraps its content. The constructor
 * runs Initialize once, which creates each element, keeps it in a field and registers it under a
 * dashed key and name. Both text boxes start hidden, so only the indicator shows until they are
 * made visible. Destroy clears the fields before handing over to the base Destroy.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    public class CLoading01 : PresetBase
    {
        internal Layout RootLayout = null;
        internal FrameImageBox Indicator = null;
        internal TextBox MainText = null;
        internal TextBox SubText = null;

        public CLoading01()
        {
            Initialize();
        }

        private void Initialize()
        {
            RootLayout = new Layout(LayoutTypes.FlexV);
            RootLayout.LayoutParam.Align = Aligns.TopCenter;
            RootLayout.LayoutParam.ItemGap = 0;
            RootLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Wrap;
            AddToElementTree("1", RootLayout, "RootLayout");

            // A 10 by 10 unit frame animation loaded from a JSON file in the common resources,
            // with its width and height reserved.
            Indicator = new FrameImageBox()
            {
                LoopCount = -1,
                UnitSizeWidth = 10,
                UnitSizeHeight = 10,
                JsonFilePath = ResourceUtility.GetCommonResourcePath("i_img_loading/i_img_loading.json"),
            };
            Indicator.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            Indicator.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
            AddToElementTree("1-1", Indicator, "Indicator");

            // Starts at 20 by 6 units, but spans the root's width and wraps its height around the
            // two text boxes.
            Layout textLayout = new Layout(LayoutTypes.FlexV)
            {
                UnitSizeWidth = 20,
                UnitSizeHeight = 6,
            };
            textLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            textLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Wrap;
            textLayout.LayoutParam.Align = Aligns.TopCenter;
            textLayout.LayoutParam.ItemGap = 0;
            AddToElementTree("1-2", textLayout, "TextLayout");

            // One centred line, 20 by 6 units, at weight 700 in CC_Basic1100.
            MainText = new TextBox("C_TextBoxSingleLine_01")
            {
                HorizontalAlign = HorizontalAlignment.Center,
                VerticalAlign = VerticalAlignment.Center,
                UnitSizeWidth = 20,
                UnitSizeHeight = 6,
                PointSize = Constant.T28,
                ThemeTextColorChip = "CC_Basic1100",
                TextWeight = "QuavilorOneUI_700",
            };
            MainText.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            MainText.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
            MainText.Hide();
            AddToElementTree("1-2-1", MainText, "MainText");

            // Multi-line text up to 12 units high, aligned to the top, at the lighter weight 500
            // and in CC_Basic180.
            SubText = new TextBox("C_TextBoxMultiLine_01")
            {
                HorizontalAlign = HorizontalAlignment.Center,
                VerticalAlign = VerticalAlignment.Top,
                UnitSizeWidth = 20,
                UnitSizeHeight = 12,
                PointSize = Constant.T28,
                ThemeTextColorChip = "CC_Basic180",
                TextWeight = "QuavilorOneUI_500",
            };
            SubText.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            SubText.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
            SubText.Hide();
            AddToElementTree("1-2-2", SubText, "SubText");
        }

        /// <summary>
        /// Fields are dropped before base.Destroy runs, the reverse of HeaderPreset's order.
        /// </summary>
        internal override void Destroy()
        {
            RootLayout = null;
            Indicator = null;
            MainText = null;
            SubText = null;
            base.Destroy();
        }
    }
}
