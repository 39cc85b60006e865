using System;

namespace Tizen.TV.Network.P2PLegacy
{
    /// <summary>
    /// Defines the StateChangedEventArgs class.
    /// </summary>
    public class StateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Stores the State of the event.
        /// </summary>
        private P2PLegacyState _state;

        /// <summary>
        /// Initializes a new instance of the StateChangedEventArgs class.
        /// </summary>
        /// <param name="state">Specifies P2PLegacyState.</param>
        internal StateChangedEventArgs(P2PLegacyState state)
        {
            // The native number is cast to the enum, so a value that P2PLegacyState does not
            // declare passes through unchanged.
            _state = state;
        }

        /// <summary>
        /// Gets the state of the event that indicates the P2PLegacyState.
        /// </summary>
        public P2PLegacyState State
        {
            get
            {
                return _state;
            }
        }
    }
}
