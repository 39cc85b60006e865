/*
 * Toast variant sized entirely by its content. The root has no default size, only limits of 39–110
 * wide and 10–64 high. The message sets no limits of its own, so the root bounds it. The plate's
 * resize policies are not set here, unlike in PPopupToast01 and PPopupToast02.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;


namespace Tizen.TV.FLUX.Component
{
    public class PPopupToast03 : PresetBase
    {
        /// <summary>
        /// Creates an instance of popup.
        /// </summary>
        public PPopupToast03()
        {
            Initialize();
        }

        private void Initialize()
        {
            // Wraps both ways. The 110 maximum width minus 6 units of horizontal padding leaves at
            // most 104 for the text.
            var rootview = new Layout(LayoutTypes.Frame)
            {
                LayoutParam = {
                    Align = Aligns.Center,
                    WidthResizePolicy = ResizePolicyTypes.Wrap,
                    HeightResizePolicy = ResizePolicyTypes.Wrap
                },
                MaximumUnitSize = new UnitSize(110, 64),
                MinimumUnitSize = new UnitSize(39, 10)
            };
            AddToElementTree("1", rootview, "RootLayout");

            // Only the background chip goes in the initializer; the shadows, stroke and radius
            // follow as statements.
            UIPlate uiplate = new UIPlate("I_UIPlateRoundRect", true)
            {
                ThemeBackgroundPlaneColorChip = "CC_BG13100"
            };
            uiplate.UpdateStateProperty(StateUtility.StateAll, "Shadow1Visible", true);
            uiplate.UpdateStateProperty(StateUtility.StateAll, "Shadow2Visible", true);
            uiplate.BackgroundStrokeColorVisible = true;
            uiplate.NormalStrokeWidth = 2;
            uiplate.UnitRadius = 2;
            uiplate.ThemeColor["BackgroundStrokeColor"].ColorChip = "CC_Basic120";

            AddToElementTree("1-1", uiplate, "Background");
            AddToElementTree("1-1", uiplate, "BackgroundImage");

            // The container wraps its content and pads 3 units left and right and 2 top and
            // bottom.
            var contentsInflater = new Layout(LayoutTypes.FlexV)
            {
                LayoutParam = {
                        Padding = new Padding()
                        {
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

            // Multi-line text with the colour chip CC_Basic1100, size T28, aligned to the start.
            var message = CreateTextBox("C_TextBoxMultiLine_01", "CC_Basic1100", Constant.T28, HorizontalAlignment.Begin);
            if (message)
            {
                message.TextWeight = "QuavilorOneUI_500";
                message.OverflowOption = 3;
                // Reserved in both directions with no unit size. AutoHorizontalAlignmentEnabled is
                // switched on in addition to the Begin alignment passed to CreateTextBox.
                message.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
                message.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
                message.IsTextEnlarge = false;
                message.AutoHorizontalAlignmentEnabled = true;
            }
            AddToElementTree("1-2-1", message, "Message");
        }
    }
}
