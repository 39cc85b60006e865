/*
 * Wraps the platform DisplayRotator and turns each of its data updates into a simpler
 * DisplayRotated event. The event carries whether the screen is rotating, which way, and the
 * reported angle. The constructor subscribes only when the platform reports support, and Dispose
 * removes that subscription.
 */
using System;
using Tizen.TV.System.DisplayRotator;

namespace Tizen.TV.Service.Ambient
{
    internal class DisplayRotateManager : IDisposable
    {
        internal delegate void DisplayRotateHandler(bool isRotating, RotationDirectionTypes rotationDirection, float angle);
        internal event DisplayRotateHandler DisplayRotated;
        private DisplayRotator displayRotator = null;
        /// <summary>
        /// If the rotator is unsupported or construction throws, the error is only logged and the
        /// object still gets built, but DisplayRotated is never raised.
        /// </summary>
        public DisplayRotateManager()
        {
            try
            {
                if (DisplayRotator.IsSupported == false)
                {
                    Util.SerialLog.E("DisplayRotator is not supported !!!");
                }
                else
                {
                    Util.SerialLog.E("Create DisplayRotator instance");
                    displayRotator = new DisplayRotator();
                    displayRotator.DataUpdated += OnDataUpdated;
                }
            }
            catch(Exception e)
            {
                Util.SerialLog.E(e.ToString());
            }
        }

        private void OnDataUpdated(object sender, DisplayRotatorDataUpdatedEventArgs e)
        {
            try
            {
                Util.StandardLog.I($"DisplayRotator Status : {e.Status} , Orientation : {e.Orientation} , Angle : {e.Angle}");

                // Any status other than the two rotating ones reports false with
                // RotationDirectionTypes.Invalid, while the angle is still passed through
                // unchanged.
                bool isRotating = false;
                RotationDirectionTypes rotationDirection = RotationDirectionTypes.Invalid;

                if (e.Status == DisplayRotatorStatus.RotatingClockwise)
                {
                    isRotating = true;
                    rotationDirection = RotationDirectionTypes.Clockwise;
                }
                else if (e.Status == DisplayRotatorStatus.RotatingCounterclockwise)
                {
                    isRotating = true;
                    rotationDirection = RotationDirectionTypes.Counterclockwise;
                }

                DisplayRotated?.Invoke(isRotating, rotationDirection, e.Angle);
            }
            catch(Exception ex)
            {
                // Exceptions here, including those thrown by DisplayRotated subscribers, are
                // logged by message only and do not propagate back into the DisplayRotator
                // callback.
                Util.SerialLog.E(ex.Message);
            }
        }

        public void Dispose()
        {
            // A repeated Dispose, or one after an unsupported constructor, returns here as a
            // no-op.
            if(displayRotator == null)
            {
                return;
            }

            displayRotator.DataUpdated -= OnDataUpdated;
            displayRotator = null;
        }
    }
}
