namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// A colour preset: the colour chip of each component state (ColorPresetSet), and one for
    /// the outline stroke.
    /// </summary>
    public class ColorPreset
    {
        public const string Name = "";

        public ColorPresetTable ColorPresetSet = new ColorPresetTable();
        public ColorPresetTable OutStrokeColorPresetSet = new ColorPresetTable();

        public ColorPreset()
        {
        }

        /// <summary>
        /// A copy with its own tables.
        /// </summary>
        public ColorPreset Clone()
        {
            ColorPreset clone = new ColorPreset();
            clone.ColorPresetSet = ColorPresetSet.Clone();
            clone.OutStrokeColorPresetSet = OutStrokeColorPresetSet.Clone();
            return clone;
        }
    }
}
