using System;
using System.ComponentModel;
using System.Timers;
using Tizen.NUI;
using Tizen.NUI.Binding;
using FLUX = Tizen.TV.FLUX;
using Log = Tizen.Log;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Data class that manages the properties of Animation.
    /// Contains the duration, curve and direction properties. In addition, it manages AnimationCurves, the enum type of animation curve.
    /// </summary>
    /// <since_tizen> 6 </since_tizen>
    [Obsolete("Deprecated since Tizen6.0 due to no one is using this class")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class AnimationAttributes
    {
        /// <summary>
        /// BezierPoint1 element of the Bezier cueve
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public Vector2 BezierPoint1;

        /// <summary>
        /// BezierPoint2 element of the Bezier cueve
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public Vector2 BezierPoint2;

        /// <summary>
        /// Duration of Animation (ms).
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public int Duration;

        /// <summary>
        /// Start time for showAnimation or hideAnimation (ms)
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public int? StartTime;

        /// <summary>
        /// End time for showAnimation or hideAnimation (ms). Automatically is set to duration if null.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public int? EndTime;


        /// <summary>
        /// Type of animation curve.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        internal AnimationCurves? CurveType;

        /// <summary>
        /// constructor
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public AnimationAttributes()
        {
        }

        /// <summary>
        /// constructor with curve type
        /// </summary>
        /// <param name="curve">type of curve  </param>
        /// <since_tizen> 6 </since_tizen>
        public AnimationAttributes(string curve)
        {
        }

        /// <summary>
        /// copy constructor
        /// </summary>
        /// <param name="attrs">source attributes  </param>
        /// <since_tizen> 6 </since_tizen>
        public AnimationAttributes(AnimationAttributes attrs = null)
        {
            // A null source leaves every field at its default: both points null, Duration 0, and
            // StartTime, EndTime and CurveType null.
            if (attrs == null)
            {
                return;
            }
            if (!(attrs.BezierPoint1 is null))
            {
                // A new Vector2 is built from the two components, so the copy and the source never
                // share a point object, and changing one leaves the other alone.
                this.BezierPoint1 = new Vector2(attrs.BezierPoint1[0], attrs.BezierPoint1[1]);
            }
            // Each point is checked on its own, so a source with only one point set copies just
            // that one.
            if (!(attrs.BezierPoint2 is null))
            {
                this.BezierPoint2 = new Vector2(attrs.BezierPoint2[0], attrs.BezierPoint2[1]);
            }
            // The remaining fields are value types or nullable value types, so plain assignment
            // keeps null where the source had null.
            this.Duration = attrs.Duration;
            this.StartTime = attrs.StartTime;
            this.EndTime = attrs.EndTime;
            this.CurveType = attrs.CurveType;
        }

        /// <summary>
        /// Clone
        /// </summary>
        /// <returns>cloned object. This object should be free manually if never used. </returns>
        /// <since_tizen> 6 </since_tizen>
        public AnimationAttributes Clone()
        {
            // Goes through the copy constructor, so the clone gets its own Bezier point objects.
            return new AnimationAttributes(this);
        }
    };
}
