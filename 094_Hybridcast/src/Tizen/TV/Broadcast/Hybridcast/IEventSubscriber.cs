namespace Tizen.TV.Broadcast.Hybridcast
{
    /// <summary>
    /// Defines skeleton for classes providing support to
    /// set a subscriber and subsequently receive events.
    /// </summary>
    public interface IEventSubscriber
    {
        /// <summary>
        /// Sets the callback function that is invoked to notify about occurence
        /// of Event.
        /// </summary>
        /// <param name="handler">Delegate for event handler</param>
        void SetEventHandler(EventHandleFunc handler);
        /// <summary>
        /// Sets given event as subscribed
        /// </summary>
        /// <param name="eventType">Event Type to be subscribed</param>
        void SubscribeEvent(HybridcastEvent eventType);
        /// <summary>
        /// Sets given event as unsubscribed
        /// </summary>
        /// <param name="eventType">Event Type to be unsubscribed</param>
        void UnsubscribeEvent(HybridcastEvent eventType);
    }
}
