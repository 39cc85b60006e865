using System;
using System.Collections.Generic;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The table of presets by name: a component asks for its preset by name and gets a new
    /// instance of the registered preset type (or null for an unknown name).
    /// </summary>
    public static class PresetManager
    {
        private static readonly Dictionary<string, Type> presets = new Dictionary<string, Type>();

        public static void RegisterPreset(string name, Type presetType)
        {
            if (name != null && presetType != null)
            {
                presets[name] = presetType;
            }
        }

        public static PresetBase GetPreset(string name)
        {
            if (name != null && presets.TryGetValue(name, out Type presetType))
            {
                return Activator.CreateInstance(presetType, true) as PresetBase;
            }
            return null;
        }
    }
}
