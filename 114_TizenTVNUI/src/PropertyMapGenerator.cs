namespace Tizen.TV.NUI
{
    /// <summary>
    /// Makes the property maps of the TV controls' visuals.
    /// </summary>
    internal static class PropertyMapGenerator
    {
    }
}
