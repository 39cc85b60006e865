/*
 * Builds a circular progress indicator preset: a frame layout holding a frame-image indicator,
 * plus a vertical text layout and a current-value label that are created only when first needed.
 * The constructor creates the root and the indicator and registers null placeholders at keys 1-2
 * and 1-2-1. The first read of CurrentValue builds TextLayout and the label and registers them
 * under those same keys. UpdateResource and GetSize map the size names Small, Medium and Large to
 * an image folder and a unit size.
 */
using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Tizen.TV.UIFW.UIConfig;
using Tizen.Uix.Tts;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// ProgressCircle 01
    /// </summary>
    public class CProgressCircle01 : PresetBase
    {
        /// <summary>
        /// RootLayout is the area where outputs related to the texts are comprehensively laid out.
        /// </summary>
        internal Layout RootLayout = null;

        /// <summary>
        /// FrameImageBox
        /// </summary>
        internal FrameImageBox Indicator = null;

        /// <summary>
        /// TextLayout
        /// </summary>
        internal Layout TextLayout = null;

        /// <summary>
        /// TextBox
        /// </summary>
        internal TextBox currentValue = null;

        /// <summary>
        /// CProgressCircle01 Constructor
        /// </summary>
        public CProgressCircle01()
        {
            Initialize();
        }

        /// <summary>
        /// <para lang="en">CurrentValue's Text Box</para>
        /// </summary>
        internal TextBox CurrentValue
        {
            get
            {
                // The text layout is built before the label because the label is added into
                // TextLayout. Both helpers return early if their element already exists, so
                // repeated reads build nothing new.
                if (currentValue == null)
                {
                    CreateTextLayout();
                    CreateCurrentValue();
                }
                return currentValue;
            }
        }

        /// <summary>
        /// Matching is exact and case-sensitive. Any other size name leaves the current folder
        /// unchanged, which is medium by default, and a null sizeType throws.
        /// </summary>
        internal void UpdateResource(string sizeType)
        {
            if (sizeType.Equals("Small"))
            {
                Indicator.FolderPath = ResourceUtility.GetCommonResourcePath("i_img_progresscircle_01_s");
            }
            else if (sizeType.Equals("Medium"))
            {
                Indicator.FolderPath = ResourceUtility.GetCommonResourcePath("i_img_progresscircle_01_m");
            }
            else if (sizeType.Equals("Large"))
            {
                Indicator.FolderPath = ResourceUtility.GetCommonResourcePath("i_img_progresscircle_01_l");
            }
        }

        /// <summary>
        /// <value lang="en">The size value corresponding to the size type.</value>
        /// <param name="sizeType">Size type</param>
        /// <returns>Size value</returns>
        /// </summary>
        internal int GetSize(string sizeType)
        {
            // Unknown size names fall through to 0. For example, GetSize("Large") returns 16,
            // while GetSize("large") returns 0 because Equals is case-sensitive.
            int size = 0;
            if (sizeType.Equals("Small"))
            {
                size = 6;
            }
            else if (sizeType.Equals("Medium"))
            {
                size = 11;
            }
            else if (sizeType.Equals("Large"))
            {
                size = 16;
            }

            return size;
        }

        internal override void Destroy()
        {
            // Elements
            RootLayout = null;
            Indicator = null;
            TextLayout = null;
            currentValue = null;
            base.Destroy();
        }

        /// <summary>
        /// TextLayout and CurrentValue are registered here with null elements; CreateTextLayout and
        /// CreateCurrentValue later register the real elements under the same keys.
        /// </summary>
        private void Initialize()
        {
            // Create Elements
            CreateRootLayout();
            CreateIndicator();
            AddToElementTree("1-2", null, "TextLayout");
            AddToElementTree("1-2-1", null, "CurrentValue");
        }

        private void CreateRootLayout()
        {
            RootLayout = new Layout(LayoutTypes.Frame);
            AddToElementTree("1", RootLayout, "RootLayout");
        }

        private void CreateIndicator()
        {
            // Starts with the medium image folder, the same one UpdateResource picks for Medium.
            Indicator = new FrameImageBox()
            {
                FolderPath = ResourceUtility.GetCommonResourcePath("i_img_progresscircle_01_m"),
                PressedStateEnabled = true,
            };
            StateUtility.UpdateDisabledOpacityValue(Indicator, Constant.OPACITY_DIM);
            // The same Indicator is registered under key 1-1 three times, with the names
            // ProgressCircle, Indicator and Track, so each of those names refers to this one image
            // box.
            AddToElementTree("1-1", Indicator, "ProgressCircle");
            AddToElementTree("1-1", Indicator, "Indicator");
            AddToElementTree("1-1", Indicator, "Track");
        }

        private void CreateTextLayout()
        {
            if (TextLayout != null)
            {
                // Do nothing
            }
            else
            {
                TextLayout = new Layout(LayoutTypes.FlexV);
                TextLayout.LayoutParam.Align = Aligns.Center;
                // This is a null-conditional add: after Destroy has cleared RootLayout, a new
                // TextLayout is still created but is not attached to anything.
                RootLayout?.Add(TextLayout);
                AddToElementTree("1-2", TextLayout, "TextLayout");
            }
        }

        private void CreateCurrentValue()
        {
            if (currentValue != null)
            {
                // Do nothing
            }
            else
            {
                currentValue = new TextBox("C_TextBoxSingleLine_01")
                {
                    UnitSizeHeight = 6,
                    PointSize = Constant.T28,
                    HorizontalAlign = HorizontalAlignment.Center,
                    TextWeight = "QuavilorOneUI_600",
                    PressedStateEnabled = true,
                };
                // The label is added to TextLayout before its width policy is set, and MatchParent
                // then makes it as wide as that layout.
                TextLayout?.Add(currentValue);
                currentValue.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
                StateUtility.UpdateDisabledOpacityValue(currentValue, Constant.OPACITY_DIM);

                currentValue.ThemeColor["CurrentLabelTextColorInternal"].ColorChip = "CC_Basic1100";
                AddToElementTree("1-2-1", currentValue, "CurrentValue");
            }
        }
    }
}
