using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Class for time picker preset
    /// </summary>
    public class PTimePicker01 : PickerPresetBase
    {
        /// <summary>
        /// PTimePicker01 constructor
        /// </summary>
        public PTimePicker01()
        {
            // No layout beyond the base picker row; spins are added through CreatePicker.
            Initialize();
        }

        void Initialize()
        {
        }
    }
}
