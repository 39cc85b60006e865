namespace PanelKeyApp.Core.Shared
{
    /// <summary>
    /// Clockwise screen rotation in 90-degree steps.
    /// </summary>
    public enum ScreenRotationDegree
    {
        CW0,
        CW90,
        CW180,
        CW270,
    }
}
