/*
 * Builds TV controls from named style attributes, adds them to the window, focuses them through
 * the focus manager and presses remote keys on them. The tests check radio-group selection, popup
 * button clicks and focus events, button state changes, and 12-hour display in the time picker.
 * Each test clears focus and disposes its controls in a finally block, so a failed assertion does
 * not leave a focused control on the shared window for the next test.
 */
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.TV.NUI;
using Xunit;
using static Tests.TestInput;

namespace Tests.P114
{
    /// <summary>
    /// The TV controls as a screen joins them: made from their styles' attributes, put on the
    /// window, focused through the focus manager and driven with the remote's keys.
    /// </summary>
    public class ControlTests
    {
        /// <summary>
        /// Each radio joins the group before it goes on the window. The test expects the group to
        /// number its members in the order they were added, so the third one added has Index 2.
        /// </summary>
        private static RadioButton NewRadio(RadioButtonGroup group)
        {
            // The as-cast yields null if the style returns attributes of another type, and the
            // constructor then receives null.
            var attrs = RadioButtonStyle.Instance.GetAttr("C_RadioButton_WhiteText", new Size(400, 80), false, EnlargeType.TextOnly, false) as RadioButton.Attributes;
            var radio = new RadioButton(attrs);
            group.Add(radio);
            Window.Instance.Add(radio);
            return radio;
        }

        [Fact]
        public void RadioGroupSelectsOneAndDeselectsTheRest()
        {
            var group = new RadioButtonGroup();
            RadioButton first = NewRadio(group), second = NewRadio(group), third = NewRadio(group);
            try
            {
                FocusManager.Instance.SetCurrentFocusView(first);
                // Return on the focused radio checks it.
                Press("Return");
                Assert.True(first.CheckState);

                FocusManager.Instance.SetCurrentFocusView(third);
                Press("Return");
                // Checking the third radio unchecks the first. The second was never pressed and
                // stays unchecked, so exactly one radio is checked.
                Assert.Equal(new[] { false, false, true }, new[] { first.CheckState, second.CheckState, third.CheckState });
                Assert.Equal(2, third.Index);
            }
            finally
            {
                FocusManager.Instance.ClearFocus();
                first.Dispose(); second.Dispose(); third.Dispose();
            }
        }

        [Fact]
        public void PopupButtonsRaiseTheirEventsAsFocusMovesAlongThem()
        {
            var attrs = PopupStyle.Instance.GetAttr("C_PopupBasic_WhiteBottom", null, false, EnlargeType.TextOnly, false) as Popup.Attributes;
            // ButtonCount is set in the initializer so that buttons 0 and 1 exist before their
            // texts are set.
            var popup = new Popup(attrs) { ButtonCount = 2 };
            popup.SetButtonText(0, "Cancel");
            popup.SetButtonText(1, "OK");
            var clicked = new List<int>();
            var focused = new List<(int, int)>();
            popup.PopupEvent += (s, e) => clicked.Add(e.ButtonIndex);
            popup.FocusChangedEvent += (s, e) => focused.Add((e.FromIndex, e.ToIndex));
            Window.Instance.Add(popup);
            FocusManager.Instance.SetCustomAlgorithm(null); // a FLUX test's ComponentEntry may have left its focus search on
            try
            {
                // Focusing the popup moves focus onto its first button. This is reported as a move
                // from -1, meaning no button, to 0.
                FocusManager.Instance.SetCurrentFocusView(popup);
                Press("Return");
                // Return has clicked button 0. Right now moves focus to 1, the next Return clicks
                // 1, and the final Right at the last button changes nothing. That leaves two
                // clicks, two focus changes, and FocusedButtonIndex still at 1.
                Press("Right");
                Press("Return");
                Press("Right");

                Assert.Equal(new[] { 0, 1 }, clicked);
                Assert.Equal(new[] { (-1, 0), (0, 1) }, focused);
                Assert.Equal(1, popup.FocusedButtonIndex);
            }
            finally
            {
                FocusManager.Instance.ClearFocus();
                popup.Dispose();
            }
        }

        [Fact]
        public void ButtonStateFollowsFocusAndClicksOnlyWhenEnabled()
        {
            var attrs = ButtonStyle.Instance.GetAttr("C_ButtonBasic_WhiteText", new Size(300, 60), false, EnlargeType.TextOnly, false) as Button.Attributes;
            var button = new Button(attrs) { Text = "OK" };
            var other = new Button(attrs);
            int clicks = 0;
            button.ClickedEvent += (s, e) => clicks++;
            Window.Instance.Add(button);
            Window.Instance.Add(other);
            try
            {
                // Without focus the button is Normal, and focusing it makes it Focused, where
                // Return raises one click.
                Assert.Equal(Button.States.Normal, button.CurrentState);
                FocusManager.Instance.SetCurrentFocusView(button);
                Assert.Equal(Button.States.Focused, button.CurrentState);
                Press("Return");
                Assert.Equal(1, clicks);

                // Disabling a focused button gives Disabled_focused. In that state Return raises
                // no click, so the count stays at 1.
                button.StateEnable = false;
                Assert.Equal(Button.States.Disabled_focused, button.CurrentState);
                Press("Return");
                Assert.Equal(1, clicks);

                // Moving focus away while disabled gives Disabled. Enabling again without focus
                // returns the button to Normal, not Focused.
                FocusManager.Instance.SetCurrentFocusView(other);
                Assert.Equal(Button.States.Disabled, button.CurrentState);
                button.StateEnable = true;
                Assert.Equal(Button.States.Normal, button.CurrentState);
            }
            finally
            {
                FocusManager.Instance.ClearFocus();
                button.Dispose();
                other.Dispose();
            }
        }

        [Fact]
        public void TimePickerShowsNoonAsPmAndMidnightAsTwelveAm()
        {
            var attrs = PickerStyle.Instance.GetAttr("C_TimePicker_White", null, false, EnlargeType.TextOnly, false) as Picker.Attributes;
            // PmHourMinute shows hours on a 12-hour clock. The 12:30 picker gives PmAm 1 with hour
            // 12, and the 00:05 picker gives PmAm 0 with hour 12 rather than 0.
            var noon = new Picker(attrs, new System.DateTime(2024, 5, 1, 12, 30, 0), Picker.Format.PmHourMinute);
            var midnight = new Picker(attrs, new System.DateTime(2024, 5, 1, 0, 5, 0), Picker.Format.PmHourMinute);
            Assert.Equal((1, 12), (noon.PmAm, noon.Hour));
            Assert.Equal((0, 12), (midnight.PmAm, midnight.Hour));
            noon.Dispose();
            midnight.Dispose();
        }
    }
}
