using System;

namespace Tizen.Bixby
{
    /// <summary>
    /// RequestEventArgs provides the data for the state request event.
    /// </summary>
    public class StateRequestEventArgs : EventArgs
    {
        /// <summary>
        /// The key is the native state handle's address, used to match the reply to its pending
        /// request.
        /// </summary>
        internal StateRequestEventArgs(long key)
        {
            AppStateHandlerKey = key;
        }

        /// <summary>
        /// Gets or sets the application state handler key.
        /// </summary>
        public long AppStateHandlerKey { get; internal set; }

        /// <summary>
        /// Sets or gets the application state.
        /// </summary>
        public string ApplicationState { internal get; set; } = null;
    }
}
