namespace Tizen.TV.Application
{
    /// <summary>
    /// The Priority class provides constants for the possible values of Priority.
    /// </summary>
    public enum Priority
    {
        /// <summary>
        /// Black type app_context_h command handle.
        /// </summary>
        Monopoly = 1,
        /// <summary>
        /// Red type app_context_h command handle.
        /// </summary>
        High = 2,
        /// <summary>
        /// Orange type app_context_h command handle.
        /// </summary>
        Normal = 3,
        /// <summary>
        /// Yellow type app_context_h command handle.
        /// </summary>
        Low = 4,
    }
}
