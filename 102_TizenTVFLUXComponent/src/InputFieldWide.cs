using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Input field class which has no icon button.
    /// </summary>
    public class InputFieldWide : InputFieldBase
    {
        /// <summary>
        /// Create InputField Wide type.
        /// </summary>
        /// <param name="presetName">Preset name.</param>
        public InputFieldWide(string presetName = "C_InputFieldW_01") : base(presetName)
        {
            Initialize();
        }

        private void Initialize()
        {
            // presetName is set by the base constructor, which runs before this.
            FluxLogger.InfoP($"presetName = {presetName}");
            // The wide field hides the preset's label.
            inputFieldBasePreset.Label?.Hide();
        }
    }
}
