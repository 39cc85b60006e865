namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// How a Layout arranges its children: Frame and Box stack them on each other, Linear and
    /// FlexH put them in a row, FlexV in a column.
    /// </summary>
    public enum LayoutTypes
    {
        Frame,
        Linear,
        FlexH,
        FlexV,
        Box,
    }
}
