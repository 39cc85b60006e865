using System.Collections.Generic;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// The registry of text colour presets by name (R_WHITETEXT_..., R_BLACKTEXT_...). An unknown
    /// name gives an empty preset.
    /// </summary>
    internal static class ColorPresetManager
    {
        private static readonly Dictionary<string, ColorPreset> presets = new Dictionary<string, ColorPreset>();

        public static void RegisterColorPreSet(string name, ColorPreset preset)
        {
            presets[name] = preset;
        }

        public static ColorPreset GetColorPreset(string name)
        {
            return name != null && presets.TryGetValue(name, out ColorPreset preset) ? preset : new ColorPreset();
        }
    }
}
