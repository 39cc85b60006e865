// Stand-in for the TV UI config library's colour chip table (Tizen.TV.UIFW.UIConfig.ColorChipTable):
// named colours ("CC_...") loaded from JSON files ({ "name": "#RRGGBB[AA]" or [r, g, b, a] in 0-1
// or 0-255 }); a later file adds to and overrides the earlier. An unknown name gives transparent.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using Tizen.NUI;

namespace Tizen.TV.UIFW.UIConfig
{
    /// <summary>
    /// Keeps named colours in one shared table filled from JSON files, and lookups hand out copies.
    /// Each property of the root object is parsed, and any that is not a colour is searched as a
    /// nested object. A hex string of 6 digits gets alpha FF. In an array of 3 or 4 numbers, any
    /// value above 1 makes the whole array read as 0-255. A successful load raises
    /// ColorChipTableChanged and then has ThemeHelper reapply its bound colours.
    /// </summary>
    public class ColorChipTable
    {
        private static ColorChipTable s_instance;
        private readonly Dictionary<string, Color> _chips = new Dictionary<string, Color>();

        public static ColorChipTable Instance => s_instance ?? (s_instance = new ColorChipTable());

        public event EventHandler ColorChipTableChanged;

        public bool ExistColorChip(string name) => name != null && _chips.ContainsKey(name);

        public Color GetColor(string name)
        {
            if (name != null && _chips.TryGetValue(name, out Color c))
            {
                return new Color(c.R, c.G, c.B, c.A);
            }
            return new Color(0, 0, 0, 0);
        }

        public void SetColor(string name, Color color) => _chips[name] = new Color(color.R, color.G, color.B, color.A);

        /// <summary>
        /// Adds the chips of a JSON file to the table; false when the file is missing or unreadable.
        /// </summary>
        public bool UpdateColorChipTable(string jsonFilePath)
        {
            if (string.IsNullOrEmpty(jsonFilePath) || !File.Exists(jsonFilePath))
            {
                return false;
            }
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(jsonFilePath)))
                {
                    Read(doc.RootElement);
                }
            }
            catch (JsonException)
            {
                return false;
            }
            ColorChipTableChanged?.Invoke(this, EventArgs.Empty);
            ThemeHelper.Instance.Reapply();
            return true;
        }

        private void Read(JsonElement element)
        {
            if (element.ValueKind != JsonValueKind.Object)
            {
                return;
            }
            foreach (JsonProperty p in element.EnumerateObject())
            {
                Color c = Parse(p.Value);
                if (c != null)
                {
                    _chips[p.Name] = c;
                }
                else
                {
                    Read(p.Value);
                }
            }
        }

        private static Color Parse(JsonElement v)
        {
            if (v.ValueKind == JsonValueKind.String)
            {
                string s = v.GetString().TrimStart('#');
                if ((s.Length == 6 || s.Length == 8) && uint.TryParse(s, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint n))
                {
                    if (s.Length == 6)
                    {
                        n = (n << 8) | 0xFF;
                    }
                    return new Color(((n >> 24) & 0xFF) / 255f, ((n >> 16) & 0xFF) / 255f, ((n >> 8) & 0xFF) / 255f, (n & 0xFF) / 255f);
                }
            }
            else if (v.ValueKind == JsonValueKind.Array && v.GetArrayLength() >= 3)
            {
                float[] f = new float[] { 0, 0, 0, 1 };
                int i = 0;
                bool bytes = false;
                foreach (JsonElement e in v.EnumerateArray())
                {
                    if (i < 4 && e.ValueKind == JsonValueKind.Number)
                    {
                        f[i] = e.GetSingle();
                        bytes |= f[i] > 1;
                        i++;
                    }
                }
                float d = bytes ? 255f : 1f;
                return new Color(f[0] / d, f[1] / d, f[2] / d, i > 3 ? f[3] / d : 1f);
            }
            return null;
        }
    }
}
