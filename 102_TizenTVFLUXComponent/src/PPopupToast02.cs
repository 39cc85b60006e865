/*
 * Multi-line variant of the toast, with the same root, plate and padded-container structure as
 * PPopupToast01. The root reserves its width instead of wrapping it, and the container fills the
 * root's width. The message is start-aligned and can grow from 10 to 56 units high.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;


namespace Tizen.TV.FLUX.Component
{
    public class PPopupToast02 : PresetBase
    {
        /// <summary>
        /// Creates an instance of popup.
        /// </summary>
        public PPopupToast02()
        {
            Initialize();
        }

        private void Initialize()
        {
            //Popup base size
            var rootview = new Layout(LayoutTypes.Frame)
            {
                LayoutParam = {
                    Align = Aligns.Center,
                    WidthResizePolicy = ResizePolicyTypes.Reserved,
                    HeightResizePolicy = ResizePolicyTypes.Wrap
                },
                UnitSizeWidth = 39,
                UnitSizeHeight = 16,
                MaximumUnitSize = new UnitSize(110, 64),
                MinimumUnitSize = new UnitSize(39, 16)
            };

            AddToElementTree("1", rootview, "RootLayout");

            // As in PPopupToast01, the braces form a plain block of statements on uiplate, which
            // reserves its size in both directions.
            UIPlate uiplate = new UIPlate("I_UIPlateRoundRect", true);
            {
                uiplate.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
                uiplate.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
                uiplate.ThemeBackgroundPlaneColorChip = "CC_BG13100";
                uiplate.UpdateStateProperty(StateUtility.StateAll, "Shadow1Visible", true);
                uiplate.UpdateStateProperty(StateUtility.StateAll, "Shadow2Visible", true);
                uiplate.BackgroundStrokeColorVisible = true;
                uiplate.NormalStrokeWidth = 2;
                uiplate.UnitRadius = 2;
                uiplate.ThemeColor["BackgroundStrokeColor"].ColorChip = "CC_Basic120";
            };
            AddToElementTree("1-1", uiplate, "Background");
            AddToElementTree("1-1", uiplate, "BackgroundImage");

            // The container fills the root's width and pads 3 units per side horizontally, so a
            // 104-wide message fills a 110-wide root.
            var contentsInflater = new Layout(LayoutTypes.FlexV)
            {
                LayoutParam = {
                    Padding = new Padding(){
                            Left = 3,
                            Right = 3,
                            Top = 2,
                            Bottom = 2,
                        },
                    Align = Aligns.Center,
                    WidthResizePolicy = ResizePolicyTypes.MatchParent,
                    HeightResizePolicy = ResizePolicyTypes.Wrap
                }
            };
            AddToElementTree("1-2", contentsInflater, "FlexV");

            // Multi-line text with the colour chip CC_Basic1100, size T28, aligned to the start.
            var message = CreateTextBox("C_TextBoxMultiLine_01", "CC_Basic1100", Constant.T28, HorizontalAlignment.Begin);
            if (message)
            {
                message.TextWeight = "QuavilorOneUI_500";
                // Message width follows the container. Height is reserved, starts at 10 and is
                // capped at 56. The 33–104 width range leaves 6 units of padding inside the root's
                // 39–110.
                message.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
                message.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
                message.UnitSizeHeight = 10;
                message.OverflowOption = 3;
                message.IsTextEnlarge = false;
                message.MaximumUnitSize = new UnitSize(104, 56);
                message.MinimumUnitSize = new UnitSize(33, 10);
            }
            AddToElementTree("1-2-1", message, "Message");
        }
    }
}
