using System;

namespace Tizen.TV.Network.P2PLegacy
{
    /// <summary>
    /// Defines the ConnectedEventArgs class.
    /// </summary>
    public class ConnectedEventArgs : EventArgs
    {
        /// <summary>
        /// Stores the error of the event.
        /// </summary>
        private P2PLegacyError _error;

        /// <summary>
        /// Initializes a new instance of the ConnectedEventArgs class.
        /// </summary>
        /// <param name="error">Specifies whether the connection of the P2P Legacy service is succeeded or not.</param>
        internal ConnectedEventArgs(P2PLegacyError error)
        {
            // Holds the native connect result as received. None signals success, and a code
            // outside the enum is kept as its raw number.
            _error = error;
        }

        /// <summary>
        /// Gets the error of the event that indicates the error of the P2P Legacy service connection result.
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
