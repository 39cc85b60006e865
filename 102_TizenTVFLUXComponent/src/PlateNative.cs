/*
 * Draws a plate with the view's own corner-radius, background and borderline properties, each
 * PlateShape hook mapping straight to one of them. The borderline offset of -1 set in the
 * constructor applies to every stroke drawn later.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    internal class PlateNative : PlateShape
    {
        const float relativeRoundCornerValue = 0.5f;
        const float absoluteRectCornerValue = 0.0f;
        const float innerBorderlineOffset = -1.0f;

        internal PlateNative(string plateType) : base(plateType)
        {
            BorderlineOffset = innerBorderlineOffset;
        }

        internal override void DrawRound()
        {
            // The relative policy reads 0.5 as a fraction of the view size, not as pixels; rect
            // and round-rect use absolute pixel radii.
            CornerRadiusPolicy = VisualTransformPolicyType.Relative;
            CornerRadius = new Vector4(relativeRoundCornerValue, relativeRoundCornerValue, relativeRoundCornerValue, relativeRoundCornerValue);
        }

        internal override void DrawRoundRect()
        {
            float pixelRadius = DisplayMetrics.Instance.UnitToPixel((int)UnitRadius);
            CornerRadiusPolicy = VisualTransformPolicyType.Absolute;
            CornerRadius = new Vector4(pixelRadius, pixelRadius, pixelRadius, pixelRadius);
        }

        internal override void DrawRect()
        {
            CornerRadiusPolicy = VisualTransformPolicyType.Absolute;
            CornerRadius = new Vector4(absoluteRectCornerValue, absoluteRectCornerValue, absoluteRectCornerValue, absoluteRectCornerValue);
        }

        internal override void DrawBackground()
        {
            // A background image, when set, takes precedence over PlaneColor.
            if (BackgroundResourceURL != null)
            {
                BackgroundImage = BackgroundResourceURL;
            }
            else
            {
                BackgroundColor = PlaneColor;
            }
        }

        internal override void DrawStrokeColor()
        {
            BorderlineColor = StrokeColor;
        }

        internal override void UpdateStrokeWidth()
        {
            BorderlineWidth = StrokeWidth;
        }
    }
}
