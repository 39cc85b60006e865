/*
 * Defines a text tile with a switch and a single-line label, built from a preset registered under
 * its own name. The static constructor registers the preset before the first instance passes that
 * name to the base tile. The preset creates a row layout holding the switch and the label under
 * element ids. MainText reaches the label through its logical name, and pressing Return toggles
 * Checked.
 */
using Tizen.NUI;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;

namespace Com.Quavilor.TV.NotificationApp.UI
{
    internal class CustomSwitchTextTile : TextTileBase
    {
        static CustomSwitchTextTile()
        {
            // A static constructor runs before any instance constructor, so the preset name is
            // registered before the base constructor uses it.
            PresetManager.RegisterPreset("CustomSwitchTextTilePreset", typeof(CustomSwitchTextTilePreset));
        }

        public CustomSwitchTextTile() : base("CustomSwitchTextTilePreset")
        {
            KeyEvent += OnKeyEvent;
        }

        protected override void Dispose(DisposeTypes type)
        {
            // Detaches the key handler added in the constructor before the base tile is disposed.
            KeyEvent -= OnKeyEvent;
            base.Dispose(type);
        }

        public string MainText
        {
            get
            {
                // "MainText" is the logical name the preset maps to element "1-2-2"; a missing or
                // non-TextBox element reads as null, and writes to it are ignored.
                TextBox element = GetElement("MainText") as TextBox;
                if (element != null)
                {
                    return element.Text;
                }

                return null;
            }
            set
            {
                TextBox element = GetElement("MainText") as TextBox;
                if (element != null)
                {
                    element.Text = value;
                }
            }
        }

        private bool OnKeyEvent(object source, KeyEventArgs e)
        {
            // Toggles only on key down, so one press flips the switch once; the press is taken, so
            // the Return raises no Execute that would flip it again (the other handlers still see it).
            if (e.Key.State == Key.StateType.Down && e.Key.KeyPressedName == "Return")
            {
                Checked = !this.Checked;
                return true;
            }
            return false;
        }

    }

    internal class CustomSwitchTextTilePreset : TextTilePreset
    {
        public CustomSwitchTextTilePreset()
        {
            // ElementName maps logical names to the element ids that CreateLayout and the other
            // helpers register.
            ElementName["RootLayout"] = "1";
            CreateLayout("1", LayoutTypes.LAYOUT_ABSOLUTE);

            Extents padding = new Extents(start: 2, end: 3, top: 1, bottom: 1);

            Layout mainLayout = CreateLayout("1-2", LayoutTypes.LAYOUT_LINEAR);
            mainLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FIT_TO_CHILDREN;
            mainLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FIT_TO_CHILDREN;
            // The Extents values are cast to int for the layout padding; start becomes left and
            // end becomes right.
            mainLayout.LayoutParam.Padding.Left = (int)padding.Start;
            mainLayout.LayoutParam.Padding.Right = (int)padding.End;
            mainLayout.LayoutParam.Align = Aligns.MID_CENTER;
            mainLayout.LayoutParam.ItemGap = 3;
            // Left-to-right rearrangement lays out the row's children from the left edge across.
            mainLayout.LayoutParam.Rearrange = RearrangeRules.RearrangeLeftToRight;

            ElementName["SwitchButton"] = "1-2-1";
            Switch element = CreateSwitch("1-2-1");
            // The switch is a 5 by 5 unit element.
            element.UnitSize = new UnitSize(5, 5);

            ElementName["MainText"] = "1-2-2";
            TextBox mainText = CreateTextBox("1-2-2", "C_TextBoxSingleLine_01", "CP_Info190", Constant.T28, HorizontalAlignment.Begin);
            mainText.TextWeight = "QuavilorOneUI_600";
            mainText.LayoutParam.WidthResizePolicy = ResizePolicyTypes.USE_NATURAL_SIZE;
            mainText.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FIT_TO_CHILDREN;
            // Weight 1 lets the label take the row's remaining width, and text that overflows ends
            // with an ellipsis.
            mainText.LayoutParam.Weight = 1;
            mainText.OverflowOption = TextBox.TextOverflowOption.ShowTextWithEllipsis;
        }

        private Switch CreateSwitch(string name)
        {
            Switch element = new Switch("C_Switch_01")
            {
                Name = name,
            };

            // Each helper stores its new element in elements under its id, so the preset can hand
            // it out by that id.
            this.elements[name] = element;
            return element;
        }
        private Layout CreateLayout(string name, LayoutTypes type)
        {
            Layout element = new Layout(type)
            {
                Name = name,
            };
            this.elements[name] = element;
            return element;
        }
        private TextBox CreateTextBox(string name, string textBoxStyle, string colorTheme, int pointSize, HorizontalAlignment hAlign)
        {
            TextBox element = new TextBox(textBoxStyle)
            {
                Name = name,
                VerticalAlign = VerticalAlignment.Center,
                HorizontalAlign = hAlign,
                ThemeTextColorPreset = colorTheme,
                PointSize = pointSize
            };
            this.elements[name] = element;
            return element;
        }

    }


}
