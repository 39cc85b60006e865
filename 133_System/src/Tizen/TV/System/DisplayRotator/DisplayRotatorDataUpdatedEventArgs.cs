/*
 * Carries one snapshot of rotator status, orientation and angle to DataUpdated subscribers, with
 * values fixed at construction.
 */
using System;

using Tizen;

namespace Tizen.TV.System.DisplayRotator
{
    /// <summary>
    /// DisplayRotatorDataUpdatedEventArgs Class
    /// </summary>
    public class DisplayRotatorDataUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Internal, so only this assembly builds it, as the rotator's native callback does. The
        /// constructor also logs the three values at debug level.
        /// </summary>
        internal DisplayRotatorDataUpdatedEventArgs(DisplayRotatorStatus status, DisplayRotatorOrientation orientation, float angle)
        {
            Status = status;
            Orientation = orientation;
            Angle = angle;
            Log.Debug("DisplayRotator", "Status: " + Status.ToString() + " Orientation: " + Orientation.ToString() + "Angle: " + Angle.ToString()); 
        }
        /// <summary>
        /// Display rotator status
        /// </summary>
        public DisplayRotatorStatus Status { get; private set; }
        /// <summary>
        /// Display rotator orientation
        /// </summary>
        public DisplayRotatorOrientation Orientation { get; private set; }
        /// <summary>
        /// Display rotator angle
        /// </summary>
        public float Angle { get; private set; }
    }
}
