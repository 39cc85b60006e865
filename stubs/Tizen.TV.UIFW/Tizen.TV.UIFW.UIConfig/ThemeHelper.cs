// Stand-in for the TV UI config library's theme helper (Tizen.TV.UIFW.UIConfig.ThemeHelper): binds a
// view's colour property (by name, e.g. "TextColor", "BorderColor") to a colour chip, sets it at once
// from ColorChipTable and again whenever the table or the theme changes (ThemeChanged).
using System;
using System.Collections.Generic;
using System.Reflection;
using Tizen.NUI;

namespace Tizen.TV.UIFW.UIConfig
{
    public class ThemeHelper
    {
        private static ThemeHelper s_instance;
        private readonly Dictionary<(object, string), string> _mapped = new Dictionary<(object, string), string>();

        public static ThemeHelper Instance => s_instance ?? (s_instance = new ThemeHelper());

        /// <summary>
        /// Raised with the new theme's name.
        /// </summary>
        public event EventHandler<string> ThemeChanged;

        public void MapColorChip(object view, string propertyName, string colorChip)
        {
            if (view == null || string.IsNullOrEmpty(propertyName))
            {
                return;
            }
            _mapped[(view, propertyName)] = colorChip;
            Apply(view, propertyName, colorChip);
        }

        public void UnMapColorChip(object view, string propertyName) => _mapped.Remove((view, propertyName));

        /// <summary>
        /// The colour chip a view's property is bound to, or null.
        /// </summary>
        public string GetMappedColorChip(object view, string propertyName) => _mapped.TryGetValue((view, propertyName), out string chip) ? chip : null;

        /// <summary>
        /// Sets every bound property from the table again and tells the ThemeChanged handlers.
        /// </summary>
        public void NotifyThemeChanged(string theme = "")
        {
            Reapply();
            ThemeChanged?.Invoke(this, theme);
        }

        internal void Reapply()
        {
            foreach (KeyValuePair<(object, string), string> m in new List<KeyValuePair<(object, string), string>>(_mapped))
            {
                Apply(m.Key.Item1, m.Key.Item2, m.Value);
            }
        }

        private static void Apply(object view, string propertyName, string colorChip)
        {
            if (!ColorChipTable.Instance.ExistColorChip(colorChip))
            {
                return;
            }
            PropertyInfo p = view.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);
            if (p != null && p.CanWrite && p.PropertyType.IsAssignableFrom(typeof(Color)))
            {
                p.SetValue(view, ColorChipTable.Instance.GetColor(colorChip));
            }
        }
    }
}
