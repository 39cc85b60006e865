using System.Threading;
using System;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using Tizen.TV.Application.Fiber.Interop;
using Tizen.TV.Application.Fiber.FiberUtil;

namespace Tizen.TV.Application.Fiber
{
    /// <summary>
    /// Fiber synchronization context class.
    /// SynchronizationContext is a base mechanism to enable async await.
    /// </summary>
    public class FiberSynchronizationContext : SynchronizationContext, IDisposable
    {
        private BlockingCollection<Fiber> _workingCollection;
        private Thread _workerThread;
        private bool _isDisposed;

        /// <summary>
        /// Construct FiberSynchronizationContext
        /// </summary>
        public FiberSynchronizationContext() : this("Noname")
        {
        }
        /// <summary>
        /// Construct FiberSynchronizationContext
        /// </summary>
        /// <param name="contextName"> Context Name</param>
        public FiberSynchronizationContext(string contextName)
        {
            FiberSecurityUtil.CheckPrivilege();
            _workingCollection = new BlockingCollection<Fiber>();
            // Each context owns one dedicated thread, and every fiber posted here runs on it in
            // FIFO order.
            _workerThread = new Thread(DoWork)
            {
                Name = contextName,
                IsBackground = true
            };
            _workerThread.Start();
        }

        /// <summary>
        /// Destructor of FiberSynchronizationContext
        /// </summary>
        ~FiberSynchronizationContext()
        {
            DoDispose(false);
        }

        /// <summary>
        /// Return true if current tread is in worker
        /// </summary>
        public bool IsInWorker
        {
            get
            {
                // After Close sets _workerThread to null, this property throws
                // NullReferenceException.
                return Thread.CurrentThread.ManagedThreadId == _workerThread.ManagedThreadId;
            }
        }

        private void DoWork()
        {
            /* Need to call this method for async/await */
            SetSynchronizationContext(this);

            /* Processing fibers */
            while (!_isDisposed)
            {
                try
                {
                    // TryTake without a timeout returns at once, so this loop spins on an empty
                    // queue until the context is closed.
                    if (_workingCollection.TryTake(out Fiber fiber))
                    {
                        try
                        {
                            /* Do user's task */
                            fiber.Handler(fiber);
                            /* Success callback */
                            if (fiber.Success != null)
                            {
                                fiber.Success(fiber, fiber.Result);
                            }
                        }
                        catch (Exception e1)
                        {
                            try
                            {
                                /* Failure callback */
                                fiber.Failure(fiber, e1);
                            }
                            catch (Exception e2)
                            {
                                FiberLogger.Log("An exception occurred!\n" + e2);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    FiberLogger.Log("An exception occurred!\n" + e);
                }
            }
        }

        /* SynchronizationContext Api */
        /// <summary>
        /// Called when asynchronous messages are sent to this context.
        /// </summary>
        /// <param name="d">A SendOrPostCallback representing the method to execute in the synchronization context.</param>
        /// <param name="state">Data that should be passed to the callback delegate when it's executed.</param>
        public override void Post(SendOrPostCallback d, object state)
        {
            Fiber fiber = FiberFactory.Create();
            /* async user's code */
            fiber.Handler = (f) => { d(state); return Task.CompletedTask; };
            Post(fiber);
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            try
            {
                /* sync user's code */
                if (IsInWorker)
                {
                    d(state);
                    return;
                }
                TaskCompletionSource<bool> future = new TaskCompletionSource<bool>();

                Fiber fiber = FiberFactory.Create();
                fiber.Handler = async (f) => { WaitForWorkDone(d, state, future); };
                // This adds straight to the queue and skips Post(Fiber), so an exception from a
                // closed context reaches the outer catch and is only logged.
                _workingCollection.TryAdd(fiber);

                future.Task.Wait();
            }
            catch (Exception e)
            {
                FiberLogger.Log("Send exception : " + e);
            }
        }

        /* Fiber synchronization context api */
        /// <summary>
        /// Called when asynchronous messages are sent to this context.
        /// A new element will be added into Fiber queue
        /// </summary>
        /// <param name="fiber">A Fiber Instance</param>
        public void Post(Fiber fiber)
        {
            try
            {
                _workingCollection.TryAdd(fiber);
            }
            catch (Exception e)
            {
                FiberLogger.Log("An exception occurred! " + e);
            }
        }

        /// <summary>
        /// Method is not supported
        /// </summary>
        /// <param name="fiber">Not supported</param>
        public void Send(Fiber fiber)
        {
            throw new InvalidOperationException("Please use Post method. If you really want Send method then please ask .NET Runtime Part");
        }

        private void WaitForWorkDone(SendOrPostCallback d, Object state, TaskCompletionSource<bool> tcs)
        {
            try
            {
                d(state);
                tcs.SetResult(true);
            }
            catch (Exception e)
            {
                // Faulting the TaskCompletionSource makes Wait on the sending thread throw, and
                // the outer catch logs that failure.
                tcs.SetException(e);
            }
        }

        /// <summary>
        /// Dispose function
        /// </summary>
        public void Dispose()
        {
            FiberLogger.Log("SyncContext Dispose");
            DoDispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Clean up and release all resources.
        /// </summary>
        /// <param name="disposing">If true, destroy all resources</param>
        public virtual void DoDispose(bool disposing)
        {
            try
            {
                // A second Dispose returns early, because Close already set _isDisposed.
                if (_isDisposed)
                {
                    return;
                }

                // The finalizer path does nothing, so a context that is never disposed keeps its
                // worker thread running.
                if (!disposing)
                {
                    return;
                }

                Close();
            }
            catch (Exception e)
            {
                FiberLogger.Log("SynchronizationContext dispose exception : " + e);
                throw;
            }
            finally
            {
                FiberLogger.Log("Disposed");
            }
        }

        /// <summary>
        /// Close FiberSynchronizationContext
        /// </summary>
        public void Close()
        {
            _isDisposed = true;
            // Interrupt only affects a blocked thread, and the TryTake loop does not block; the
            // thread stops when it next checks _isDisposed.
            _workerThread.Interrupt();
            _workerThread = null;
            // A TryTake already running on the worker can hit the disposed collection; the
            // worker's catch logs that.
            _workingCollection.Dispose();
            _workingCollection = null;
        }
    }
}
