/*
 * Drives the library's two-state and multi-state controls with the Return key and checks what they
 * show and which events they raise. Each focus test puts a control in the window and gives it
 * focus through Focused, presses keys, then reads its Checked, index, label, icon or shown frame.
 * Events are collected into lists so that both the order and the count of reports are checked.
 * Every such test clears focus in finally, so a failed assertion does not leave focus on a control
 * that the next test in the shared collection would inherit.
 */
using System.Collections.Generic;
using System.IO;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX.Component;
using Xunit;
using static Tests.TestInput;

namespace Tests.P102
{
    [Collection("NUI focus")] // these tests move the one window's focus, so they run one at a time
    public class SelectionControlTests
    {
        public SelectionControlTests()
        {
            // Runs before every test, because xUnit builds a new instance of the class for each
            // test.
            ComponentEntry.Initialize();
        }

        /// <summary>
        /// Makes the component focusable, adds it to the window and gives it focus. It returns the
        /// same instance so the call can wrap a constructor or an Add argument.
        /// </summary>
        private static T Focused<T>(T component) where T : Component
        {
            component.Focusable = true;
            Window.Instance.Add(component);
            FocusManager.Instance.SetCurrentFocusView(component);
            return component;
        }

        // The frame a frame image box shows: its image view's picture, by file name.
        private static string Shown(FrameImageBox box)
        {
            // Takes the first child that is an ImageView but not itself a Component, so nested
            // components are skipped. For example, a ResourceUrl ending in i_img_switch_nf_25.png
            // gives "i_img_switch_nf_25". The method returns null when no such child exists.
            foreach (View child in box.Children)
            {
                if (child is ImageView image && !(child is Component))
                {
                    return Path.GetFileNameWithoutExtension(image.ResourceUrl);
                }
            }
            return null;
        }

        // 074's settings tile holds a Switch the same way: OK on the focused selection flips it.
        [Fact]
        public void ReturnTogglesACheckBoxBetweenItsImagesAndReportsEachChange()
        {
            // CommonFrames returns the path that the box's ResourceURL is compared against, one
            // for the unchecked image and one for the checked image.
            string off = CommonFrames("i_img_checkbox_unchecked", 1), on = CommonFrames("i_img_checkbox_checked", 1);
            var reported = new List<bool>();
            try
            {
                CheckBox box = Focused(new CheckBox());
                box.StateChangeEvent += (s, e) => reported.Add(e.CheckState);
                // A new box starts unchecked.
                Assert.Equal(off, box.ResourceURL);

                Press("Return");
                Assert.True(box.Checked);
                Assert.Equal(on, box.ResourceURL);
                Press("Return");
                Assert.False(box.Checked);
                Assert.Equal(off, box.ResourceURL);
                // One report for each press, in press order: checked first, then unchecked.
                Assert.Equal(new[] { true, false }, reported);
            }
            finally
            {
                // Clears focus even when an assertion fails, so the next test starts with no
                // focused view.
                FocusManager.Instance.ClearFocus();
            }
        }

        // Each plays its part of its frame sheet; stopped at its end it shows the on or off frame.
        [Fact]
        public void TheSwitchAndTheRadioPlayTheirOnAndOffFrames()
        {
            // The frame counts fix the names of the last frames: the switch sheet runs from _00 to
            // _50 and the radio sheet from _00 to _19.
            CommonFrames("i_img_switch_nf", 51);
            CommonFrames("i_img_radiobutton_nf", 20);
            try
            {
                Switch toggle = Focused(new Switch());
                Press("Return");
                // StopFinal ends the running animation on its last frame, so Shown reads where
                // this toggle's part of the sheet ends.
                toggle.Stop(FrameImageBox.EndActions.StopFinal);
                // Turning the switch on ends at frame 25, halfway through its 51 frames. Turning
                // it off ends at frame 50.
                Assert.Equal("i_img_switch_nf_25", Shown(toggle));
                Press("Return");
                toggle.Stop(FrameImageBox.EndActions.StopFinal);
                Assert.Equal("i_img_switch_nf_50", Shown(toggle));

                Radio radio = Focused(new Radio());
                Press("Return");
                radio.Stop(FrameImageBox.EndActions.StopFinal);
                // The radio's on part ends on its last frame, 19, and its off part returns to
                // frame 00.
                Assert.Equal("i_img_radiobutton_nf_19", Shown(radio));
                Press("Return");
                radio.Stop(FrameImageBox.EndActions.StopFinal);
                Assert.Equal("i_img_radiobutton_nf_00", Shown(radio));
            }
            finally
            {
                FocusManager.Instance.ClearFocus();
            }
        }

        [Fact]
        public void ADisabledSelectionSwallowsReturnWithoutToggling()
        {
            var reported = new List<bool>();
            // Counts the key events that reach the parent row. The handler returns false, so it
            // does not mark the key as consumed.
            int parentSaw = 0;
            try
            {
                Switch toggle = new Switch() { Disabled = true };
                toggle.StateChangeEvent += (s, e) => reported.Add(e.CheckState);
                Layout row = new Layout();
                row.KeyEvent += (s, e) => { parentSaw++; return false; };
                // Focused adds the switch to the window, and row.Add then places it under row.
                // Focus is set again once it sits there.
                row.Add(Focused(toggle));
                FocusManager.Instance.SetCurrentFocusView(toggle);

                // Feeds only the down state of Return, straight to the window.
                Window.Instance.FeedKey(new Key("Return", Key.StateType.Down));
                Assert.False(toggle.Checked);
                Assert.Empty(reported);
                // A parent count of 0 shows that the disabled switch consumed the key instead of
                // letting it reach the row.
                Assert.Equal(0, parentSaw);
            }
            finally
            {
                FocusManager.Instance.ClearFocus();
            }
        }

        // Every set of Checked replays the look, but only a change is reported.
        [Fact]
        public void CheckedSetByTheProgramIsReportedOnlyWhenItChanges()
        {
            var reported = new List<bool>();
            CheckBox box = new CheckBox();
            box.StateChangeEvent += (s, e) => reported.Add(e.CheckState);
            // Setting false on a box that is already unchecked reports nothing. The second true
            // reports nothing either, so only the real changes, true and then false, appear.
            box.Checked = false;
            box.Checked = true;
            box.Checked = true;
            box.Checked = false;
            Assert.Equal(new[] { true, false }, reported);
        }

        // One press (down and up) steps once: the press steps, its release raises no Execute.
        [Fact]
        public void ReturnStepsAToggleTextButtonThroughItsTextsAndWraps()
        {
            var reported = new List<int>();
            try
            {
                ButtonToggleText button = Focused(new ButtonToggleText());
                button.IndexChangedEvent += (s, e) => reported.Add(e.Index);
                // The list gives indexes 0 to 2, and the button starts on index 0, "Off".
                button.TextStringList = new List<string> { "Off", "On", "Auto" };
                TextBox label = (TextBox)button.GetElement("Label");
                Assert.Equal("Off", label.Text);

                Press("Return");
                Assert.Equal("On", label.Text);
                Press("Return");
                Press("Return");
                Assert.Equal("Off", label.Text);
                // Three presses step the index 1, 2 and then wrap to 0, and each step raises one
                // report.
                Assert.Equal(new[] { 1, 2, 0 }, reported);

                // With Disabled set, the next press leaves the label unchanged.
                button.Disabled = true;
                Press("Return");
                Assert.Equal("Off", label.Text);
            }
            finally
            {
                FocusManager.Instance.ClearFocus();
            }
        }

        [Fact]
        public void ReturnStepsAToggleIconButtonThroughItsIconsAndTooltips()
        {
            var reported = new List<int>();
            try
            {
                ButtonToggleIcon button = Focused(new ButtonToggleIcon());
                button.IndexChangedEvent += (s, e) => reported.Add(e.Index);
                // The icon list and the tooltip list are paired by index.
                button.ResourceURLList = new List<string> { "mute.png", "sound.png" };
                button.TooltipTextStringList = new List<string> { "Mute", "Sound" };
                // The tooltip starts with an empty label. Attaching it fills in the text for the
                // current index, "Mute".
                Tooltip tooltip = new Tooltip("C_TooltipSingleLine_01", "");
                button.AttachTooltip(tooltip);
                ImageBox icon = (ImageBox)button.GetElement("Icon");
                Assert.Equal("mute.png", icon.ResourceUrl);
                Assert.Equal("Mute", tooltip.Label);

                Press("Return");
                Assert.Equal("sound.png", icon.ResourceUrl);
                Assert.Equal("Sound", tooltip.Label);
                Press("Return");
                Assert.Equal("mute.png", icon.ResourceUrl);
                // Two entries wrap after two presses, giving the reports 1 and then 0.
                Assert.Equal(new[] { 1, 0 }, reported);
            }
            finally
            {
                FocusManager.Instance.ClearFocus();
            }
        }

        [Fact]
        public void AShorterIconListSetAfterTogglingShowsItsFirstIcon()
        {
            try
            {
                ButtonToggleIcon button = Focused(new ButtonToggleIcon());
                button.ResourceURLList = new List<string> { "mute.png", "sound.png" };
                // After this press the index is 1. The next list has only index 0, so the button
                // falls back to its first icon.
                Press("Return");
                button.ResourceURLList = new List<string> { "off.png" };
                Assert.Equal("off.png", ((ImageBox)button.GetElement("Icon")).ResourceUrl);
            }
            finally
            {
                FocusManager.Instance.ClearFocus();
            }
        }

        // 074's banner and close buttons act on the press themselves, the button passes it on.
        [Fact]
        public void ReturnOnABasicButtonReportsItsStateAndPassesTheKeyOn()
        {
            var states = new List<string>();
            int parentSaw = 0;
            try
            {
                // Unlike the other focus tests, the button is built first and then put inside a
                // parent row, so the test can see whether the key travels on to the row.
                ButtonBasicText button = new ButtonBasicText("C_ButtonBasicText_01") { Text = "Close" };
                Layout row = new Layout();
                row.KeyEvent += (s, e) => { parentSaw++; return false; };
                row.Add(Focused(button));
                FocusManager.Instance.SetCurrentFocusView(button);
                // Subscribed after focusing, so the states raised by getting focus are not
                // counted.
                button.StateChangedEvent += (s, e) => states.Add(e.StateName);
                Assert.Equal("Close", ((TextBox)button.GetElement("Label")).Text);

                Window.Instance.FeedKey(new Key("Return", Key.StateType.Down));
                // Return reports a single state, NormalFocused.
                Assert.Equal(new[] { StateUtility.NormalFocused }, states);
                // A count of 1 shows the key reached the parent row after the button handled it.
                Assert.Equal(1, parentSaw);
            }
            finally
            {
                FocusManager.Instance.ClearFocus();
            }
        }

        [Fact]
        public void AnIconButtonShowsItsIconAndItsTooltipWhileFocused()
        {
            try
            {
                ButtonBasicIcon button = new ButtonBasicIcon("C_ButtonBasicIcon_01") { IconResourceURL = "more.png" };
                Tooltip tooltip = new Tooltip("C_TooltipSingleLine_01", "More");
                button.AttachTooltip(tooltip);
                Assert.Equal("more.png", ((ImageBox)button.GetElement("Icon")).ResourceUrl);
                // The tooltip stays hidden until the button has focus.
                Assert.False(tooltip.Visibility);

                Focused(button);
                Assert.True(tooltip.Visibility);
                // Moving focus to another button hides the first button's tooltip.
                FocusManager.Instance.SetCurrentFocusView(Focused(new ButtonBasicText("C_ButtonBasicText_01")));
                Assert.False(tooltip.Visibility);
            }
            finally
            {
                FocusManager.Instance.ClearFocus();
            }
        }
    }
}
