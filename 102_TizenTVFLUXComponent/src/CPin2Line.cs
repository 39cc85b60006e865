/*
 * Builds a two-row PIN preset for entering and confirming a PIN. Under the vertical root "1", an
 * enter section "1-1" and a confirm section "1-2" each stack a hidden message text box (child
 * "-1") above a horizontal, non-mirrored row (child "-2") for the digit boxes. ElementName exposes
 * the sections and rows as EnterPinLayout, EnterPin, ConfirmPinLayout and ConfirmPin. CreatePinBox
 * then adds one box into whichever row its parentName gives.
 */
using Tizen.NUI;
using Tizen.NUI.Binding;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Common pin preset ( 2 lines )
    /// </summary>
    public class CPin2Line : PresetBase
    {
        /// <summary>
        /// CPin2Line constructor
        /// </summary>
        public CPin2Line()
        {
            // The root gets its name mapping set directly; no AddToElementTree call is made for
            // index "1".
            ElementName["RootLayout"] = "1";
            Layout pinRootLayout = CreateLayout("1", LayoutTypes.FlexV);
            pinRootLayout.LayoutParam.Align = Aligns.Center;
            pinRootLayout.LayoutParam.ItemGap = 0;

            Layout enterLayout = CreateLayout("1-1", LayoutTypes.FlexV);
            enterLayout.LayoutParam.Align = Aligns.Center;
            enterLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            enterLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Wrap;
            enterLayout.LayoutParam.Padding.Top = 2;
            enterLayout.LayoutParam.Padding.Bottom = 2;
            enterLayout.LayoutParam.ItemGap = 1;
            enterLayout.LayoutParam.Align = Aligns.Center;
            ElementName["EnterPinLayout"] = "1-1";

            TextBox enterMessage = CreateTextBox("C_TextBoxSingleLine_01", "CC_Basic1100", Constant.T28, HorizontalAlignment.Center);
            enterMessage.UnitSizeWidth = 49;
            enterMessage.UnitSizeHeight = 6;
            enterMessage.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            enterMessage.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
            enterMessage.TextWeight = "QuavilorOneUI_500";
            enterMessage.OverflowOption = 3;
            enterMessage.Hide();
            AddToElementTree("1-1-1", enterMessage, "EnterMessage");//Hidden at first;
            // The tree index stored under EnterPin has the form CreatePinBox takes as parentName.
            ElementName["EnterPin"] = "1-1-2";

            Layout enterView = CreateLayout("1-1-2", LayoutTypes.Linear);
            enterView.LayoutParam.ItemGap = 1;
            enterView.LayoutParam.Align = Aligns.Center;
            enterView.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            enterView.UnitSizeHeight = 7;
            // Right-to-left mirroring is turned off so the digit boxes keep their order in every
            // locale; the confirm row does the same.
            enterView.LayoutParam.EnableRTL = false;

            // The confirm section repeats the enter section's padding, gap and sizing, so both
            // sections lay out the same way.
            Layout confirmLayout = CreateLayout("1-2", LayoutTypes.FlexV);
            confirmLayout.LayoutParam.Align = Aligns.Center;
            confirmLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            confirmLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Wrap;
            confirmLayout.LayoutParam.Padding.Top = 2;
            confirmLayout.LayoutParam.Padding.Bottom = 2;
            confirmLayout.LayoutParam.ItemGap = 1;
            confirmLayout.LayoutParam.Align = Aligns.Center;
            ElementName["ConfirmPinLayout"] = "1-2";

            TextBox confirmMessage = CreateTextBox("C_TextBoxSingleLine_01", "CC_Basic1100", Constant.T28, HorizontalAlignment.Center);
            confirmMessage.UnitSizeWidth = 49;
            confirmMessage.UnitSizeHeight = 6;
            confirmMessage.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            confirmMessage.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
            confirmMessage.TextWeight = "QuavilorOneUI_500";
            confirmMessage.OverflowOption = 3;
            confirmMessage.Hide();//Hidden at first
            AddToElementTree("1-2-1", confirmMessage, "ConfirmMessage");
            ElementName["ConfirmPin"] = "1-2-2";

            Layout confirmView = CreateLayout("1-2-2", LayoutTypes.Linear);
            confirmView.LayoutParam.ItemGap = 1;
            confirmView.LayoutParam.Align = Aligns.Center;
            confirmView.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            confirmView.UnitSizeHeight = 7;
            confirmView.LayoutParam.EnableRTL = false;
        }

        /// <summary>
        /// treeIndex sets the box's position inside the row and arrayIndex sets its element name.
        /// This lets the two rows reuse positions 1, 2, ... while names stay distinct. For example,
        /// parentName "1-2-2", treeIndex 1 and arrayIndex 5 give box "1-2-2-1" named PinBox5, plate
        /// "1-2-2-1-1", image row "1-2-2-1-2" and asterisk "1-2-2-1-2-1" named PinBox5Image.
        /// </summary>
        internal void CreatePinBox(string parentName, uint treeIndex, uint arrayIndex)
        {
            string treeIndex_Pin = parentName + "-" + treeIndex.ToString();
            string elementName_Pin = "PinBox" + arrayIndex.ToString();
            // ElementName is written by indexer, so reusing an arrayIndex replaces the earlier
            // PinBoxN mapping with the new tree index.
            ElementName[elementName_Pin] = treeIndex_Pin;
            Layout pinBox = CreateLayout(treeIndex_Pin, LayoutTypes.Frame);
            pinBox.UnitSizeWidth = 7;
            pinBox.UnitSizeHeight = 7;
            // Equal size, minimum and maximum hold every box at exactly seven by seven units.
            pinBox.MinimumUnitSize = new UnitSize(7, 7);
            pinBox.MaximumUnitSize = new UnitSize(7, 7);

            string treeIndex_UIPlate = treeIndex_Pin + "-1";
            UIPlate pinUIPlate = CreateUIPlate("RoundRect", true);
            pinUIPlate.ThemeBackgroundPlaneColorPreset = "CP_PlaneInputfield";
            pinUIPlate.EnableInnerShadow = true;
            AddToElementTree(treeIndex_UIPlate, pinUIPlate, elementName_Pin + "UIPlate");

            string treeIndex_Image = treeIndex_Pin + "-2";
            Layout pinBoxImage = CreateLayout(treeIndex_Image, LayoutTypes.FlexH);
            pinBoxImage.LayoutParam.Align = Aligns.Center;
            // The image row is mapped under its own tree index, not under a readable name.
            ElementName[treeIndex_Image] = treeIndex_Image;

            string treeIndex_ImageChild = treeIndex_Image + "-1";
            ElementName[elementName_Pin + "Image"] = treeIndex_ImageChild;
            FrameImageBox pinBoxImageChild = CreateFrameImageBox(treeIndex_ImageChild);
            pinBoxImageChild.FolderPath = Tizen.TV.UIFW.UIConfig.ResourceUtility.GetCommonResourcePath("i_img_asterisk");
            pinBoxImageChild.UnitSizeWidth = 2;
            pinBoxImageChild.UnitSizeHeight = 2;
            pinBoxImageChild.ClearBackground();
            // The asterisk starts hidden, so a new box shows only its plate.
            pinBoxImageChild.Hide();//Hidden at first;
        }
    }
}
