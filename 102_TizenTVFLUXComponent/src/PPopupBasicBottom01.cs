using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Tizen.TV.Application;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// common popup preset. (basic popup style)
    /// </summary>
    public class PPopupBasicBottom01 : PopupPresetBase
    {
        /// <summary>
        /// PPopupBasicBottom01 constructor
        /// </summary>
        public PPopupBasicBottom01()
        {
            Initialize();
        }

        /// <summary>
        /// index becomes the button's position under "1-2-4" and its name "ButtonN". The button is
        /// added to the layout only when ButtonLayout already exists.
        /// </summary>
        internal override void CreateButton(int index)
        {
            string treeIndex_Button = "1-2-4-" + index.ToString();
            ButtonBasicText buttonIndex = new ButtonBasicText("C_ButtonBasicText_02")
            {
                LayoutParam =
                {
                    WidthResizePolicy = ResizePolicyTypes.Reserved,
                    HeightResizePolicy = ResizePolicyTypes.Fixed
                },
                UnitSizeWidth = 45,//It must be set at first for the reserved width, obviously button size exceeds from min to max.
                UnitSizeHeight = 9,
                MaximumUnitSize = new UnitSize(45, 9),
                MinimumUnitSize = new UnitSize(19, 8)
            };
            AddToPopupElementTree(treeIndex_Button, buttonIndex, "Button" + index.ToString());//can be deleted button
            ButtonList.Add(buttonIndex);

            if (ButtonLayout != null) ButtonLayout.Add(buttonIndex);
        }

        void Initialize()
        {
            Layout popupBasicRootLayout = GetElement("RootLayout") as Layout;
            if (popupBasicRootLayout != null)
            {
                popupBasicRootLayout.UnitSizeWidth = 121;
                // Height starts at 88 units but may range from 55 to 113; width is fixed at 121.
                popupBasicRootLayout.UnitSizeHeight = 88;//if UnitSize does not setted, unit sieze is decided by content size.(contents's MinimumUnitsize, MaximumUnitSize)
                popupBasicRootLayout.MinimumUnitSize = new UnitSize(121, 55);
                popupBasicRootLayout.MaximumUnitSize = new UnitSize(121, 113);
            }

            Custom = new Layout(LayoutTypes.FlexV);
            if (Custom)
            {
                Custom.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
                Custom.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
                Custom.UnitSizeHeight = 30;
                Custom.ThemeBackgroundColorChip = "CC_BG210";
            }
            // The custom area is hidden until a caller shows it; its 30-unit height is reserved.
            Custom.Hide(); // Hidden at first
            AddToElementTree("1-2-3", Custom, "Custom");

            ButtonLayout = new Layout(LayoutTypes.Linear)
            {
                LayoutParam =
                { //Button V is designed for const margin ( two left and right margins from outside. It makes 1unit margin bottom horizontally)
                    Padding = new Padding()
                    {
                        Left = 0,
                        Right = 0,
                        Top = 1,
                        Bottom = 0
                    },
                    ItemGap = 1,
                    Align = Aligns.BottomCenter,
                    WidthResizePolicy = ResizePolicyTypes.MatchParent,
                    HeightResizePolicy = ResizePolicyTypes.Fixed
                },
                UnitSizeWidth = 109,
                UnitSizeHeight = 10
            };
            AddToElementTree("1-2-4", ButtonLayout, "L_Linear");
            // The button row is registered under both "L_Linear" and "Buttons".
            AddToElementTree("1-2-4", ButtonLayout, "Buttons");
        }
    }
}
