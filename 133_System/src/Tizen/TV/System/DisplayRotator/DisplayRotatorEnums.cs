namespace Tizen.TV.System.DisplayRotator
{
    /// <summary>
    /// Display Rotator Orientation
    /// </summary>
    public enum DisplayRotatorOrientation
    {
        /// <summary>
        /// -1 marks a failed or unknown reading; the valid orientations are 0 to 3, in 90-degree
        /// clockwise steps.
        /// </summary>
        Invalid = -1,
        /// Regular portrait orientation.
        Portrait      = 0,
        /// Regular landscape orientation (90 degree clock-wise rotation).
        Landscape     = 1,
        /// Reversed portrait orientation (180 degree clock-wise rotation).
        PortraitReversed  = 2,
        /// Reversed landscape orientation (270 degree clock-wise rotation).
        LandscapeReversed = 3
    }

    /// <summary>
    /// Values are the integer results of native calls: 0 success, negatives failure, -2 when the
    /// device has no rotator.
    /// </summary>
    internal enum DisplayRotatorError
    {
        NotSupported = -2,
        Fail = -1,
        Success = 0
    }

    /// <summary>
    /// Display Rotator Status
    /// </summary>
    public enum DisplayRotatorStatus
    {
        /// Rotation breakdown
        BreakDown = -3,
        /// Undeterminable rotator status.
        Abnormal = -2,
        /// Display rotator is not ready
        NotReady = -1,
        /// Stopped
        Stopped  = 0,
        /// Rotating (Clock-wise)
        RunningClockwise = 1,
        /// Rotating (Counter-clock-wise)
        RunningCounterclockwise = 2,
        /// <summary>
        /// The names the apps use for the values above.
        /// </summary>
        RotatingClockwise = RunningClockwise,
        RotatingCounterclockwise = RunningCounterclockwise,
    }

}
