// Stand-in for NUI's colour converter (Tizen.NUI.Binding.ColorTypeConverter): "#RGB", "#ARGB",
// "#RRGGBB", "#AARRGGBB", a colour name ("Red", "Color.Red") or "r,g,b,a"; anything else throws
// InvalidOperationException.
using System;
using System.Globalization;

namespace Tizen.NUI.Binding
{
    /// <summary>
    /// Turns a XAML string into a Color: after "#", the hex digit count picks the layout (3 gives
    /// "#F80" as 1, 8/15, 0, alpha 1); a single word matches a public static Color field
    /// case-insensitively; four comma parts become r,g,b,a.
    /// </summary>
    public class ColorTypeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            if (value != null)
            {
                value = value.Trim();
                if (value.StartsWith("#", StringComparison.Ordinal))
                {
                    Color hex = FromHex(value.Substring(1));
                    if (hex != null)
                    {
                        return hex;
                    }
                }
                string[] parts = value.Split(',');
                if (parts.Length == 1)
                {
                    string name = value.StartsWith("Color.", StringComparison.Ordinal) ? value.Substring(6) : value;
                    var field = typeof(Color).GetField(name, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.IgnoreCase);
                    if (field != null)
                    {
                        return field.GetValue(null);
                    }
                }
                else if (parts.Length == 4
                    && float.TryParse(parts[0], NumberStyles.Number, CultureInfo.InvariantCulture, out float r)
                    && float.TryParse(parts[1], NumberStyles.Number, CultureInfo.InvariantCulture, out float g)
                    && float.TryParse(parts[2], NumberStyles.Number, CultureInfo.InvariantCulture, out float b)
                    && float.TryParse(parts[3], NumberStyles.Number, CultureInfo.InvariantCulture, out float a))
                {
                    return new Color(r, g, b, a);
                }
            }
            throw new InvalidOperationException($"Cannot convert \"{value}\" into {typeof(Color)}");
        }

        private static Color FromHex(string hex)
        {
            if (!uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint v))
            {
                return null;
            }
            switch (hex.Length)
            {
                case 3:
                    return new Color(((v >> 8) & 0xF) / 15f, ((v >> 4) & 0xF) / 15f, (v & 0xF) / 15f, 1);
                case 4:
                    return new Color(((v >> 8) & 0xF) / 15f, ((v >> 4) & 0xF) / 15f, (v & 0xF) / 15f, ((v >> 12) & 0xF) / 15f);
                case 6:
                    return new Color(((v >> 16) & 0xFF) / 255f, ((v >> 8) & 0xFF) / 255f, (v & 0xFF) / 255f, 1);
                case 8:
                    return new Color(((v >> 16) & 0xFF) / 255f, ((v >> 8) & 0xFF) / 255f, (v & 0xFF) / 255f, ((v >> 24) & 0xFF) / 255f);
            }
            return null;
        }
    }
}
