using System;
using System.Threading;
using System.Threading.Tasks;

namespace Tizen.TV.Application.Fiber
{
    /// <summary>
    /// Fiber's text life cycle states
    /// </summary>
    public enum FiberState
    {
        /// <summary>
        /// Waits to be scheduled
        /// </summary>
        Pending,
        /// <summary>
        /// It's now running on thread
        /// </summary>
        Running,
        /// <summary>
        /// Completes successfully
        /// </summary>
        Completed,
        /// <summary>
        /// Something is wrong
        /// </summary>
        Failure,
        /// <summary>
        /// It's canceled
        /// </summary>
        Canceled,
        /// <summary>
        /// Parked
        /// </summary>
        Parked
    }
    /// <summary>
    /// Fiber interface
    /// </summary>
    public interface Fiber
    {
        /// <summary>
        /// Handler to execute user's logic
        /// </summary>
        Func<Fiber, Task> Handler { get; set; }

        /// <summary>
        /// Success callback
        /// </summary>
        Action<Fiber, object> Success { get; set; }

        /// <summary>
        /// Failure callback
        /// </summary>
        Action<Fiber, Exception> Failure { get; set; }

        /// <summary>
        /// An unique identifier in system level.
        /// Unless cancellation token is not set, set by system automatically.
        /// </summary>
        int Id { get; set; }

        /// <summary>
        /// Fiber's state.
        /// </summary>
        FiberState State { get; set; }

        /// <summary>
        /// Parameter
        /// </summary>
        object Param { get; set; }

        /// <summary>
        /// Result
        /// </summary>
        object Result { get; set; }

        /// <summary>
        /// Timeout to wait
        /// </summary>
        int Timeout { get; set; }

        /// <summary>
        /// FiberScheduler
        /// </summary>
        FiberScheduler Scheduler { get; set; }

        /// <summary>
        ///  Indicates continuation work with user's logic
        /// </summary>
        /// <param name="success">The Success callback</param>
        /// <returns>Current fiber to chain calls.</returns>
        Fiber Then(Action<Fiber, object> success);

        /// <summary>
        /// Indicates an error handling logic
        /// </summary>
        /// <param name="failure">Failure callback</param>
        /// <returns>Fiber instance to chain calls.</returns>
        Fiber Except(Action<Fiber, Exception> failure);

        /// <summary>
        ///  Runs user's logic
        /// </summary>
        void Run();

        /// <summary>
        /// Runs user's logic with timeout
        /// </summary>
        void RunWithTimeout(int millisecondsTimeout);

        /// <summary>
        ///  Cancel to run
        /// </summary>
        void Cancel();

        /// <summary>
        /// Unpark a fiber
        /// </summary>
        void Unpark();

        /// <summary>
        ///  Park the system. To resume it, use Unpark method.
        /// </summary>
        /// <returns> Task.</returns>
        Task Park();

        /// <summary>
        ///  Delay work. Actually, it is copy of Task.Delay
        /// </summary>
        /// <param name="ms">Delayed time in milli seconds</param>
        /// <returns>Task.</returns>
        Task Delay(int ms);

        /// <summary>
        ///  Yield an excution in fiber
        /// </summary>
        /// <returns>Task</returns>
        Task Yield();
    }
}
