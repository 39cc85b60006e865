/*
 * Holds a plate's shape, fill and stroke state and redraws through virtual hooks that subclasses
 * override with the actual drawing. PlateType selects which of DrawRect, DrawRoundRect or
 * DrawRound UpdatePlate calls. The color and image setters call DrawBackground or DrawStrokeColor,
 * while StrokeOn and IsHighContrast recompute StrokeWidth and then call UpdateStrokeWidth. The
 * constructor sets PlateType, so the first draw hook runs during base construction, before any
 * subclass constructor body.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    internal class PlateShape : VectorPrimitiveView
    {
        const uint highcontrastStrokeWidth = 4;
        const uint visibleOffStrokeWidth = 0;

        internal PlateShape(string plateType)
        {
            Initialize(plateType);
        }

        internal string BackgroundResourceURL
        {
            get => resourceURL;
            set
            {
                if (resourceURL != value)
                {
                    resourceURL = value;
                    DrawBackground();
                }
            }
        }

        internal Color PlaneColor
        {
            get => planeColor;
            set
            {
                // The setters compare before assigning, so setting the same value again does not
                // redraw.
                if (planeColor != value)
                {
                    planeColor = value;
                    DrawBackground();
                }
            }
        }

        internal Color StrokeColor
        {
            get => strokeColor;
            set
            {
                if (strokeColor != value)
                {
                    strokeColor = value;
                    DrawStrokeColor();
                }
            }
        }


        /// <summary>
        /// Assigned only by UpdateStroke here; setting it directly triggers no redraw.
        /// </summary>
        internal uint StrokeWidth { get; set; } = 0;

        internal uint NormalStrokeWidth { get; set; } = 1;

        internal uint UnitRadius
        {
            get => (uint)unitRadius;
            set
            {
                // Only RoundRect plates accept a radius; for other types, or an unchanged value,
                // the setter returns without storing anything.
                if (plateType != "RoundRect" || unitRadius == value)
                {
                    return;
                }
                unitRadius = (int)value;
                DrawRoundRect();
            }
        }


        internal bool StrokeOn
        {
            get => strokeOn;
            set
            {
                strokeOn = value;
                UpdateStroke();
            }
        }

        internal bool IsHighContrast
        {
            get => isHighContrast;
            set
            {
                isHighContrast = value;
                UpdateStroke();
            }
        }

        internal string PlateType
        {
            get => plateType;
            set
            {
                // Null and repeated names are ignored; the first non-null name always passes
                // because plateType starts as null.
                if (value == null || plateType == value)
                {
                    return;
                }
                plateType = value;
                UpdatePlate();
            }
        }

        internal void UpdatePlate()
        {
            switch (plateType)
            {
                case "Rect":
                    DrawRect();
                    break;
                case "RoundRect":
                    DrawRoundRect();
                    break;
                case "Round":
                    DrawRound();
                    break;
                // Unknown names draw as Rect.
                default:
                    DrawRect();
                    break;
            }
        }

        internal Vector2 PixelSizeOffset
        {
            get => pxSizeOffset;
            set => pxSizeOffset = value;
        }
        internal Vector2 PixelPositionOffset
        {
            get => pxPositionOffset;
            set => pxPositionOffset = value;
        }

        internal virtual void DrawRound()
        {
        }

        internal virtual void DrawRoundRect()
        {
        }

        internal virtual void DrawRect()
        {
        }

        internal virtual void DrawBackground()
        {
        }

        internal virtual void DrawStrokeColor()
        {
        }

        internal virtual void UpdateStrokeWidth()
        {
        }

        private void UpdateStroke()
        {
            if (strokeOn == false)
            {
                StrokeWidth = visibleOffStrokeWidth;
            }
            else
            {
                StrokeWidth = isHighContrast ? highcontrastStrokeWidth : NormalStrokeWidth;
            }

            // The width is scaled and truncated. Example: NormalStrokeWidth 1 at ScaleFactor 1.5
            // gives 1, high contrast 4 gives 6, and stroke off gives 0.
            StrokeWidth = (uint)((float)StrokeWidth * (float)UIConfig.ScaleFactor);
            UpdateStrokeWidth();
        }

        private bool strokeOn = false;
        private bool isHighContrast = false;
        private string plateType = null;
        private Vector2 pxSizeOffset = new Vector2(0.0f, 0.0f);
        private Vector2 pxPositionOffset = new Vector2(0.0f, 0.0f);
        /// <summary>
        /// Starts at UIConfig.UIRadius in units; the DrawRoundRect overrides convert it to pixels.
        /// </summary>
        private int unitRadius = UIConfig.UIRadius;
        private Color planeColor = null;
        private Color strokeColor = null;
        private string resourceURL = null;

        private void Initialize(string plateType)
        {
            PlateType = plateType;
        }
    }
}
