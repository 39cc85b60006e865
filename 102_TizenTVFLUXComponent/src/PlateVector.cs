/*
 * Draws a plate as a vector shape built from two cached paint objects, stroke and plane. Fill,
 * stroke-color and stroke-width changes each rebuild the matching object and then call
 * UpdatePlate. UpdatePlate creates a new rect, round-rect or ellipse shape around the current
 * objects, since the shape hooks themselves never rebuild paint.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    internal class PlateVector : PlateShape
    {
        private Stroke stroke = null;
        private Fill plane = null;

        internal PlateVector(string plateType) : base(plateType)
        {
        }

        internal override void DrawBackground()
        {
            UpdateVectorFill();
            UpdatePlate();
        }

        internal override void DrawStrokeColor()
        {
            UpdateVectorStroke();
            UpdatePlate();
        }

        internal override void DrawRect()
        {
            SetShape(new RectShape(stroke, plane));
        }

        internal override void DrawRoundRect()
        {
            Shape shape = null;

            // A zero radius falls back to a plain RectShape; otherwise the unit radius is
            // converted to pixels and used for both corner axes.
            if (UnitRadius == 0)
            {
                shape = new RectShape(stroke, plane);
            }
            else
            {
                int pixelRadius = DisplayMetrics.Instance.UnitToPixel((int)UnitRadius);
                shape = new RoundRectShape(pixelRadius, pixelRadius, stroke, plane);
            }

            SetShape(shape);
        }

        internal override void DrawRound()
        {
            SetShape(new EllipseShape(stroke, plane));
        }

        internal override void UpdateStrokeWidth()
        {
            UpdateVectorStroke();
            UpdatePlate();
        }

        private void UpdateVectorFill()
        {
            // An image fill wins over a solid color. PlaneColor then only fills behind the
            // centered image and is transparent when unset. With neither an image nor a color, the
            // plate has no fill.
            if (string.IsNullOrEmpty(BackgroundResourceURL) == false)
            {
                ImagePaint imagePaint = new ImagePaint(BackgroundResourceURL);
                imagePaint.FittingMode = ImagePaint.FittingModeType.Center;
                if (PlaneColor != null)
                {
                    imagePaint.BackgroundColor = PlaneColor;
                }
                else
                {
                    imagePaint.BackgroundColor = new Color(0, 0, 0, 0);
                }
                plane = new Fill(imagePaint, Fill.PathFillType.Winding);
            }
            else if (PlaneColor != null)
            {
                plane = new Fill(new SolidColor(PlaneColor), Fill.PathFillType.Winding);
            }
            else
            {
                plane = null;
            }
        }

        private void UpdateVectorStroke()
        {
            // No stroke is built when the color is missing or the width is 0, which is what
            // StrokeOn false produces.
            if (StrokeColor == null || StrokeWidth == 0)
            {
                stroke = null;
            }
            else
            {
                // Round caps with miter joins.
                stroke = new Stroke(new SolidColor(StrokeColor), StrokeWidth, Stroke.Cap.Round, Stroke.Join.Miter, null);
            }
        }
    }
}
