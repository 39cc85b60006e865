namespace Tizen.TV.SPhysics
{
    /// <summary>
    /// Enumeration for SPhysics supported animation type
    /// </summary>
    public enum SPhysicsAnimationType
    {
        // Basic
        /// <summary>
        /// Snap animation, depend on damping, frequency and velocity.<br/>
        /// Physics properties : attr.Damping, attr.Frequency, attr.From(X,Y), attr.To(X,Y)
        /// </summary>
        Snap,
        /// <summary>
        /// Snap animation, after bounce back gradually.<br/>
        /// Physics properties : attr.Damping, attr.Frequency, attr.Force, attr.From(X,Y), attr.To(X,Y)
        /// </summary>
        Bounce,
        /// <summary>
        /// Cubic bezier animation, some oscillate near the 'to' position.<br/>
        /// Physics properties : attr.Duration, attr.From(X,Y), attr.To(X,Y)
        /// </summary>
        CurveElastic,
        /// <summary>
        /// Cubic bezier animation, some repeating effect near the 'to' position.<br/>
        /// Physics properties : attr.Duration, attr.From(X,Y), attr.To(X,Y)
        /// </summary>
        CurveRepeat,
        /// <summary>
        /// Cubic bezier animation, no special effect.<br/>
        /// Physics properties : attr.Duration, attr.From(X,Y), attr.To(X,Y)
        /// </summary>
        Curve,
        /// <summary>
        /// Opacify animation, increase the opacity of the portrait focused tile.<br/>
        /// </summary>
        SnapFocusInP,
        /// <summary>
        /// Opacify animation, decrease the opacity of the portrait unfocused tile.<br/>
        /// </summary>
        SnapFocusOutP,
        /// <summary>
        /// Opacify animation, decrease the opacity of the portrait barker tile.<br/>
        /// </summary>
        SnapFocusOutS,
        /// <summary>
        /// Bounce animation, depend on dynamics predefined.<br/>
        /// Physics properties : attr.From(X,Y), attr.To(X,Y)
        /// </summary>
        SnapElasticS,
        /// <summary>
        /// Bounce animation, depend on dynamics predefined.<br/>
        /// Physics properties : attr.Duration, attr.From(X,Y), attr.To(X,Y)
        /// </summary>
        BounceBackL,
        /// <summary>
        /// Bounce animation, depend on dynamics predefined.<br/>
        /// Physics properties : attr.Duration, attr.From(X,Y), attr.To(X,Y)
        /// </summary>
        BounceBackS,
        /// <summary>
        /// Snap animation, that is moved in list mode.<br/>
        /// Physics properties : attr.From(X,Y), attr.To(X,Y)
        /// </summary>
        SnapMoveP,
        /// <summary>
        /// Snap animation, the tile removed in list mode.<br/>
        /// Physics properties : attr.From(X,Y), attr.To(X,Y)
        /// </summary>
        SnapRemoveP,
        /// <summary>
        /// Snap animation, edited in and out.<br/>
        /// Physics properties : attr.From(X,Y), attr.To(X,Y)
        /// </summary>
        SnapInOutP,
        /// <summary>
        /// Snap animation, the tile appear in list mode.<br/>
        /// Physics properties : attr.From(X,Y), attr.To(X,Y)
        /// </summary>
        SnapAppearP,
        /// <summary>
        /// Snap animation, the tile in stacked layout.<br/>
        /// Physics properties : attr.From(X,Y), attr.To(X,Y)
        /// </summary>
        SnapAppearS,
        /// <summary>
        /// Cubic bezier animation, BezierOut.<br/>
        /// Physics properties : attr.Duration, attr.From(X,Y), attr.To(X,Y)
        /// </summary>
        BezierOut,
        /// <summary>
        /// Cubic bezier animation, BezierBasic.<br/>
        /// Physics properties : attr.Duration, attr.From(X,Y), attr.To(X,Y)
        /// </summary>
        BezierBasic,
        /// <summary>
        /// Cubic bezier animation, BezierBreatheIn.<br/>
        /// Physics properties : attr.Duration, attr.From(X,Y), attr.To(X,Y)
        /// </summary>
        BezierBreathIn,
        /// <summary>
        /// Cubic bezier animation, BezierBreatheOut.<br/>
        /// Physics properties : attr.Duration, attr.From(X,Y), attr.To(X,Y)
        /// </summary>
        BezierBreathOut,       
        /// <summary>
        /// Snap animation, move portrait tile when focus moved in list mode.<br/>
        /// Physics properties : attr.From(X,Y), attr.To(X,Y)
        /// </summary>
        SnapUnfocusMoveP,
        /// <summary>
        /// For User ControlPoint Bezier animation.
        /// </summary>
        Bezier,
        /// <summary>
        /// Linear animation.
        /// </summary>
        Linear
    }
}
