using System;
using System.Collections.Generic;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The table of page templates by name: a new instance of the registered template preset
    /// type is given for each request (null for an unknown name).
    /// </summary>
    public static class TemplateManager
    {
        private static readonly Dictionary<string, Type> templates = new Dictionary<string, Type>();

        public static void RegisterPreset(string name, Type presetType)
        {
            if (name != null && presetType != null)
            {
                templates[name] = presetType;
            }
        }

        public static TemplatePresetBase GetPreset(string name)
        {
            if (name != null && templates.TryGetValue(name, out Type presetType))
            {
                return Activator.CreateInstance(presetType) as TemplatePresetBase;
            }
            return null;
        }
    }
}
