/*
 * Checks that TV NUI controls built from named style attributes show the images and sizes those
 * styles give, before and after a state change. Each test gets attributes from a style, builds the
 * control and adds it to Window.Instance. It then reads the ResourceUrl of the control's first
 * child ImageView. The control is disposed in finally, so a failed assertion does not leave it in
 * the window for later tests.
 */
using System.Threading;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.NUI;
using Xunit;

namespace Tests.P114
{
    /// <summary>
    /// Controls made from the attributes their styles give, as a screen shows them.
    /// </summary>
    public class StyledControlTests
    {
        [Fact]
        public void LoadingTurnsThroughItsStyleFramesAsTheLoopTicks()
        {
            // The as cast gives null if the style hands back some other attribute type, so the
            // control would be built from null attributes.
            var attrs = LoadingStyle.Instance.GetAttr("C_Loading_WhiteSmall", new Size(100, 100), false, EnlargeType.TextOnly, false) as Loading.Attributes;
            var loading = new Loading(attrs);
            Window.Instance.Add(loading);
            try
            {
                // The first child holds the current animation frame, and the first assertion
                // expects frame 00.
                var image = (ImageView)loading.GetChildAt(0);
                Assert.EndsWith("loading_whites_00.png", image.ResourceUrl);
                // The frame only moves when the loop runs. Sleeping 40 ms first and then running
                // the pending loop work once is expected to move the frame from 00 to 01.
                Thread.Sleep(40);
                MainLoop.RunPending();
                Assert.EndsWith("loading_whites_01.png", image.ResourceUrl);
            }
            finally
            {
                loading.Dispose();
            }
        }

        [Fact]
        public void InputFieldShowsItsStyleBackgroundOfTheStateFocusPutsItIn()
        {
            var attrs = InputFieldStyle.Instance.GetAttr("C_InputField_White", new Size(600, 80), false, EnlargeType.TextOnly, false) as InputField.Attributes;
            // Auto change is turned off before focusing, because the test then expects the focus
            // background and not the background of any other state.
            var field = new InputField(false, attrs) { AutoChangeFocusedStateToSelectedState = false };
            Window.Instance.Add(field);
            try
            {
                var background = (ImageView)field.GetChildAt(0);
                Assert.EndsWith("c_inputfield_white_bg_normal.9.png", background.ResourceUrl);
                FocusManager.Instance.SetCurrentFocusView(field);
                Assert.EndsWith("c_inputfield_white_bg_focus.9.png", background.ResourceUrl);
                // The focused background is 616 wide for a field asked to be 600 wide, so the
                // background image is 16 wider than the control.
                Assert.Equal(616, background.Size.Width);
            }
            finally
            {
                // Focus is cleared before Dispose, so the next test does not start with this field
                // as the focused view.
                FocusManager.Instance.ClearFocus();
                field.Dispose();
            }
        }

        [Fact]
        public void TextItemShowsItsStyleBackgroundOfTheFocusState()
        {
            var attrs = new CTextItemWhiteSingleline01().GetStyleAttribute(new Size(600, 80), false, EnlargeType.TextOnly, false) as TextItem.Attributes;
            var item = new TextItem(attrs) { MainText = "Picture" };
            Window.Instance.Add(item);
            try
            {
                var background = (ImageView)item.GetChildAt(0);
                Assert.EndsWith("c_textitem_normal_transparentbg.png", background.ResourceUrl);
                // Setting StateFocused swaps the background directly, without the focus manager,
                // and setting it back to false restores the normal image.
                item.StateFocused = true;
                Assert.EndsWith("r_highlight_bg_focus.9.png", background.ResourceUrl);
                item.StateFocused = false;
                Assert.EndsWith("c_textitem_normal_transparentbg.png", background.ResourceUrl);
            }
            finally
            {
                item.Dispose();
            }
        }

        [Fact]
        public void ToastPopupTakesItsTextWidthAgainWhenNaturalWidthIsTurnedBackOn()
        {
            // No size is passed, so the toast's width comes from its text and the natural-width
            // setting.
            var attrs = ToastPopupStyle.Instance.GetAttr("C_PopupToast_White", null, false, EnlargeType.TextOnly, false) as ToastPopup.Attributes;
            var toast = new ToastPopup(attrs);
            Window.Instance.Add(toast);
            try
            {
                toast.Text = "The recording is saved to the USB storage device";
                toast.IsNaturalWidth = true;
                float natural = toast.Size.Width;
                // For this long text, the natural width must come out above 326.
                Assert.True(natural > 326);
                // Turning natural width off and on again must measure the same text to the same
                // width as the first time.
                toast.IsNaturalWidth = false;
                toast.IsNaturalWidth = true;
                Assert.Equal(natural, toast.Size.Width);
            }
            finally
            {
                toast.Dispose();
            }
        }
    }
}
