/*
 * Checks how a component's state (normal, focused, selected, pressed, disabled and their mixes)
 * follows from focus, selection, keys and flags, and how per-state property values from the
 * component or its preset are applied on each change. Tests that use window focus add the
 * component to the default layer. They always clear focus and unparent the component afterwards,
 * so later tests start unfocused.
 */
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.TV.FLUX.Component;
using Xunit;

namespace Tests.P102
{
    [Collection("NUI focus")] // these tests move the one window's focus, so they run one at a time
    public class ComponentStateTests
    {
        [Fact]
        public void AComponentsLookFollowsFocusAndSelectionDownToItsParts()
        {
            var button = new Component { Focusable = true };
            var label = new Component();
            button.Add(label);
            // Basic is the fallback value, and NormalFocused overrides it only in that state. The
            // SelectedFocused step shows this by falling back to 0.5.
            label.UpdateStateProperty(StateUtility.Basic, "Opacity", 0.5f);
            label.UpdateStateProperty(StateUtility.NormalFocused, "Opacity", 1.0f);
            Window.Instance.GetDefaultLayer().Add(button);
            try
            {
                FocusManager.Instance.SetCurrentFocusView(button);
                // The label is not focused itself; it takes its state from the focused button it
                // sits in.
                Assert.Equal(StateUtility.NormalFocused, label.State.CurrentState);
                Assert.Equal(1.0f, label.Opacity);

                button.Selected = true;
                Assert.Equal(StateUtility.SelectedFocused, label.State.CurrentState);
                Assert.Equal(0.5f, label.Opacity);

                FocusManager.Instance.ClearFocus();
                // Losing focus drops only the focused part of the state, and the selection stays.
                Assert.Equal(StateUtility.Selected, button.State.CurrentState);
            }
            finally
            {
                FocusManager.Instance.ClearFocus();
                button.Unparent();
            }
        }

        /// <summary>
        /// A preset that sets Opacity only for the base state and the disabled state. Once it is
        /// registered under a name, a component built with that name takes these values.
        /// </summary>
        public class P102StatePreset : PresetBase
        {
            public P102StatePreset()
            {
                ComponentState[StateUtility.Basic].SetPropertyValue("Opacity", 0.25f);
                ComponentState[StateUtility.Disabled].SetPropertyValue("Opacity", 0.75f);
            }
        }

        [Fact]
        public void AComponentTakesTheStateValuesOfItsPreset()
        {
            PresetManager.RegisterPreset("P102_State", typeof(P102StatePreset));
            var component = new Component("P102_State");
            Assert.Equal(0.25f, component.Opacity);

            // Disabling changes the state, and the preset's Disabled value replaces the base
            // value.
            component.Disabled = true;

            Assert.Equal(0.75f, component.Opacity);
        }

        [Fact]
        public void HoldingOkOnAComponentPressesItAndRunsItsStateActions()
        {
            var button = new Component { Focusable = true, PressedStateEnabled = true };
            var changes = new List<string>();
            // StateAll attaches the action to every transition, and each change is recorded as
            // from>to.
            button.State.AddStateAction(StateUtility.StateAll, (from, to) => changes.Add(from + ">" + to));
            Window.Instance.GetDefaultLayer().Add(button);
            try
            {
                FocusManager.Instance.SetCurrentFocusView(button);
                // Key down alone enters the pressed state. The key up below returns the state to
                // NormalFocused.
                Window.Instance.FeedKey(new Key("Return", Key.StateType.Down));
                Assert.Equal(StateUtility.NormalFocusedPressed, button.State.CurrentState);
                Window.Instance.FeedKey(new Key("Return", Key.StateType.Up));

                // The first entry is the focus gain itself, which comes before any key.
                Assert.Equal(new[] { "Normal>NormalFocused", "NormalFocused>NormalFocusedPressed", "NormalFocusedPressed>NormalFocused" }, changes);
            }
            finally
            {
                FocusManager.Instance.ClearFocus();
                button.Unparent();
            }
        }

        [Fact]
        public void AComponentShownAsFocusedTakesAndDropsAPressedFlag()
        {
            var plate = new Component();

            // Setting Focused directly gives the focused state without moving window focus, so no
            // layer or focus manager is needed here.
            plate.Focused = true;
            Assert.Equal(StateUtility.NormalFocused, plate.State.CurrentState);

            // Pressed is a flag added to the current state, so it combines with focus and can be
            // removed again without losing the focus.
            plate.State.UpdateState(StateUtility.Pressed, true);
            Assert.Equal(StateUtility.NormalFocusedPressed, plate.State.CurrentState);
            plate.State.UpdateState(StateUtility.Pressed, false);
            Assert.Equal(StateUtility.NormalFocused, plate.State.CurrentState);

            plate.Focused = false;
            Assert.Equal(StateUtility.Normal, plate.State.CurrentState);
        }

        [Fact]
        public void APresetSlotWithNoViewYetStillGetsItsName()
        {
            var preset = new PresetBase();

            // A null view still records the slot's path under its name, and GetElement then finds
            // no view and returns null.
            preset.AddToElementTree("1-2-1", null, "CheckBox");

            Assert.Equal("1-2-1", preset.ElementName["CheckBox"]);
            Assert.Null(preset.GetElement("CheckBox"));
        }
    }
}
