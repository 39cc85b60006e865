using Tizen.TV.FLUX;
using Tizen.TV.UIFW.UIConfig;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX.Component;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Base Preset class for all TextAreaPresets.
    /// </summary>
    public class TextAreaBasicPreset : PresetBase
    {
        /// @cond UIF_PRIVATE
        internal Layout RootLayout;

        /// @endcond

        /// @cond UIF_PRIVATE
        internal TextBox TruncateText;

        /// @endcond

        /// @cond UIF_PRIVATE
        internal ButtonBasicIcon MoreButton;

        /// @endcond

        /// @cond UIF_PRIVATE
        internal ScrollableText ScrollableText;

        /// @endcond

        /// @cond UIF_PRIVATE
        internal ScrollBar ScrollBar;

        /// @endcond

        /// @cond UIF_PRIVATE
        internal ScrollShadow ShadowTop;

        /// @endcond

        /// @cond UIF_PRIVATE
        internal ScrollShadow ShadowBottom;

        /// @endcond

        /// @cond UIF_PRIVATE
        internal virtual TextArea.ScrollTypes ScrollType { get; set; } = TextArea.ScrollTypes.Line;

        /// @endcond

        /// <summary>
        /// Constructor
        /// </summary>
        public TextAreaBasicPreset() : base()
        {
            // The root layout is created here so that subclass constructors, which run after this
            // one, can rely on RootLayout.
            Initialize();
        }

        /// @cond UIF_PRIVATE

        internal override void Destroy()
        {
            // The base teardown runs first, and only then are the references cleared.
            base.Destroy();

            RootLayout = null;
            TruncateText = null;
            MoreButton = null;
            ScrollableText = null;
            ScrollBar = null;
            ShadowTop = null;
            ShadowBottom = null;
        }

        /// @endcond

        /// @cond UIF_PRIVATE
        internal virtual void ScrollText(string direction)
        {
        }

        /// @endcond

        /// @cond UIF_PRIVATE

        internal virtual TextBox GetTextElement()
        {
            // The base returns null; presets without a text element must be handled by callers.
            return null;
        }

        /// @endcond

        /// @cond UIF_PRIVATE
        internal virtual string Text { get; set; }

        /// @endcond
        private void Initialize()
        {
            RootLayout = new Layout(LayoutTypes.FlexH);
            // Rearranging is off, so children stay in the order they were added.
            RootLayout.LayoutParam.Rearrange = RearrangeRules.Off;
            RootLayout.LayoutParam.Align = Aligns.CenterLeft;

            AddToElementTree("1", RootLayout, Constant.RootLayout);
        }
    }

    /// <summary>
    /// Base Preset class for all TextBoxPresets.
    /// </summary>
    public class TextBoxPreset : PresetBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public TextBoxPreset() : base()
        {
        }
    }

    /// <summary>
    /// Preset class for CTextBoxSingleLine01 basic preset.
    /// </summary>
    public class CTextBoxSingleLine01 : TextBoxPreset
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CTextBoxSingleLine01()
        {
        }
    }

    /// <summary>
    /// Preset class for CTextBoxMultiLine01 basic preset.
    /// </summary>
    public class CTextBoxMultiLine01 : TextBoxPreset
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CTextBoxMultiLine01()
        {
            // Change the 'MultiLine' property value of state style to specific state so that this preset and style are more consistent with the name.
            ComponentState.ChangeStatePropertyValue(StateUtility.StateAll, "MultiLine", true);
        }
    }
}
