using Tizen.NUI.Utility;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The preset parent class of SelectionPresets(CCheckBox01, CRadioButton01, CSwitch01).
    /// </summary>
    public class SelectionPresetBase : PresetBase
    {
        /// <summary>
        /// A constructor to create a new instance of <see cref="SelectionPresetBase"/>.
        /// </summary>
        public SelectionPresetBase()
        {
        }

        /// <summary>
        /// All selection presets are forced to a 5 by 5 unit size after the base properties are
        /// applied.
        /// </summary>
        internal override void SetComponentProperty(Component component)
        {
            base.SetComponentProperty(component);

            component.UnitSizeWidth = 5;
            component.UnitSizeHeight = 5;
        }

        internal virtual void SetChecked(Selection selection)
        {
        }

        internal virtual void SetUnChecked(Selection selection)
        {
        }
    }
}
