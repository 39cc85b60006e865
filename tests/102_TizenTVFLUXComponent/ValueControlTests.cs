/*
 * Drives the value controls with arrow, digit, Return and Back keys and checks their values,
 * focused parts, shown frames and event order. Each keyboard test focuses the control inside a
 * parent through Focus, presses keys, and compares the current value and the collected event lists
 * with numbers traced from the control's range and step. The progress tests need no focus: they
 * lay out the controls once, or set values directly, and then read the indicator's size or frame.
 * Keyboard tests clear focus in finally, because the whole collection shares the one window.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX.Component;
using Xunit;
using static Tests.TestInput;

namespace Tests.P102
{
    [Collection("NUI focus")] // these tests move the one window's focus, so they run one at a time
    public class ValueControlTests
    {
        // The controls are built through 102's presets; the handle, progress circle and step indicator
        // show frames by index, so their common frame folders get 61 (one png per frame).
        public ValueControlTests()
        {
            // Called for every test, because xUnit builds a new instance of the class for each
            // test.
            ComponentEntry.Initialize();
            foreach (string name in new[] { "i_img_handle_nf", "i_img_progresscircle_01_m", "i_img_stepindicator_checked" })
            {
                CommonFrames(name, 61);
            }
        }

        // Focuses a control (in a parent, as on a screen) so that the window's keys reach it.
        private static void Focus(View view)
        {
            // A view that is already inside a layout keeps its parent. Only a loose view gets a
            // new Layout, which nothing else refers to.
            if (view.Parent == null)
            {
                new Layout().Add(view);
            }
            view.Focusable = true;
            FocusManager.Instance.SetCurrentFocusView(view);
        }

        [Fact]
        public void LeftAndRightMoveAHorizontalSlidersValueByItsStepWithinItsRange()
        {
            // The range is 0 to 10 with step 3, starting at 8.
            BasicSliderH slider = new BasicSliderH("C_BasicSliderH_01") { MinValue = 0, MaxValue = 10, Step = 3, CurrentValue = 8 };
            List<int> changes = new List<int>();
            slider.ValueChangedEvent += (s, e) => changes.Add(e.CurrentValue);
            Focus(slider);
            try
            {
                Press("Right");
                Press("Right");
                Press("Left");
                // Right takes 8 up to 10, capped at the maximum instead of 11. The second Right
                // cannot move past 10 and reports nothing. Left goes down to 7, so only 10 and 7
                // are reported.
                Assert.Equal(7, slider.CurrentValue);
                Assert.Equal(new[] { 10, 7 }, changes);

                BasicSliderV vertical = new BasicSliderV("C_BasicSliderV_01") { MinValue = 0, MaxValue = 10, Step = 3, CurrentValue = 2 };
                Focus(vertical);
                Press("Down");
                Press("Down");
                Press("Up");
                // On the vertical slider Down lowers the value: 2 is capped at 0, the second Down
                // stays at 0, and Up gives 3.
                Assert.Equal(3, vertical.CurrentValue);
            }
            finally
            {
                FocusManager.Instance.ClearFocus();
            }
        }

        [Fact]
        public void ASlidersKeyChangesAreNotReportedAsTouches()
        {
            BasicSliderH slider = new BasicSliderH("C_BasicSliderH_01") { MinValue = 0, MaxValue = 10, Step = 1, CurrentValue = 5 };
            BasicSliderV vertical = new BasicSliderV("C_BasicSliderV_01") { MinValue = 0, MaxValue = 10, Step = 1, CurrentValue = 5 };
            List<bool> touches = new List<bool>();
            slider.ValueChangedEvent += (s, e) => touches.Add(e.IsTouchEvent);
            vertical.ValueChangedEvent += (s, e) => touches.Add(e.IsTouchEvent);
            try
            {
                Focus(slider);
                Press("Right");
                Focus(vertical);
                Press("Up");
                // Values changed by keys report IsTouchEvent as false on both orientations.
                Assert.Equal(new[] { false, false }, touches);
            }
            finally
            {
                FocusManager.Instance.ClearFocus();
            }
        }

        [Fact]
        public void UpAndDownStepASpinControlAndStopAtItsEnds()
        {
            SpinControlV spin = new SpinControlV("C_SpinControlV_01") { MinValue = 1, MaxValue = 3, CurrentValue = 2 };
            List<int> changes = new List<int>();
            spin.ValueChangedEvent += (s, e) => changes.Add(e.CurrentValue);
            Focus(spin);
            try
            {
                Press("Up");
                Press("Up");
                Press("Down");
                // Up goes from 2 to 3. The second Up stops at the maximum 3 and reports nothing.
                // Down returns to 2.
                Assert.Equal(2, spin.CurrentValue);
                Assert.Equal(new[] { 3, 2 }, changes);

                SpinControlH horizontal = new SpinControlH("C_SpinControlH_01") { MinValue = 1, MaxValue = 3, CurrentValue = 2 };
                Focus(horizontal);
                Press("Right");
                Press("Up");
                // The horizontal spin reaches 3, its maximum, so the second press cannot take it
                // further.
                Assert.Equal(3, horizontal.CurrentValue);
            }
            finally
            {
                FocusManager.Instance.ClearFocus();
            }
        }

        [Fact]
        public void ADatePickerKeepsTheDayValidForTheMonth()
        {
            DatePicker picker = new DatePicker("P_DatePicker_01") { Year = 2023, Month = 1, Day = 31 };
            Focus(picker);
            try
            {
                Press("Right");
                Press("Up");
                // The month goes from January to February. Day 31 does not exist in February 2023,
                // so it becomes 28, the last day of that month.
                Assert.Equal(new DateTime(2023, 2, 28), new DateTime(picker.Year, picker.Month, picker.Day));
            }
            finally
            {
                FocusManager.Instance.ClearFocus();
            }
        }

        [Fact]
        public void ADatePickerKeepsItsDateWithinItsMaximum()
        {
            DatePicker picker = new DatePicker("P_DatePicker_01") { Year = 2023, Month = 5, Day = 10 };
            // Setting a maximum below the current date moves the date onto the maximum right away,
            // from 10 May to 1 March.
            picker.MaxDate = new DateTime(2023, 3, 1);
            Assert.Equal(new DateTime(2023, 3, 1), new DateTime(picker.Year, picker.Month, picker.Day));
            Focus(picker);
            try
            {
                Press("Up");
                // Up cannot raise the date past MaxDate.
                Assert.Equal(new DateTime(2023, 3, 1), new DateTime(picker.Year, picker.Month, picker.Day));
            }
            finally
            {
                FocusManager.Instance.ClearFocus();
            }
        }

        [Fact]
        public void UpAndDownOnABasicPickerWrapTheFocusedSpinAndLeftRightChooseTheSpin()
        {
            // Two spin controls, joined by ":".
            BasicPicker picker = new BasicPicker("P_BasicPicker_01", 2, ":");
            picker.GetSpinControl(1).MaxValue = 2;
            picker.GetSpinControl(1).CurrentValue = 2;
            List<SpinControlEventArgs> events = new List<SpinControlEventArgs>();
            picker.SpinControlEvent += (s, e) => events.Add(e);
            Focus(picker);
            try
            {
                Press("Right");
                Press("Up");
                // Right moves focus to spin 1. Up goes past its maximum 2 and wraps to 0.
                Assert.Equal(0, picker.GetSpinControl(1).CurrentValue);
                Press("Left");
                Press("Down");
                // Down on spin 0 wraps it round to 9999.
                Assert.Equal(9999, picker.GetSpinControl(0).CurrentValue);
                // Focusing the picker reports FocusChanged for spin 0 first. After that each Left
                // or Right reports its new spin before that spin's ValueChanged.
                Assert.Equal(new[] { "FocusChanged0", "FocusChanged1", "ValueChanged1", "FocusChanged0", "ValueChanged0" }, events.ConvertAll(e => e.EventType.ToString() + e.SpinControlIndex));
            }
            finally
            {
                FocusManager.Instance.ClearFocus();
            }
        }

        [Fact]
        public void ATimePickerWrapsTheHourAndReportsTheTimeOfDay()
        {
            TimePicker picker = new TimePicker("P_TimePicker_01") { Hour = 12, Minute = 30, AMPM = "PM" };
            List<DateTime> reported = new List<DateTime>();
            // Only ValueChanged events are recorded, each with the picker's time as a DateTime.
            picker.SpinControlEvent += (s, e) => { if (e.EventType == EventTypes.ValueChanged) reported.Add(e.CurrentDateTime); };
            Focus(picker);
            try
            {
                Press("Right");
                Press("Up");
                Press("Left");
                Press("Up");
                // The reported hours use the 24-hour clock: 13 for 1 PM, then 1 once the hour
                // wraps. After the wrap AMPM reads "AM".
                Assert.Equal(new[] { 13, 1 }, reported.ConvertAll(t => t.Hour));
                Assert.Equal("AM", picker.AMPM);
            }
            finally
            {
                FocusManager.Instance.ClearFocus();
            }
        }

        [Fact]
        public void AProgressBarsIndicatorFollowsItsValue()
        {
            // as the apps do: the range and value, then the layout
            ProgressBarStack stack = new ProgressBarStack("C_ProgressBarStack_01") { MinValue = 0, MaxValue = 200, CurrentValue = 50, UnitSizeWidth = 100, UnitSizeHeight = 10 };
            // The constructor gives 150 in a range of 0 to 200. The later 250 lies outside the
            // range and is ignored rather than capped, so the value stays 150.
            ProgressBarWide wide = new ProgressBarWide("C_ProgressBarWide_01") { MinValue = 0, MaxValue = 200, CurrentValue = 150, UnitSizeWidth = 100, UnitSizeHeight = 10 };
            wide.CurrentValue = 250;
            foreach (Component progress in new Component[] { stack, wide })
            {
                Window.Instance.Add(progress);
                // Each bar is attached only long enough to lay it out, then detached so the window
                // stays empty for other tests.
                progress.UpdateLayout();
                progress.Unparent();
            }

            ProgressBar stackBar = (ProgressBar)stack.GetElement("ProgressBar");
            ProgressBar wideBar = (ProgressBar)wide.GetElement("ProgressBar");
            Assert.True(stackBar.SizeWidth > 0);
            // 50 of 200 makes the indicator a quarter of the bar's width.
            Assert.Equal(stackBar.SizeWidth / 4, stackBar.indicator.SizeWidth);
            Assert.Equal(150, wide.CurrentValue);
            // 150 of 200 makes the indicator three quarters of the bar's width.
            Assert.Equal(wideBar.SizeWidth * 3 / 4, wideBar.indicator.SizeWidth);
        }

        [Fact]
        public void AProgressCircleShowsTheFrameOfItsPercentage()
        {
            ProgressCircle circle = new ProgressCircle("C_ProgressCircle_01") { CurrentValue = 40 };
            // 101 lies outside the percentage range, so the value stays 40.
            circle.CurrentValue = 101;

            Assert.Equal(40, circle.CurrentValue);
            // A value of 40 shows frame index 39, one below the percentage.
            Assert.Equal(39, ((FrameImageBox)circle.GetElement("Indicator")).CurrentFrameIndex);
        }

        [Fact]
        public void AManualPlaybackSliderMovesItsHandleAndCommitsOnReturnOrDropsOnBack()
        {
            // The second argument, true, puts the slider in manual mode. In this mode the handle
            // moves without changing CurrentValue until Return.
            PlaybackSlider slider = new PlaybackSlider("C_PlaybackSlider_01", true) { MinValue = 0, MaxValue = 100, Step = 10, CurrentValue = 50 };
            List<int> handle = new List<int>();
            List<int> committed = new List<int>();
            slider.HandleValueChangedEvent += (s, v) => handle.Add(v);
            slider.ValueChangedEvent += (s, e) => committed.Add(e.CurrentValue);
            Focus(slider);
            try
            {
                Press("Right");
                Press("Right");
                // Two Rights move the handle to 60 and then 70, but the value is still 50.
                Assert.Equal(50, slider.CurrentValue);
                Press("Return");
                // Return commits the handle's 70 and raises the only ValueChanged.
                Assert.Equal(70, slider.CurrentValue);
                Press("Left");
                Press("XF86Back");
                Press("Right");
                // Left moves the handle to 60. Back drops the move and puts the handle back at the
                // committed 70, and Right then moves it to 80. None of these change the committed
                // value.
                Assert.Equal(new[] { 60, 70, 60, 70, 80 }, handle);
                Assert.Equal(new[] { 70 }, committed);
                Assert.Equal(70, slider.CurrentValue);
            }
            finally
            {
                FocusManager.Instance.ClearFocus();
            }
        }

        [Fact]
        public void LeftAndRightMoveAStepIndicatorToThePreviousAndNextStepAndHideTheArrowAtTheEnd()
        {
            StepIndicator indicator = new StepIndicator("C_StepIndicator_01") { TotalStep = 3 };
            Focus(indicator);
            try
            {
                Press("Right");
                Press("Right");
                Press("Right");
                // The third Right cannot go past the last step, 2, the highest index when there
                // are three steps.
                Assert.Equal(2, indicator.CurrentStep);
                // At the last step the right arrow is hidden, with opacity 0, and the left arrow
                // is shown.
                Assert.Equal(0f, indicator.GetElement("ArrowR").Opacity);
                Assert.Equal(1f, indicator.GetElement("ArrowL").Opacity);
                Press("Left");
                Assert.Equal(1, indicator.CurrentStep);
            }
            finally
            {
                FocusManager.Instance.ClearFocus();
            }
        }

        [Fact]
        public void LeftAndRightMoveAPaginationAndWrapWhenItLoops()
        {
            Pagination pagination = new Pagination("C_Pagination_01") { TotalStep = 3, CurrentStep = 0 };
            Focus(pagination);
            try
            {
                Press("Left");
                // Without looping, Left at step 0 stays at 0.
                Assert.Equal(0, pagination.CurrentStep);
                pagination.EnableLooping = true;
                Press("Left");
                // With looping, Left from 0 wraps to the last step, 2, and Right from 2 wraps back
                // to 0.
                Assert.Equal(2, pagination.CurrentStep);
                Press("Right");
                Assert.Equal(0, pagination.CurrentStep);
            }
            finally
            {
                FocusManager.Instance.ClearFocus();
            }
        }

        [Fact]
        public void TypedDigitsBuildASpinsValueAndRestartWhenTheyPassTheMaximum()
        {
            // The range is 10 to 30, starting at 20, with digit keys turned on.
            SpinControlV spin = new SpinControlV("C_SpinControlV_01") { MinValue = 10, MaxValue = 30, CurrentValue = 20, AutoProcessNumberKeyEnabled = true };
            Focus(spin);
            try
            {
                Press("1");
                // A single 1 is below the minimum 10, so the value stays 20 while the entry waits
                // for more digits.
                Assert.Equal(20, spin.CurrentValue);
                Press("5");
                // 1 followed by 5 makes 15.
                Assert.Equal(15, spin.CurrentValue);
                Press("4");
                Press("2");
                // 154 passes 30, so typing restarts from 4, and 42 restarts again from 2. Neither
                // entry is in range, so the value stays 15.
                Assert.Equal(15, spin.CurrentValue);
                Press("KP_5");
                // The keypad 5 counts as a digit: 2 followed by 5 makes 25.
                Assert.Equal(25, spin.CurrentValue);
                Press("BackSpace");
                Press("2");
                // BackSpace drops the 5, leaving 2, and a new 2 makes 22.
                Assert.Equal(22, spin.CurrentValue);
            }
            finally
            {
                FocusManager.Instance.ClearFocus();
            }
        }
    }
}
