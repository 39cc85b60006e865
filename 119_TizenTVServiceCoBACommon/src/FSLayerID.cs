namespace Tizen.TV.Service.CoBA.Common
{
    /// <summary>
    /// The queue a caller names by the thread it posts to: the GUI (main) thread, at once.
    /// </summary>
    public static class FSLayerID
    {
        public const FSEventManager.Priority GUIThread = FSEventManager.Priority.High;
    }
}
