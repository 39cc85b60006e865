/*
 * Builds a one-row PIN entry preset: a vertical root at tree index "1" holds a hidden message text
 * box at "1-1" and a horizontal input row at "1-2". CreatePinBox then adds one fixed
 * seven-by-seven unit box per digit under that row. Each box is an input-field plate plus a hidden
 * asterisk image. It is called after construction, once per digit, with distinct indices.
 */
using Tizen.NUI;
using Tizen.NUI.Binding;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Common pin preset ( 1 line )
    /// </summary>
    public class CPin1Line : PresetBase
    {
        /// <summary>
        /// CPin1Line constructor.
        /// </summary>
        public CPin1Line()
        {
            // The root gets its name mapping set directly; no AddToElementTree call is made for
            // index "1".
            ElementName["RootLayout"] = "1";
            Layout pinRootLayout = CreateLayout("1", LayoutTypes.FlexV);
            pinRootLayout.LayoutParam.Padding.Top = 2;
            pinRootLayout.LayoutParam.Padding.Bottom = 2;
            pinRootLayout.LayoutParam.ItemGap = 1;
            pinRootLayout.LayoutParam.Align = Aligns.Center;
            pinRootLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Wrap;

            TextBox message = CreateTextBox("C_TextBoxSingleLine_01", "CC_Basic1100", Constant.T28, HorizontalAlignment.Center);
            message.UnitSizeWidth = 49;
            message.UnitSizeHeight = 6;
            message.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            message.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
            message.TextWeight = "QuavilorOneUI_500";
            message.OverflowOption = 3;
            message.Hide();
            AddToElementTree("1-1", message, "Message");//Hidden at first

            Layout inputPinRootLayout = CreateLayout("1-2", LayoutTypes.Linear);
            inputPinRootLayout.LayoutParam.Align = Aligns.Center;
            inputPinRootLayout.LayoutParam.ItemGap = 1;
            inputPinRootLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            inputPinRootLayout.UnitSizeHeight = 7;
            // Right-to-left mirroring is turned off, so the digit boxes keep the same order in
            // every locale.
            inputPinRootLayout.LayoutParam.EnableRTL = false;
            AddToElementTree("1-2", inputPinRootLayout, "Input");
        }

        /// <summary>
        /// Tree indices derive from index: for index 3 the box layout is "1-2-3", its plate
        /// "1-2-3-1", the image row "1-2-3-2" and the asterisk "1-2-3-2-1". The names are PinBox3,
        /// Pin3, PinBox3UIPlate and PinBox3Image.
        /// </summary>
        internal void CreatePinBox(int index)
        {
            string treeIndex = "1-2-" + index.ToString();
            string elementName = "PinBox" + index.ToString();
            ElementName[elementName] = treeIndex;
            Layout pinBoxIndex = CreateLayout(treeIndex, LayoutTypes.Frame);
            pinBoxIndex.UnitSizeWidth = 7;
            pinBoxIndex.UnitSizeHeight = 7;
            // Equal size, minimum and maximum hold the box at exactly seven units in both
            // directions.
            pinBoxIndex.MinimumUnitSize = new UnitSize(7, 7);
            pinBoxIndex.MaximumUnitSize = new UnitSize(7, 7);
            AddToElementTree(treeIndex, pinBoxIndex, "Pin" + index.ToString());

            string treeIndexBox = treeIndex + "-1";
            UIPlate pinBoxUIPlate = CreateUIPlate("RoundRect", true);
            pinBoxUIPlate.ThemeBackgroundPlaneColorPreset = "CP_PlaneInputfield";
            pinBoxUIPlate.EnableInnerShadow = true;
            // The same plate is registered under several names, here and again at the end of the
            // method, all resolving to the index treeIndexBox.
            AddToElementTree(treeIndexBox, pinBoxUIPlate, elementName + "UIPlate");
            AddToElementTree(treeIndexBox, pinBoxUIPlate, "InputBox" + index.ToString());

            string treeIndexImage = treeIndex + "-2";
            Layout pinBoxImage = CreateLayout(treeIndexImage, LayoutTypes.FlexH);
            pinBoxImage.LayoutParam.Align = Aligns.Center;
            ElementName[treeIndexImage] = treeIndexImage;

            string treeIndexImageChild = treeIndexImage + "-1";
            ElementName[elementName + "Image"] = treeIndexImageChild;
            FluxLogger.FatalP("created image, Name = %s1 Image", elementName);
            FrameImageBox pinBoxImageChild = CreateFrameImageBox(treeIndexImageChild);
            pinBoxImageChild.FolderPath = Tizen.TV.UIFW.UIConfig.ResourceUtility.GetCommonResourcePath("i_img_asterisk");
            pinBoxImageChild.UnitSizeWidth = 2;
            pinBoxImageChild.UnitSizeHeight = 2;
            pinBoxImageChild.ClearBackground();
            // The asterisk starts hidden, so a new box shows only its plate.
            pinBoxImageChild.Hide();//Hidden at first

            AddToElementTree(treeIndexBox, pinBoxUIPlate, "InputNumber" + index.ToString());
        }
    }
}
