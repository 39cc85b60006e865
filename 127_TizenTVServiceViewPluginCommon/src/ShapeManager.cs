namespace Tizen.TV.Service.ViewPlugin.Common
{
    /// <summary>
    /// The outline shapes a view plugin's tile declares (ViewPluginBase.Shape).
    /// </summary>
    public static class ShapeManager
    {
        public enum Shape
        {
            RECTANGLE,
            Round,
            TILE_BOTTOM_BADGE,
        }
    }
}
