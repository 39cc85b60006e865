/*
 * Parses XAML text made of two comma-separated whole numbers into a UnitSize, using the invariant
 * culture.
 */
using System;
using System.Globalization;
using Tizen.NUI.Binding;

namespace Tizen.TV.FLUX
{
    /// <summary>
    /// Reads a UnitSize from XAML text "width, height".
    /// </summary>
    public class UnitSizeTypeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            string[] parts = value?.Split(',');
            if (parts != null && parts.Length == 2
                && int.TryParse(parts[0].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int width)
                && int.TryParse(parts[1].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int height))
            {
                return new UnitSize(width, height);
            }
            // A null value, a part count other than two, or a non-integer part such as "3.5, 4"
            // ends here with InvalidOperationException.
            throw new InvalidOperationException($"Cannot convert \"{value}\" into {typeof(UnitSize)}");
        }
    }
}
