using System.Collections.Generic;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The table of colour presets by name.
    /// </summary>
    public static class ColorPresetManager
    {
        private static readonly Dictionary<string, ColorPreset> colorPresets = new Dictionary<string, ColorPreset>();

        public static void RegisterColorPreset(string name, ColorPreset colorPreset)
        {
            if (name != null && colorPreset != null)
            {
                colorPresets[name] = colorPreset;
            }
        }

        /// <summary>
        /// The preset registered under the name, or null.
        /// </summary>
        public static ColorPreset GetColorPreset(string name)
        {
            return name != null && colorPresets.TryGetValue(name, out ColorPreset colorPreset) ? colorPreset : null;
        }
    }
}
