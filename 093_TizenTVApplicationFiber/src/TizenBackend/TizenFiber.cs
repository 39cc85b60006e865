/*
 * Runs a user's async handler as a cancellable task, tracks its life-cycle state and reports the
 * outcome through one Success and one Failure callback, which Then and Except set. Run or
 * RunWithTimeout queues the work on the shared scheduler. A single token source per run links
 * Cancel to Delay and Yield, the points where a running handler notices cancellation. Park
 * suspends the handler until another caller invokes Unpark.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Tizen.TV.Application.Fiber.Interop;
using Tizen.TV.Application.Fiber.FiberUtil;

namespace Tizen.TV.Application.Fiber.TizenBackend
{
    internal class TizenFiber : Fiber
    {
        private CancellationTokenSource cancelTokenSource;
        private CancellationTokenSource unparkTokenSource;
        public Func<Fiber, Task> Handler { get; set; }
        public Action<Fiber, object> Success { get; set; }
        public Action<Fiber, Exception> Failure { get; set; }
        public int Id { get; set; }
        public FiberState State { get; set; }
        public object Param { get; set; }
        public object Result { get; set; }
        public int Timeout { get; set; }
        /// <summary>
        /// Reads and writes the process-wide FiberScheduler.Default, so assigning it on one fiber
        /// changes the scheduler for every fiber.
        /// </summary>
        public FiberScheduler Scheduler
        {
            get { return FiberScheduler.Default; }
            set { FiberScheduler.Default = value; }
        }

        public void Cancel()
        {
            State = FiberState.Canceled;
            // Before any run there is no token source, so only State changes. Otherwise a task
            // that has not started is dropped, and a running handler stops at its next Delay or
            // Yield.
            cancelTokenSource?.Cancel();
        }
        public Fiber Except(Action<Fiber, Exception> failure)
        {
            Failure = failure;
            return this;
        }
        public async Task Park()
        {
            State = FiberState.Parked;

            unparkTokenSource = new CancellationTokenSource();
            try
            {
                // Unpark cancels this maximum-length wait; the cancellation exception is logged
                // and swallowed, and State returns to Running.
                await Task.Delay(Int32.MaxValue, unparkTokenSource.Token);
            }
            catch (Exception e)
            {
                FiberLogger.Log("Exception: " + e?.ToString());
            }

            State = FiberState.Running;
        }

        private Task createTask(Action action)
        {
            Task task = null;

            if (Scheduler != null)
            {
                task = Scheduler.NewTask(action);
            }
            else
            {
                task = Task.Factory.StartNew(action);
            }

            return task;
        }

        private Task createTask(Action action, CancellationToken token)
        {
            Task task = null;

            if (Scheduler != null)
            {
                task = Scheduler.NewTask(action, token);
            }
            else
            {
                task = Task.Factory.StartNew(action, token);
            }

            return task;
        }

        public void Run()
        {
            // A positive Timeout set beforehand routes through RunWithTimeout; zero or less runs
            // without a limit.
            if (Timeout > 0)
            {
                RunWithTimeout(Timeout);
            }
            else
            {
                cancelTokenSource = new CancellationTokenSource();
                // The async lambda becomes an Action, so the task ends at the handler's first
                // pending await. Id names this task, not the handler's completion; outcomes arrive
                // only through the callbacks.
                var task = createTask(async () =>
                {
                    try
                    {
                        State = FiberState.Running;
                        await Handler(this);
                        State = FiberState.Completed;
                        Success?.Invoke(this, Result);
                    }
                    catch (Exception e)
                    {
                        State = FiberState.Failure;
                        Failure?.Invoke(this, e);
                    }
                }, cancelTokenSource.Token);

                task.ConfigureAwait(false);
                Id = task.Id;
            }
        }

        public void RunWithTimeout(int millisecondsTimeout)
        {
            Timeout = millisecondsTimeout;
            cancelTokenSource = new CancellationTokenSource();

            var task = createTask(async () =>
            {
                try
                {
                    State = FiberState.Running;
                    // The handler runs on the default thread pool, not on Scheduler, and races a
                    // plain delay.
                    Task runner = Task.Run(async () =>
                    {
                        try
                        {
                            await Handler(this);
                        }
                        catch (Exception e)
                        {
                            // After a timeout State is Canceled, so a later exception, such as the
                            // one Delay throws, is not reported twice.
                            if (State != FiberState.Canceled)
                            {
                                State = FiberState.Failure;
                                Failure?.Invoke(this, e);
                            }
                        }
                    }, cancelTokenSource.Token);

                    Task timeout = Task.Delay(millisecondsTimeout);
                    Task completed = await Task.WhenAny(runner, timeout);
                    if (runner == completed)
                    {
                        // Success fires only while State is still Running, meaning the handler
                        // neither failed nor was cancelled.
                        await runner;
                        /* runner or thread work completes earilier than timeout */
                        if(State == FiberState.Running)
                        {
                            State = FiberState.Completed;
                            Success?.Invoke(this, Result);
                        }
                    }
                    else
                    {
                        // Example: with 500 ms and a handler awaiting Delay(1000), the delay wins
                        // at 500 ms, and Failure receives TimeoutException "timeout: 500"; at 1000
                        // ms Delay throws, which the runner ignores.
                        FiberLogger.Log("Cancel");
                        /* Cancel Task */
                        Cancel();
                        /* Timeout */
                        Failure?.Invoke(this, new TimeoutException("timeout: " + millisecondsTimeout));
                    }
                    runner = null;
                }
                catch (Exception e)
                {
                    Failure?.Invoke(this, e);
                }
            });

            task.ConfigureAwait(false);
            Id = task.Id;
        }

        public Fiber Then(Action<Fiber, object> success)
        {
            Success = success;
            return this;
        }

        public void Unpark()
        {
            unparkTokenSource?.Cancel();
        }

        /// <summary>
        /// Cancellation is checked only after the full wait, so a Cancel during it takes effect
        /// when the delay ends.
        /// </summary>
        public async Task Delay(int ms)
        {
            await Task.Delay(ms);
            cancelTokenSource?.Token.ThrowIfCancellationRequested();
        }

        public async Task Yield()
        {
            await Task.Yield();
            cancelTokenSource?.Token.ThrowIfCancellationRequested();
        }
    }
}
