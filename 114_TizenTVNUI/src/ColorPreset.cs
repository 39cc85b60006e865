/*
 * Groups two color preset tables, one of them for outer strokes, with a font family and point
 * size. The defaults are a null family and size 0. Clone calls each table's own Clone and copies
 * the family and size into a new ColorPreset.
 */
using Tizen.NUI;

namespace Tizen.TV.NUI
{
    public class ColorPreset
    {
        public ColorPresetTable ColorPresetSet = new ColorPresetTable();
        public ColorPresetTable OutStrokeColorPresetSet = new ColorPresetTable();
        public string FontFamily = null;
        public int PointSize = 0;


        public ColorPreset()
        {
        }

        public ColorPreset Clone()
        {
            ColorPreset cloneColorPreset = new ColorPreset();
            cloneColorPreset.ColorPresetSet = ColorPresetSet.Clone();
            cloneColorPreset.OutStrokeColorPresetSet = OutStrokeColorPresetSet.Clone();
            cloneColorPreset.FontFamily = FontFamily;
            cloneColorPreset.PointSize = PointSize;

            return cloneColorPreset;
        }
    }
}
