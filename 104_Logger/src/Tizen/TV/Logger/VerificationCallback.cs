namespace Tizen.TV.Logger
{
    /// <summary>
    /// It is verification callback on Adds event log.
    /// </summary>
    /// <param name="serviceName">The string value of Application or service name which add event log.</param>
    /// <param name="eventName">The string value of Event name of the event to add, it should be a predefined event name.</param>
    /// <param name="category">The string value of Category of the event, For example, "Performance".</param>
    /// <param name="description">The string value of Description of the event</param>
    public delegate void VerificationCallback(string serviceName, string eventName, string category, string description);
}
