using System;

namespace Tizen.TV.Network.P2PLegacy
{
    /// <summary>
    /// Defines the ActivationEventArgs class.
    /// </summary>
    public class ActivationEventArgs : EventArgs
    {
        /// <summary>
        /// Stores the error of the event.
        /// </summary>
        private P2PLegacyError _error;

        /// <summary>
        /// Initializes a new instance of the ActivationEventArgs class.
        /// </summary>
        /// <param name="error">Specifies whether the activation of the P2PLegacy service is succeeded or not.</param>
        internal ActivationEventArgs(P2PLegacyError error)
        {
            // Holds the native activation result as received. None signals success, and a code
            // outside the enum is kept as its raw number.
            _error = error;
        }

        /// <summary>
        /// Gets the error of the event that indicates the error of the P2PLegacy service activation result.
        /// </summary>
        public P2PLegacyError Error
        {
            get
            {
                return _error;
            }
        }
    }
}
