/*
 * Builds a single-line toast: a Frame root that wraps its content, a rounded plate as background,
 * and a padded vertical container holding one centred message. It derives from PresetBase rather
 * than a popup base, so each element is created and registered here under "1", "1-1", "1-2" and
 * "1-2-1". The root's 39–110 width range equals the message's 33–104 range plus 3 units of padding
 * on each side.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;


namespace Tizen.TV.FLUX.Component
{
    public class PPopupToast01 : PresetBase
    {
        /// <summary>
        /// Creates an instance of popup.
        /// </summary>
        public PPopupToast01()
        {
            Initialize();
        }

        private void Initialize()
        {
            //layout
            var rootview = new Layout(LayoutTypes.Frame)
            {
                LayoutParam = {
                    Align = Aligns.Center,
                    WidthResizePolicy = ResizePolicyTypes.Wrap,
                    HeightResizePolicy = ResizePolicyTypes.Wrap
                },
                UnitSizeWidth = 39,
                UnitSizeHeight = 10,
                MaximumUnitSize = new UnitSize(110, 0),
                MinimumUnitSize = new UnitSize(39, 0)
            };

            AddToElementTree("1", rootview, "RootLayout");

            // The braces after this line form a plain block, not an object initializer, so each
            // setting is an ordinary statement on uiplate. The plate reserves its size, draws both
            // shadows in every state, and has a stroke of width 2 with radius 2.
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
            // Registered under "1-1" as both "Background" and "BackgroundImage".
            AddToElementTree("1-1", uiplate, "Background");
            AddToElementTree("1-1", uiplate, "BackgroundImage");

            // Padding is 3 left and right and 2 top and bottom. With the 6-unit message below this
            // gives 6 + 2 + 2 = 10, the root's default height.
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
                    WidthResizePolicy = ResizePolicyTypes.Wrap,
                    HeightResizePolicy = ResizePolicyTypes.Wrap
                }
            };
            AddToElementTree("1-2", contentsInflater, "FlexV");

            // Single-line text with the colour chip CC_Basic1100, size T28, centred.
            var message = CreateTextBox("C_TextBoxSingleLine_01", "CC_Basic1100", Constant.T28, HorizontalAlignment.Center);
            if (message)
            {
                message.TextWeight = "QuavilorOneUI_500";
                message.OverflowOption = 3;
                // Height is fixed at 6 units. Width is reserved within 33–104, and enlarged text
                // is off.
                message.UnitSizeHeight = 6;
                message.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
                message.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;
                message.IsTextEnlarge = false;
                message.MaximumUnitSize = new UnitSize(104, 0);
                message.MinimumUnitSize = new UnitSize(33, 0);
            }
            AddToElementTree("1-2-1", message, "Message");
        }

    }
}
