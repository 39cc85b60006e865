/*
 * Base for input field presets: it builds the rounded plate at tree index 1-2-1 and the horizontal
 * layout at 1-2-2 that holds the icon and the text box. Subclass constructors run after
 * Initialize, add their own root layout, label and input area, then call CreateInputBoxR, which
 * puts the InputBox at 1-2-2-2. The icon is made only on first read of InputIcon and goes to the
 * front of that same layout. Destroy drops the references to the parts it made.
 */
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Components;
using Tizen.NUI.Binding;
using Tizen.NUI;

namespace Tizen.TV.FLUX.Component
{
    public class CInputFieldBase : PresetBase
    {
        /// <summary>
        /// Read by Initialize to pad the inner layout: start 3, end 3, top 1, bottom 1 units.
        /// </summary>
        internal Extents Padding { get; set; } = new Extents(3, 3, 1, 1);

        internal Layout InputBoxRootLayout = null;
        internal InputBox Inputbox = null;
        internal TextBox Label = null;
        internal TextBox AdditionalInfo = null;
        internal Layout Layout122 = null;
        internal UIPlate uiplate = null;

        private ImageBox inputIcon = null;

        public CInputFieldBase()
        {
            Initialize();
        }

        public void CreateInputBox(string name, bool isSingleLine = true)
        {
            CreateInputBoxR(isSingleLine);
        }

        /// <summary>
        /// Replaces any earlier Inputbox reference; isSingleLine false gives the multi-line box
        /// used by CInputFieldMultiLine.
        /// </summary>
        internal InputBox CreateInputBoxR(bool isSingleLine = true)
        {
            Inputbox = new InputBox(isSingleLine);
            // Text weight is 400 in the basic state and 600 when focused.
            Inputbox.State.ChangeStatePropertyValueInternal(StateUtility.Basic, "TextWeight", "QuavilorOneUI_400");
            Inputbox.State.ChangeStatePropertyValueInternal(StateUtility.Focused, "TextWeight", "QuavilorOneUI_600");
            Inputbox.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Shared;
            Inputbox.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;

            AddToElementTree("1-2-2-2", Inputbox, "InputBox");
            AddToElementTree("1-2-2-2", Inputbox, "InputText");

            return Inputbox;
        }

        internal override void Destroy()
        {
            base.Destroy();

            InputBoxRootLayout = null;
            Inputbox = null;
            Label = null;
            AdditionalInfo = null;
            inputIcon = null;
            Layout122 = null;
        }

        internal ImageBox InputIcon
        {
            get
            {
                // Created once, and later reads return the same icon; it needs Layout122 set,
                // which holds from Initialize until Destroy.
                if (inputIcon == null)
                {
                    inputIcon = new ImageBox()
                    {
                        UnitSizeWidth = 6,
                        UnitSizeHeight = 6,
                        ScaleType = ImageBox.ScaleTypes.Fit,
                        PressedStateEnabled = true
                    };

                    AddToElementTree("1-2-2-1", inputIcon, "InputIcon");
                    // AddToFirst puts the icon at the start of the row.
                    Layout122.AddToFirst(inputIcon);
                }

                return inputIcon;
            }
        }

        internal void InitializeThemeColor(Component comp)
        {
            // A null component is left untouched.
            if (comp == null)
                return;

            comp.ThemeColor["InputTextColor"].ColorPreset = "CP_Info2100";
            comp.ThemeColor["HintTextColor"].ColorChip = "CC_Basic230";
            comp.ThemeColor["CursorColorInternal"].ColorChip = "CC_Basic2100";
        }

        private void Initialize()
        {
            ThemeBackgroundColorPreset = "CP_PlaneInputfield";

            uiplate = CreateUIPlate("RoundRect", true);
            uiplate.ThemeBackgroundPlaneColorPreset = null;
            uiplate.EnableInnerShadow = true;
            AddToElementTree("1-2-1", uiplate, "UIPlate");
            AddToElementTree("1-2-1", uiplate, "InputField");

            Layout122 = new Layout(LayoutTypes.FlexH);
            Layout122.LayoutParam.Rearrange = RearrangeRules.Off;
            Layout122.LayoutParam.Align = Aligns.CenterLeft;
            Layout122.LayoutParam.ItemGap = 2;
            // Extents uses start and end, so they map to left and right here; with the default
            // that gives 3, 3, 1, 1.
            Padding padding = new Padding()
            {
                Left = this.Padding.Start,
                Right = this.Padding.End,
                Top = this.Padding.Top,
                Bottom = this.Padding.Bottom
            };
            Layout122.LayoutParam.Padding = padding;
            AddToElementTree("1-2-2", Layout122, "InputBoxLayout");
            AddToElementTree("1-2-2", Layout122, "MainInfoArea");
        }
    }
}
