/*
 * Keeps the chip and preset names chosen for one colour property of its owner. It pushes their
 * colours into the owner's state properties whenever a name is set or Apply is called. Names are
 * stored even when they are not found, so Apply can resolve them later.
 */
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// One theme colour of a component: ColorChip gives the colour property the chip's colour (from
    /// the colour chip table) in every state; ColorPreset gives it, state by state, the chips of the
    /// colour preset named (ColorPresetManager). An unknown chip or preset changes nothing.
    /// </summary>
    public class ThemeColorValue
    {
        /// <summary>
        /// Only these states are read from a preset; states outside this list keep whatever colour
        /// they had.
        /// </summary>
        private static readonly string[] States =
        {
            StateUtility.Normal, StateUtility.Focused, StateUtility.Selected, StateUtility.Disabled, StateUtility.Pressed,
            StateUtility.NormalFocused, StateUtility.SelectedFocused, StateUtility.DisabledFocused,
            StateUtility.NormalChecked, StateUtility.SelectedChecked, StateUtility.DisabledChecked,
            StateUtility.NormalFocusedChecked, StateUtility.SelectedFocusedChecked, StateUtility.DisabledFocusedChecked,
            StateUtility.NormalPressed, StateUtility.NormalFocusedPressed, StateUtility.SelectedPressed,
            StateUtility.SelectedFocusedPressed, StateUtility.DisabledPressed, StateUtility.DisabledFocusedPressed,
        };

        private readonly Component owner;
        private readonly string propertyName;
        private string colorChip;
        private string colorPreset;

        internal ThemeColorValue(Component owner, string propertyName)
        {
            this.owner = owner;
            this.propertyName = propertyName;
        }

        /// <summary>
        /// Gives the colour chip and preset set again.
        /// </summary>
        internal void Apply()
        {
            if (colorChip != null)
            {
                // The chip is applied before the preset, so where both are set, the preset's
                // per-state colours are written last.
                ColorChip = colorChip;
            }
            if (colorPreset != null)
            {
                ColorPreset = colorPreset;
            }
        }

        public string ColorChip
        {
            get => colorChip;
            set
            {
                colorChip = value;
                if (value == null || !ColorChipTable.Instance.ExistColorChip(value))
                {
                    return;
                }
                Color color = ColorChipTable.Instance.GetColor(value);
                // When the owner does not take the colour through SetColorByPropertyInternal, the
                // colour goes into the Basic state instead.
                if (!owner.SetColorByPropertyInternal(propertyName, color))
                {
                    owner.UpdateStateProperty(StateUtility.Basic, propertyName, color);
                }
            }
        }

        public string ColorPreset
        {
            get => colorPreset;
            set
            {
                colorPreset = value;
                ColorPreset preset = value == null ? null : ColorPresetManager.GetColorPreset(value);
                // A null name, or a name that ColorPresetManager does not know, leaves every state
                // as it was.
                if (preset == null)
                {
                    return;
                }
                foreach (string state in States)
                {
                    string chip = preset.ColorPresetSet[state];
                    // A state whose chip is null or missing from the table is skipped, and the
                    // other states are still updated.
                    if (chip != null && ColorChipTable.Instance.ExistColorChip(chip))
                    {
                        owner.UpdateStateProperty(state, propertyName, ColorChipTable.Instance.GetColor(chip));
                    }
                }
            }
        }
    }
}
