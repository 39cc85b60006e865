using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Class for date picker preset
    /// </summary>
    public class PDatePicker01 : PickerPresetBase
    {
        /// <summary>
        /// PDatePicker01 constructor
        /// </summary>
        public PDatePicker01()
        {
            // No layout beyond the base picker row; spins are added through CreatePicker.
            Initialize();
        }

        void Initialize()
        {
        }
    }
}
