/*
 * Draws a tooltip background from two child views that always share one colour. Callers set the
 * size, ArrowPosition and BackgroundColorChip, then call UpdateBackground. That call resolves the
 * chip, stretches the plane over the component and places the arrow just outside the plane's edge.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// A tooltip's background: a plane of the tooltip's size and a small square arrow
    /// (ArrowUnitSize units) that points out of the side given by ArrowPosition, kept
    /// ArrowPixelPadding pixels from the plane's corner (centred for the *Center positions).
    /// UpdateBackground lays both out again and paints them with the colour chip or PlaneColor.
    /// </summary>
    internal class BackgroundShape : ComponentBase
    {
        private readonly View plane = new View();
        private readonly View arrow = new View();
        private readonly int arrowUnitSize;
        private Color planeColor;

        /// <summary>
        /// The arrow size is kept in units and turned into pixels at each UpdateBackground, while
        /// the padding is turned into pixels once, here.
        /// </summary>
        public BackgroundShape(int arrowUnitSize, int arrowUnitPadding)
        {
            this.arrowUnitSize = arrowUnitSize;
            ArrowPixelPadding = DisplayMetrics.Instance.UnitToPixel(arrowUnitPadding);
            Add(plane);
            Add(arrow);
        }

        public string BackgroundColorChip { get; set; }

        public int ArrowPixelPadding { get; set; }

        /// <summary>
        /// Nullable: null means no arrow is shown, and the default points the arrow down from the
        /// bottom centre.
        /// </summary>
        public Tooltip.ArrowImagePosition? ArrowPosition { get; set; } = Tooltip.ArrowImagePosition.BottomCenter;

        /// <summary>
        /// Painting both children in the setter keeps the plane and the arrow the same colour.
        /// </summary>
        public Color PlaneColor
        {
            get => planeColor;
            set
            {
                planeColor = value;
                plane.BackgroundColor = value;
                arrow.BackgroundColor = value;
            }
        }

        public void UpdateBackground()
        {
            // A chip missing from the table leaves PlaneColor at its last value.
            if (BackgroundColorChip != null && ColorChipTable.Instance.ExistColorChip(BackgroundColorChip))
            {
                PlaneColor = ColorChipTable.Instance.GetColor(BackgroundColorChip);
            }

            float width = SizeWidth;
            float height = SizeHeight;
            // Example: width 200, height 60 and a 20-pixel arrow put TopCenter at (90, -20) and
            // BottomCenter at (90, 60), so the arrow sits wholly outside the plane. With a padding
            // of 10, TopRight is at (170, -20).
            float arrowSize = DisplayMetrics.Instance.UnitToPixel(arrowUnitSize);
            plane.Position = new Position(0, 0);
            plane.Size = new Size(width, height);
            arrow.Size = new Size(arrowSize, arrowSize);
            // Shown first, so an arrow hidden by an earlier update comes back once a position is
            // set again.
            arrow.Show();
            switch (ArrowPosition)
            {
                case Tooltip.ArrowImagePosition.TopCenter:
                    arrow.Position = new Position((width - arrowSize) / 2, -arrowSize);
                    break;
                case Tooltip.ArrowImagePosition.TopLeft:
                    arrow.Position = new Position(ArrowPixelPadding, -arrowSize);
                    break;
                case Tooltip.ArrowImagePosition.TopRight:
                    arrow.Position = new Position(width - ArrowPixelPadding - arrowSize, -arrowSize);
                    break;
                case Tooltip.ArrowImagePosition.BottomCenter:
                    arrow.Position = new Position((width - arrowSize) / 2, height);
                    break;
                case Tooltip.ArrowImagePosition.BottomLeft:
                    arrow.Position = new Position(ArrowPixelPadding, height);
                    break;
                case Tooltip.ArrowImagePosition.BottomRight:
                    arrow.Position = new Position(width - ArrowPixelPadding - arrowSize, height);
                    break;
                case Tooltip.ArrowImagePosition.LeftCenter:
                    arrow.Position = new Position(-arrowSize, (height - arrowSize) / 2);
                    break;
                case Tooltip.ArrowImagePosition.RightCenter:
                    arrow.Position = new Position(width, (height - arrowSize) / 2);
                    break;
                // A null ArrowPosition lands here and hides the arrow.
                default:
                    arrow.Hide();
                    break;
            }
        }
    }
}
