using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Class for Basic picker preset
    /// </summary>
    public class PBasicPicker01 : PickerPresetBase
    {
        /// <summary>
        /// PBasicPicker01 constructor
        /// </summary>
        public PBasicPicker01()
        {
            // No layout beyond the base picker row; spins are added through CreatePicker.
            Initialize();
        }

        void Initialize()
        {
        }
    }
}
