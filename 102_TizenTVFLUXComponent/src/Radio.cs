namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The Radio class is a component that allows the user to select one
    /// of several mutually exclusive options
    /// </summary>
    public class Radio : Selection
    {
        /// <summary>
        /// Initializes a new instance of the Radio class with a preset name.
        /// </summary>
        /// <param name="preset">Preset name of the radio.</param>
        public Radio(string preset = "C_RadioButton_01") : base(preset, "Radio")
        {
        }

    }
}
