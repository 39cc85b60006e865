using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Tizen.TV.Application.Fiber.Interop;
using Tizen.TV.Application.Fiber.FiberUtil;
using System.ComponentModel;

namespace Tizen.TV.Application.Fiber
{
    /// <summary>
    /// FiberScheduler
    /// </summary>
    /// <since_tizen> 5.5 </since_tizen>
    public class FiberScheduler : TaskScheduler
    {
        private TaskFactory taskFactory = null;

        /// <summary>
        /// FiberScheduler
        /// </summary>
        public FiberScheduler() : this(FiberConfigure.DEFAULT_SCHEDULER_QUEUE_SIZE)
        {
        }

        /// <summary>
        /// FiberScheduler
        /// </summary>
        /// <param name="maxDegreeOfParallelism"></param>
        public FiberScheduler(int maxDegreeOfParallelism)
        {
            // The privilege check comes first, so an unprivileged caller gets that exception even
            // when the argument is out of range.
            FiberSecurityUtil.CheckPrivilege();
            if (maxDegreeOfParallelism < 1)
            {
                throw new ArgumentOutOfRangeException("maxDegreeOfParallelism");
            }

            _maxDegreeOfParallelism = maxDegreeOfParallelism;
        }

        /// <summary>
        /// Indicates the current thread is processing work items.
        /// </summary>
        [ThreadStatic]
        private static bool _currentThreadIsProcessingItems;
        /// <summary>
        /// The list of tasks to be executed
        /// </summary>
        private readonly LinkedList<Task> _tasks = new LinkedList<Task>(); // protected by lock(_tasks)
        /// <summary>
        /// The maximum concurrency level allowed by this scheduler.
        /// </summary>
        private readonly int _maxDegreeOfParallelism;
        /// <summary>
        /// Number of delegates queued or currently processing work items.
        /// </summary>
        private int _delegatesQueuedOrRunning = 0; // protected by lock(_tasks)
        private string _schedulerName = string.Empty;
        /// <summary>
        /// Gets or sets scheduler's name
        /// </summary>
        public string SchedulerName
        {
            get
            {
                return _schedulerName;
            }
            set
            {
                _schedulerName = value;
            }
        }

        /// <summary>
        /// Queues a task to the scheduler.
        /// </summary>
        /// <param name="task">The task to be queued.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected sealed override void QueueTask(Task task)
        {
            lock (_tasks)
            {
                _tasks.AddLast(task);
                // At most _maxDegreeOfParallelism pool work items drain the queue at once; any
                // further task just waits in the list for a running drainer to reach it.
                if (_delegatesQueuedOrRunning < _maxDegreeOfParallelism)
                {
                    // The counter is raised inside the lock, before the work item starts, so two
                    // concurrent QueueTask calls cannot both see room for the last slot.
                    ++_delegatesQueuedOrRunning;
                    NotifyThreadPoolOfPendingWork();
                }
            }
        }
        /// <summary>
        /// with QueueTask()
        /// </summary>
        private void NotifyThreadPoolOfPendingWork()
        {
            // The Unsafe variant does not capture the caller's execution context, so work items
            // never run with the queuing thread's ambient state.
            ThreadPool.UnsafeQueueUserWorkItem(_ =>
            {
                // Note that the current thread is now processing work items.
                // This is necessary to enable inlining of tasks into this thread.
                _currentThreadIsProcessingItems = true;
                String OriginalThreadName = null;
                if (!String.IsNullOrEmpty(SchedulerName))
                {
                    // Renaming happens only when a name is set, and the old name is kept so the
                    // pooled thread can get it back afterwards.
                    OriginalThreadName = PThreadUtil.GetThreadName();
                    PThreadUtil.SetThreadName(SchedulerName);
                    FiberLogger.Log("Change ThreadName: Before: " + OriginalThreadName + " To " + SchedulerName);
                }

                try
                {
                    // Process all available items in the queue.
                    while (true)
                    {
                        Task item;
                        lock (_tasks)
                        {
                            // When there are no more items to be processed,
                            // note that we're done processing, and get out.
                            if (_tasks.Count == 0)
                            {
                                // The decrement happens under the same lock as the emptiness
                                // check, so a task queued right after it starts a fresh drainer
                                // rather than being stranded.
                                --_delegatesQueuedOrRunning;
                                break;
                            }

                            item = _tasks.First.Value;
                            _tasks.RemoveFirst();
                        }

                        // Execute the task we pulled out of the queue
                        TryExecuteTask(item);
                    }
                }
                // We're done processing items on the current thread
                finally { _currentThreadIsProcessingItems = false; }
                // Restoring sits outside the finally, so if a task throws through TryExecuteTask
                // the pool thread keeps the scheduler's name.
                if (!String.IsNullOrEmpty(OriginalThreadName))
                {
                    PThreadUtil.SetThreadName(OriginalThreadName);
                    FiberLogger.Log("Restore ThreadName: " + OriginalThreadName);
                }
            }, null);
        }

        /// <summary>
        /// Attempts to execute the specified task on the current thread.
        /// </summary>
        /// <param name="task">The task to be executed.</param>
        /// <param name="taskWasPreviouslyQueued">Indicates whether the task was previously queued.</param>
        /// <returns>Whether the task could be executed on the current thread.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected sealed override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
        {
            // If this thread isn't already processing a task, we don't support inlining
            if (!_currentThreadIsProcessingItems) return false;

            // If the task was previously queued, remove it from the queue
            if (taskWasPreviouslyQueued)
                // Try to run the task.
                if (TryDequeue(task))
                    return TryExecuteTask(task);
                else
                    return false;
            else
                return TryExecuteTask(task);
        }


        /// <summary>
        /// Attempts to remove a previously scheduled task from the scheduler.
        /// </summary>
        /// <param name="task">The task to be removed.</param>
        /// <returns>Whether the task could be found and removed.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected sealed override bool TryDequeue(Task task)
        {
            // A false result means a drainer already took the task, so inlining is refused rather
            // than running it twice.
            lock (_tasks) return _tasks.Remove(task);
        }

        /// <summary>
        /// Gets the maximum concurrency level supported by this scheduler.
        /// </summary>
        public sealed override int MaximumConcurrencyLevel
        {
            get { return _maxDegreeOfParallelism; }
        }

        /// <summary>
        /// Gets an enumerable of the tasks currently scheduled on this scheduler.
        /// </summary>
        /// <returns>An enumerable of the tasks currently scheduled.</returns>
        /// <exception cref="System.NotSupportedException">Occurs when locks are not taken.
        /// </exception>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected sealed override IEnumerable<Task> GetScheduledTasks()
        {
            bool lockTaken = false;
            try
            {
                // TryEnter without a timeout fails at once under contention, and
                // NotSupportedException is the contract debuggers expect for that case.
                Monitor.TryEnter(_tasks, ref lockTaken);
                // The live list is returned and the lock is released on exit, so callers enumerate
                // without the lock held.
                if (lockTaken) return _tasks;
                else throw new NotSupportedException();
            }
            finally
            {
                if (lockTaken) Monitor.Exit(_tasks);
            }
        }

        /// <summary>
        /// Create New Task with action
        /// </summary>
        /// <param name="action">Action will be processed with New Task</param>
        /// <returns>The Task Instance</returns>
        public Task NewTask(Action action)
        {
            // The factory is created lazily without a lock, so concurrent first calls may each
            // build one; every such factory targets this same scheduler.
            if (taskFactory == null)
            {
                taskFactory = new TaskFactory(this);
            }

            return taskFactory.StartNew(action);
        }

        /// <summary>
        /// Create New Task with action and cancellation token 
        /// </summary>
        /// <param name="action">Action will be processed with New Task</param>
        /// <param name="cancellationToken">Cancellation token source token</param>
        /// <returns>The Task Instance</returns>
        public Task NewTask(Action action, CancellationToken cancellationToken)
        {
            if (taskFactory == null)
            {
                taskFactory = new TaskFactory(this);
            }

            return taskFactory.StartNew(action, cancellationToken);
        }

        private static Object _defaultLock = new Object();

        private static FiberScheduler defaultScheduler = null;
        /// <summary>
        /// Gets or sets defalt FiberScheduler
        /// </summary>
        public static FiberScheduler Default
        {
            get { return defaultScheduler; }
            set
            {
                // Only the setter takes the lock; the getter reads the field unlocked.
                lock (_defaultLock)
                {
                    defaultScheduler = value;
                }
            }
        }
    }
}
