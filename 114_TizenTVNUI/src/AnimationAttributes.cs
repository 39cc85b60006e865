/*
 * Holds an animation's Bezier control points, duration, optional start and end times and an
 * optional curve type, and can copy them. The copy constructor builds each non-null control point
 * as a new Vector2 from its two components. Duration, times and curve type are assigned directly.
 * Clone goes through that constructor.
 */
namespace Tizen.TV.NUI
{
    public class AnimationAttributes
    {
        public Tizen.NUI.Vector2 BezierPoint1;
        public Tizen.NUI.Vector2 BezierPoint2;
        public int Duration;
        public int? StartTime;
        public int? EndTime;
        internal AnimationCurve? CurveType;

        public AnimationAttributes()
        {
        }

        public AnimationAttributes(string curve)
        {
        }

        public AnimationAttributes(AnimationAttributes attrs = null)
        {
            // A null source leaves every field at its default: null points, zero duration, and
            // null times and curve.
            if (attrs == null)
            {
                return;
            }

            // A null control point in the source stays null in the copy, so callers must still
            // check each point.
            if (attrs.BezierPoint1 != null)
            {

                BezierPoint1 = new Tizen.NUI.Vector2(attrs.BezierPoint1[0],
                                                attrs.BezierPoint1[1]);
            }

            if (attrs.BezierPoint2 != null)
            {
                BezierPoint2 = new Tizen.NUI.Vector2(attrs.BezierPoint2[0],
                                                attrs.BezierPoint2[1]);
            }

            Duration = attrs.Duration;
            StartTime = attrs.StartTime;
            EndTime = attrs.EndTime;
            CurveType = attrs.CurveType;
        }

        public AnimationAttributes Clone()
        {
            return new AnimationAttributes(this);
        }
    }
}
