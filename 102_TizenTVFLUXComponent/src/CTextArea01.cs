/*
 * Builds a text-area preset with one truncating multi-line text box next to a 9-by-9 "more" icon
 * button. Both sit under the root layout that the TextAreaBasicPreset constructor registers at key
 * "1". That constructor runs first, so RootLayout already exists when Initialize adds the text at
 * "1-1" and the button at "1-2". GetTextElement and Text then send all text access to that one
 * TruncateText box.
 */
using Tizen.TV.FLUX;
using Tizen.TV.UIFW.UIConfig;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX.Component;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Preset class for CTextArea01 basic preset.
    /// </summary>
    public class CTextArea01 : TextAreaBasicPreset
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CTextArea01()
        {
            Initialize();
        }

        /// @cond UIF_PRIVATE
        internal override TextBox GetTextElement()
        {
            return TruncateText;
        }

        /// @endcond

        /// @cond UIF_PRIVATE
        internal override string Text
        {
            get
            {
                // Yields null once Destroy has cleared TruncateText, and the setter drops the
                // value in that case.
                return TruncateText?.Text;
            }
            set
            {
                if (TruncateText != null)
                {
                    TruncateText.Text = value;
                }
            }
        }

        /// @endcond

        private void Initialize()
        {
            if (RootLayout != null)
            {
                // Sets a gap of 1 between the text box and the button that Initialize adds below.
                RootLayout.LayoutParam.ItemGap = 1;
            }

            #region Text

            TruncateText = CreateTextBox("C_TextBoxMultiLine_01", "CP_Info1100" /* Info1100 */, Constant.T32, Tizen.NUI.HorizontalAlignment.Begin);
            TruncateText.VerticalAlign = Tizen.NUI.VerticalAlignment.Center;
            TruncateText.OverflowOption = 1;
            TruncateText.UnitPadding = new Tizen.NUI.Extents(2, 2, 2, 2);
            TruncateText.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Shared;
            TruncateText.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            AddToElementTree("1-1", TruncateText, Constant.Text);

            #endregion Text

            #region Button

            MoreButton = new ButtonBasicIcon("C_ButtonBasicIcon_01" /* ButtonBasicIcon01 */, null)
            {
                UnitSizeWidth = 9,
                UnitSizeHeight = 9,
                IconResourceURL = ResourceUtility.GetCommonResourcePath("i_icon_function_more"),
            };
            MoreButton.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            MoreButton.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
            // The button is registered at the same key "1-2" twice, under Constant.Button and
            // under Constant.More.
            AddToElementTree("1-2", MoreButton, Constant.Button);
            AddToElementTree("1-2", MoreButton, Constant.More);

            #endregion Button
        }
    }
}
