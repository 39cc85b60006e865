/*
 * Turns a popup preset into a right-hand button layout. Initialize sizes the root and message,
 * then builds a horizontal area under "1-2-3" holding a hidden custom panel and a vertical button
 * column. CreateButton fills that column one button at a time, naming each from the column's key
 * plus an index. The base constructor runs before this one, and Initialize looks up the root and
 * skips sizing it when the lookup gives null.
 */
using Tizen.TV.UIFW.UIConfig;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;


namespace Tizen.TV.FLUX.Component
{
    public class PPopupBasicRight01 : PopupPresetBase
    {
        /// <summary>
        /// Creates an instance of popup.
        /// </summary>
        public PPopupBasicRight01()
        {
            Initialize();
        }

        /// <summary>
        /// Builds one button; index 2 gives the key and Name "1-2-3-2-2" and the element name
        /// "Button2", nesting it under the "1-2-3-2" column. Label enlargement is off. Width is
        /// fixed at 34 units to match the column, and height may shrink from 9 to 8. The button
        /// always goes into ButtonList but joins ButtonLayout only when that layout exists.
        /// </summary>
        internal override void CreateButton(int index)
        {
            //Create button
            string compName = "1-2-3-2-" + index;
            ButtonBasicText PopupButton = new ButtonBasicText("C_ButtonBasicText_02")
            {
                Name = compName
            };

            if (PopupButton.GetElement("Label") is TextBox label)
                label.IsTextEnlarge = false;
            PopupButton.UnitSizeWidth = 34;
            PopupButton.UnitSizeHeight = 9;

            PopupButton.MaximumUnitSize = new UnitSize(34, 9);
            PopupButton.MinimumUnitSize = new UnitSize(34, 8);

            AddToPopupElementTree(compName, PopupButton, "Button" + index);

            ButtonList.Add(PopupButton);
            if(ButtonLayout != null)
                ButtonLayout.Add(PopupButton);
        }

        private void Initialize()
        {
            var rootview = GetElement("RootLayout") as Layout;
            if (rootview != null)
            {
                // The root is 121 × 94 with its width fixed; its height may grow up to 101.
                rootview.UnitSizeWidth = 121;
                rootview.UnitSizeHeight = 94;
                rootview.MinimumUnitSize = new UnitSize(121, 94);
                rootview.MaximumUnitSize = new UnitSize(121, 101);
            }

            if (Message != null)
            {
                // The message spans 109 units, the same as the inner row below, and may grow from
                // 18 to 36 units high.
                Message.UnitSizeWidth = 109;
                Message.UnitSizeHeight = 18;
                Message.MinimumUnitSize = new UnitSize(109, 18);
                Message.MaximumUnitSize = new UnitSize(109, 36);
            }
            AddToElementTree("1-2-2", Message, "Message");

            // The row width is Custom 69 + gap 6 + ButtonLayout 34 = 109 units, matching the
            // UnitSize set here.
            var innerlayout = new Layout(LayoutTypes.FlexH);
            if (innerlayout)
            {
                innerlayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
                innerlayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Wrap;
                innerlayout.LayoutParam.ItemGap = 6;
                innerlayout.LayoutParam.Align = Aligns.Center;
                innerlayout.LayoutParam.Rearrange = RearrangeRules.Off;
                innerlayout.UnitSize = new UnitSize(109, 49);
            }

            // Registered twice under "1-2-3", as "L_FlexH" and as "CustomButtonArea".
            AddToElementTree("1-2-3", innerlayout, "L_FlexH");
            AddToElementTree("1-2-3", innerlayout, "CustomButtonArea");

            Custom = new Layout(LayoutTypes.FlexV)
            {
                ThemeBackgroundColorChip = "CC_BG210",
                UnitSizeWidth = 69,
                UnitSizeHeight = 49
            };
            // The custom panel starts hidden and must be shown by a caller to use the custom area.
            Custom.Hide();
            AddToElementTree("1-2-3-1", Custom, "Custom");

            // The column is 34 units wide (Fixed) and 49 high. With 9-unit buttons and a 1-unit
            // gap, five buttons take 5 × 9 + 4 × 1 = 49 units exactly.
            ButtonLayout = new Layout(LayoutTypes.FlexV)
            {
                UnitSizeWidth = 34,
                UnitSizeHeight = 49
            };
            ButtonLayout.LayoutParam.ItemGap = 1;
            ButtonLayout.LayoutParam.Align = Aligns.CenterLeft;
            ButtonLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fixed;
            ButtonLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;

            AddToElementTree("1-2-3-2", ButtonLayout, "FlexV2");
            AddToElementTree("1-2-3-2", ButtonLayout, "Buttons");
        }
    }
}
