/*
 * Builds the element tree for a wide horizontal progress bar preset: a flex row holding a
 * current-value label, the bar itself and a total-value label. The constructor runs Initialize,
 * which creates the row and then calls the virtual CreateElements, so a subclass override can
 * replace the three children while keeping the row. Each element is registered with
 * AddToElementTree under a dash-separated key and a name. Destroy drops the references before
 * handing over to the base.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Tizen.TV.UIFW.UIConfig;
using Tizen.Uix.Tts;
using Tizen.NUI.Components;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// ProgressBar Wide 01
    /// </summary>
    public class CProgressBarWide01 : PresetBase
    {
        /// <summary>
        /// RootLayout is the area where outputs related to the texts are comprehensively laid out.
        /// </summary>
        internal Layout RootLayout = null;

        /// <summary>
        /// ProgressBar
        /// </summary>
        internal ProgressBar ProgressBar = null;

        /// <summary>
        /// Returns the value of the current portion in the ProgressBar with a specific color before the split.
        /// </summary>
        internal TextBox CurrentValue = null;

        /// <summary>
        /// Returns the total value of the ProgressBar
        /// </summary>
        internal TextBox TotalValue = null;

        /// <summary>
        /// CProgressBarWide01 Constructor
        /// </summary>
        public CProgressBarWide01()
        {
            Initialize();
        }

        /// <summary>
        /// Builds the row first so that CreateElements, and any override of it, finds RootLayout
        /// already in place; ItemGap 2 spaces the children and CenterLeft aligns them.
        /// </summary>
        private void Initialize()
        {
            // RootLayout
            RootLayout = new Layout(LayoutTypes.FlexH);
            RootLayout.LayoutParam.ItemGap = 2;
            RootLayout.LayoutParam.Rearrange = RearrangeRules.Off;
            RootLayout.LayoutParam.Align = Aligns.CenterLeft;
            RootLayout.LayoutParam.EnableRTL = false;
            AddToElementTree("1", RootLayout, "RootLayout");

            CreateElements();
        }

        /// <summary>
        /// Virtual so a subclass can swap the children. Because Initialize calls it from the base
        /// constructor, an override runs before the subclass constructor body and cannot rely on
        /// fields that body sets.
        /// </summary>
        internal virtual void CreateElements()
        {
            // CurrentValue
            CurrentValue = new TextBox("C_TextBoxSingleLine_01")
            {
                HorizontalAlign = HorizontalAlignment.End,
                VerticalAlign = VerticalAlignment.Center,
                UnitSizeWidth = 17,
                PointSize = Constant.T28,
                TextWeight = "QuavilorOneUI_600",
            };
            // Both labels share the same style and 17-unit reserved width, and both are dimmed by
            // the same opacity constant when disabled; CurrentValue aligns its text to the end and
            // TotalValue to the beginning.
            StateUtility.UpdateDisabledOpacityValue(CurrentValue, Constant.OPACITY_DIM);
            CurrentValue.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            CurrentValue.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            CurrentValue.ThemeColor["TextColor"].ColorChip = "CC_Basic180";
            // Starts hidden, and nothing in this class shows it.
            CurrentValue.Hide();
            AddToElementTree("1-1", CurrentValue, "CurrentValue");

            //ProgressBar
            ProgressBar = new ProgressBar()
            {
                UnitSizeHeight = 1,
            };
            // A shared width lets the bar fill the space left between the two reserved-width
            // labels.
            ProgressBar.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Shared;
            AddToElementTree("1-2", ProgressBar, "ProgressBar");
            
            // TotalValue
            TotalValue = new TextBox("C_TextBoxSingleLine_01")
            {
                HorizontalAlign = HorizontalAlignment.Begin,
                VerticalAlign = VerticalAlignment.Center,
                UnitSizeWidth = 17,
                PointSize = Constant.T28,
                TextWeight = "QuavilorOneUI_600",
            };
            StateUtility.UpdateDisabledOpacityValue(TotalValue, Constant.OPACITY_DIM);
            TotalValue.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            TotalValue.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            TotalValue.ThemeColor["TextColor"].ColorChip = "CC_Basic180";
            TotalValue.Hide();
            AddToElementTree("1-3", TotalValue, "TotalValue");
        }

        /// <summary>
        /// Clears the element references before base.Destroy; after this the fields are null.
        /// </summary>
        internal override void Destroy()
        {
            // Elements
            RootLayout = null;
            ProgressBar = null;
            CurrentValue = null;
            TotalValue = null;
            base.Destroy();
        }
    }
}
