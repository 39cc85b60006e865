using System;

namespace Tizen.TV.Service.ContentService
{
    /// <summary>
    /// Provides event which receives all preview update event.
    /// </summary>
    public class ContentDBEvent : IDisposable
    {
        /// <summary>
        /// Preview updated event handler.
        /// </summary>
        public event EventHandler<ContentDBEventArgs> EventReceived;

        /// <summary>
        /// The message port.
        /// </summary>
        private ContentDBMessagePort dbPort;

        /// <summary>
        /// Constructor of the ContentDBEvent class.
        /// Create a message port for listening preview updating
        /// </summary>
        public ContentDBEvent()
        {
            dbPort = new ContentDBMessagePort();
        }

        /// <summary>
        /// Add preview event listener.
        /// </summary>
        /// <exception cref="System.InvalidOperationException"> Thrown when EventHandler is already registered. </exception>
        /// <since_tizen> 3 </since_tizen>
        public void Listen()
        {
            // The EventReceived value at this moment is what gets registered. Handlers added later
            // are not forwarded until Listen runs again. Registration happens before listening, so
            // the handler stays added even if Listen throws.
            if (this.EventReceived != null)
            {
                dbPort.AddCallback(this.EventReceived);
            }
            try
            {
                dbPort.Listen();
            }
            catch (Exception err)
            {
                // Only the message text is kept, and the original exception is not attached as
                // inner.
                throw new InvalidOperationException(err.Message);
            }
        }

        /// <summary>
        /// Remove preview event listener.
        /// </summary>
        /// <exception cref="System.InvalidOperationException"> Thrown when message port crash or invalid handle. </exception>
        /// <since_tizen> 3 </since_tizen>
        public void StopListening()
        {
            try
            {
                // The port is stopped before the handler is removed. If stopping throws, the
                // handler stays in the shared static handler list.
                dbPort.StopListening();
            }
            catch (Exception err)
            {
                throw new InvalidOperationException(err.Message);
            }
            if (this.EventReceived != null)
            {
                // Removal uses the current EventReceived value, which must match what Listen added
                // for the handler to leave the shared list.
                dbPort.RemoveCallback(this.EventReceived);
            }
        }

        /// <summary>
        /// Get the message port name
        /// </summary>
        /// <returns>message port name</returns>
        public string GetPortName()
        {
            return dbPort.GetPortName();
        }

        /// <summary>
        /// Dispose the memory
        /// </summary>
        /// <param name="disposing">true if this object is being disposed, false if it is being garbage collected.</param>
        /// <since_tizen> 3 </since_tizen>
        protected virtual void Dispose(bool disposing)
        {
            // Runs for both values of disposing and can throw InvalidOperationException out of
            // Dispose.
            StopListening();
        }

        /// <summary>
        /// Dispose the memory
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
