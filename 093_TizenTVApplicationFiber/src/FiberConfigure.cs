namespace Tizen.TV.Application.Fiber
{
    /// <summary>
    /// FiberConfigure 
    /// </summary>
    public class FiberConfigure
    {
        internal const string LOG_TAG = "FIBER";
        /// <summary>
        /// Default FiberScheduler's Tasks Queue
        /// </summary>
        public const int DEFAULT_SCHEDULER_QUEUE_SIZE = 100;

        /// <summary>
        /// Read and written without a lock, and nothing in these files reads it to size a pool.
        /// </summary>
        private static int maxThreads = 15;
        /// <summary>
        /// Gets and sets thread pool count of fiber library
        /// </summary>
        public static int MaxThreads
        {
            get { return maxThreads; }
            set { maxThreads = value; }
        }
    }
}
