/*
 * Builds a text-area preset whose text scrolls instead of truncating. A ScrollableText at key
 * "1-1" holds the text, with top and bottom ScrollShadow elements beneath it at "1-1-1" and
 * "1-1-2". A vertical ScrollBar with range 0 to 100 sits beside it at "1-2". The overrides pass
 * text access, the scroll type and ScrollText moves to the ScrollableText, and each becomes a
 * no-op or a default result when it is null.
 */
using Tizen.TV.FLUX;
using Tizen.TV.UIFW.UIConfig;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX.Component;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Preset class for CTextArea02 basic preset.
    /// </summary>
    public class CTextArea02 : TextAreaBasicPreset
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CTextArea02()
        {
            Initialize();
        }

        /// @cond UIF_PRIVATE
        internal override void ScrollText(string direction)
        {
            // The direction string goes unchanged to ScrollableText.Move, and nothing happens when
            // ScrollableText is null.
            ScrollableText?.Move(direction);
        }

        /// @endcond

        /// @cond UIF_PRIVATE
        internal override TextBox GetTextElement()
        {
            // Returns the inner TextBox of the ScrollableText rather than the ScrollableText
            // itself, or null when it is absent.
            return ScrollableText?.GetTextBox();
        }

        /// @endcond

        /// @cond UIF_PRIVATE
        internal override string Text
        {
            get
            {
                return ScrollableText?.Text;
            }
            set
            {
                if (ScrollableText != null)
                {
                    ScrollableText.Text = value;
                }
            }
        }

        /// @endcond

        /// @cond UIF_PRIVATE
        internal override TextArea.ScrollTypes ScrollType
        {
            get
            {
                // Converts through int, so the result is the enum value 0 of TextArea.ScrollTypes
                // when ScrollableText is null. Otherwise the numeric value is carried across, so
                // both enums must keep matching numbers.
                return (TextArea.ScrollTypes)(ScrollableText != null ? (int)ScrollableText.ScrollType : 0);
            }

            set
            {
                if (ScrollableText != null)
                {
                    ScrollableText.ScrollType = (ScrollableText.ScrollTypes)value;
                }
            }
        }

        /// @endcond

        private void Initialize()
        {
            RootLayout.LayoutParam.ItemGap = 0;

            ScrollableText = new ScrollableText()
            {
                UnitPadding = new Tizen.NUI.Extents(2, 2, 2, 2),
            };

            ScrollableText.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Shared;
            ScrollableText.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            AddToElementTree("1-1", ScrollableText, Constant.ScrollableText);
            AddToElementTree("1-1", ScrollableText, Constant.Text);

            #region SubComponent

            ShadowTop = new ScrollShadow(ScrollShadow.Types.Top);
            AddToElementTree("1-1-1", ShadowTop, Constant.TopShadow);
            AddToElementTree("1-1-1", ShadowTop, Constant.ScrollShadowTop);

            ShadowBottom = new ScrollShadow(ScrollShadow.Types.Bottom);
            AddToElementTree("1-1-2", ShadowBottom, Constant.BottomShadow);
            AddToElementTree("1-1-2", ShadowBottom, Constant.ScrollShadowBottom);

            ScrollBar = new ScrollBar("C_ScrollBarV_01" /* ScrollBarV01 */)
            {
                MinValue = 0,
                MaxValue = 100,
                UnitSizeWidth = 1,
                CurrentValue = 0,
            };
            ScrollBar.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            AddToElementTree("1-2", ScrollBar, Constant.ScrollBar);
            AddToElementTree("1-2", ScrollBar, Constant.More);

            #endregion SubComponent
        }
    }
}
