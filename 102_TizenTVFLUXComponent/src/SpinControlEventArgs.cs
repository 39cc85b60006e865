using Tizen.NUI;
using System;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// SpinControlEventArgs class for OnSpinControlEvent handle.
    /// </summary>
    public class SpinControlEventArgs : EventArgs
    {
        /// <summary>
        /// Event sent by SpinControl
        /// </summary>
        public EventTypes EventType;
        /// <summary>
        /// Called SpinControl Index
        /// </summary>
        public int SpinControlIndex;
        /// <summary>
        /// Current SpinControl DateTime
        /// </summary>
        public DateTime CurrentDateTime;

        /// <summary>
        /// Every field keeps its default value: SpinControlIndex is 0, CurrentDateTime is
        /// DateTime.MinValue, and EventType is its zero value.
        /// </summary>
        public SpinControlEventArgs(PickerBase control)
        {
        }
    }
}
