namespace Tizen.TV.ContextAware
{
    using global::System;

    /// <summary>
    /// Event Type of context aware change.
    /// </summary>
    /// <since_tizen> 5 </since_tizen>
    public enum ContextAwareEventType
    {
        /// <summary>
        /// The add component
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        ADD_COMPONENT = 0,

        /// <summary>
        /// The remove component
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        REMOVE_COMPONENT,

        /// <summary>
        /// The channel added
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        CHANNEL_ADDED,

        /// <summary>
        /// The channel changed
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        CHANNEL_CHANGED,

        /// <summary>
        /// The channel removed
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        CHANNEL_REMOVED,

        /// <summary>
        /// These values arrive as the first argument of ChannelChangedCallback. An unknown native code
        /// comes through as an unnamed enum value rather than failing, so a switch over it needs a
        /// default case.
        /// </summary>
        ChannelListChanged = 0,
        ChannelRemoved = 1,
        STBChannelChanged = 2,
        OCRStatusChanged = 3,
        // The names the Live TV component (008) uses.
        ListChanged = ChannelListChanged,
        ListRemoved = ChannelRemoved
    }

    /// <summary>
    /// ChannelChangedEventArgs
    /// </summary>
    /// <since_tizen> 5 </since_tizen>
    public class ChannelChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The Context Aware Event Type
        /// </summary>
        private ContextAwareEventType eventType;

        /// <summary>
        /// The EventData
        /// </summary>
        private string eventData;

        /// <summary>
        /// The EventSize
        /// </summary>
        private int eventSize;

        /// <summary>
        /// Initializes a new instance of the ChannelChangedEventArgs class.
        /// </summary>
        /// <param name="eventType">Event Type</param>
        /// <param name="eventData">Event Data</param>
        /// <param name="eventSize"> Size</param>
        /// <since_tizen> 5 </since_tizen>
        internal ChannelChangedEventArgs(ContextAwareEventType eventType, string eventData, int eventSize)
        {
            // All three values are fixed at construction, and the constructor is internal, so only
            // this assembly can create these arguments.
            this.eventType = eventType;
            this.eventData = eventData;
            // The size is stored as given; it is never checked against the length of eventData.
            this.eventSize = eventSize;
        }

        /// <summary>
        /// Gets The Context Aware Event types
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public ContextAwareEventType EventType
        {
            get { return this.eventType; }
        }

        /// <summary>
        /// Gets The Context Aware Event Data.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public string EventData
        {
            get { return this.eventData; }
        }

        /// <summary>
        /// Gets The Context Aware Event Size.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public int EventSize
        {
            get { return this.eventSize; }
        }
    }
}
