using Tizen.NUI;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The screen policy the components lay out by: the UI area's size in units (the whole
    /// screen, DisplayMetrics.ScreenUnitWidth wide, unless set) and the margins in pixels kept
    /// free at its left (Margin.X) and right (Margin.Y).
    /// </summary>
    public class PolicyManager
    {
        private static PolicyManager instance;

        private PolicyManager()
        {
        }

        public static PolicyManager Instance => instance ?? (instance = new PolicyManager());

        // The responsive rule version the components follow (ComponentEntry.ResponsiveRuleMinimumVersion).
        public float Version { get; set; } = 1.0f;

        public UnitSize UIAreaUnitSize { get; set; } = new UnitSize(DisplayMetrics.ScreenUnitWidth, DisplayMetrics.ScreenUnitWidth * 9 / 16);

        public Vector2 Margin { get; set; } = new Vector2(0, 0);

        /// <summary>
        /// The number of grid columns the UI area is split into.
        /// </summary>
        public int ColumnCount { get; set; } = 24;

        /// <summary>
        /// Whether the window is being resized now (the components are laid out for the new size).
        /// </summary>
        public bool IsChangingSize { get; set; }
    }
}
