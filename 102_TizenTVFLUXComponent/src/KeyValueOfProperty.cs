using System.Collections.Generic;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Property values (by property name) for the part of a component at Index (an image box of
    /// an info tray, a spin of a picker, ...).
    /// </summary>
    public class KeyValueOfProperty
    {
        public int Index { get; set; }

        public Dictionary<string, object> PropertyMap { get; set; } = new Dictionary<string, object>();
    }
}
