namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The names of the component states a colour preset gives a colour chip for: Basic is the
    /// properties every state shares, StateAll every state at once; the others combine
    /// Normal, Selected or Disabled with Focused, Checked and Pressed.
    /// </summary>
    public static class StateUtility
    {
        public const string Basic = "Basic";

        public const string StateAll = "StateAll";

        public const string Normal = "Normal";

        public const string Focused = "Focused";

        public const string Selected = "Selected";

        public const string Disabled = "Disabled";

        public const string Pressed = "Pressed";

        public const string Checked = "Checked";

        public const string LongPressed = "LongPressed";

        public const string NormalFocused = "NormalFocused";

        public const string SelectedFocused = "SelectedFocused";

        public const string DisabledFocused = "DisabledFocused";

        public const string NormalChecked = "NormalChecked";

        public const string SelectedChecked = "SelectedChecked";

        public const string DisabledChecked = "DisabledChecked";

        public const string NormalFocusedChecked = "NormalFocusedChecked";

        public const string SelectedFocusedChecked = "SelectedFocusedChecked";

        public const string DisabledFocusedChecked = "DisabledFocusedChecked";

        public const string NormalPressed = "NormalPressed";

        public const string NormalFocusedPressed = "NormalFocusedPressed";

        public const string SelectedPressed = "SelectedPressed";

        public const string SelectedFocusedPressed = "SelectedFocusedPressed";

        public const string DisabledPressed = "DisabledPressed";

        public const string DisabledFocusedPressed = "DisabledFocusedPressed";

        /// <summary>
        /// Gives the component the opacity in every disabled state.
        /// </summary>
        internal static void UpdateDisabledOpacityValue(this Component component, float opacity)
        {
            foreach (string state in new[] { Disabled, DisabledFocused, DisabledChecked, DisabledFocusedChecked, DisabledPressed, DisabledFocusedPressed })
            {
                component?.UpdateStateProperty(state, "Opacity", opacity);
            }
        }

        /// <summary>
        /// Gives the component the opacity in every pressed state that is not disabled.
        /// </summary>
        internal static void UpdatePressedOpacityValue(Component component, float opacity)
        {
            foreach (string state in new[] { Pressed, NormalPressed, NormalFocusedPressed, SelectedPressed, SelectedFocusedPressed })
            {
                component?.UpdateStateProperty(state, "Opacity", opacity);
            }
        }
    }
}
