namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// How a theme colour's value is read: ChipName names a colour chip of the colour table;
    /// Shiny names a colour chip drawn with the shiny effect.
    /// </summary>
    public enum ThemeColorType
    {
        ChipName,
        Shiny,
    }
}
