/*
 * Large variant of the right-hand button popup. Once PPopupBasicRight01 has built the row with the
 * custom panel and button column, Initialize widens each part and lets it share or fill space.
 * CreateButton is replaced so buttons follow the wider column, and SetComponentProperty applies
 * the large size limits after the base settings.
 */
using Tizen.TV.UIFW.UIConfig;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;


namespace Tizen.TV.FLUX.Component
{
    public class PPopupLargeRight01 : PPopupBasicRight01
    {
        /// <summary>
        /// Creates an instance of popup.
        /// </summary>
        public PPopupLargeRight01()
        {
            Initialize();
        }

        /// <summary>
        /// Uses the same naming as the base: index 1 gives "1-2-3-2-1" and "Button1". Buttons here
        /// vary from 34 to 39 wide at a fixed 9 high, following the column's 34–39 range below.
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
            PopupButton.UnitSizeWidth = 39;
            PopupButton.UnitSizeHeight = 9;

            PopupButton.MinimumUnitSize = new UnitSize(34, 9);
            PopupButton.MaximumUnitSize = new UnitSize(39, 9);

            AddToPopupElementTree(compName, PopupButton, "Button" + index);

            ButtonList.Add(PopupButton);
            if (ButtonLayout != null)
                ButtonLayout.Add(PopupButton);
        }

        internal override void SetComponentProperty(Component component)
        {
            // Same limits as the root: default 161 × 97, 121–161 wide, 97–109 high.
            base.SetComponentProperty(component);
            component.UnitSizeWidth = 161;
            component.UnitSizeHeight = 97;
            component.MinimumUnitSize = new UnitSize(121, 97);
            component.MaximumUnitSize = new UnitSize(161, 109);
        }

        private void Initialize()
        {
            var rootview = GetElement("RootLayout") as Layout;
            if (rootview != null)
            {
                rootview.MinimumUnitSize = new UnitSize(121, 97);
                rootview.MaximumUnitSize = new UnitSize(161, 109);
                rootview.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
                rootview.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
            }

            if (Title != null)
            {
                Title.UnitSizeWidth = 149;
                Title.UnitSizeHeight = 9;
                // Two units of bottom padding under the title.
                Title.UnitPadding = new Extents(0, 0, 0, 2);
            }

            if (Message != null)
            {
                Message.UnitSizeWidth = 149;
                Message.UnitSizeHeight = 18;
                Message.MinimumUnitSize = new UnitSize(109, 18);
                // Here the message may grow only to 28 units high, against 36 in the base.
                Message.MaximumUnitSize = new UnitSize(149, 28);
            }

            // Fetches the row the base registered under "1-2-3" to widen it to 149 × 52 and let it
            // share height.
            var innerlayout = elements["1-2-3"] as Layout;
            if (innerlayout != null)
            {
                innerlayout.UnitSizeWidth = 149;
                innerlayout.UnitSizeHeight = 52;

                innerlayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
                innerlayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Shared;
            }

            if (Custom != null)
            {
                // At full width, Custom 104 + gap 6 + buttons 39 = 149, matching the row. At
                // minimum, 69 + 6 + 34 = 109, the base row width.
                Custom.UnitSizeWidth = 104;
                Custom.UnitSizeHeight = 52;
                Custom.MinimumUnitSize = new UnitSize(69, 52);
                Custom.MaximumUnitSize = new UnitSize(104, 73);
                Custom.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Shared;
                Custom.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            }

            if (ButtonLayout != null)
            {
                // The column fills the row's height; five 9-unit buttons with 1-unit gaps use 49
                // of its 52 units.
                ButtonLayout.UnitSizeWidth = 39;
                ButtonLayout.UnitSizeHeight = 52;
                ButtonLayout.MinimumUnitSize = new UnitSize(34, 52);
                ButtonLayout.MaximumUnitSize = new UnitSize(39, 73);
                ButtonLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            }
        }
    }
}
