/*
 * Tests the fiber scheduler, fibers and their synchronization context. Results and failures come
 * back through the Then and Except callbacks. The tests route these into TaskCompletionSource
 * objects and wait on them with a time limit, so a hang fails the test instead of blocking it.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Tizen.TV.Application.Fiber;
using Xunit;

namespace Tests.P093
{
    public class FiberTests
    {
        [Fact]
        public void SchedulerWithOneSlotRunsTasksInQueueOrder()
        {
            // One slot means one task at a time, so the fifty tasks must finish in the order they
            // were queued.
            var scheduler = new FiberScheduler(1) { SchedulerName = "fibertest" };
            var order = new ConcurrentQueue<int>();
            var tasks = Enumerable.Range(0, 50).Select(i => scheduler.NewTask(() => order.Enqueue(i))).ToArray();

            Assert.True(Task.WaitAll(tasks, 5000));
            Assert.Equal(Enumerable.Range(0, 50), order);
        }

        [Fact]
        public void SchedulerRefusesNoSlot()
        {
            Assert.Throws<ArgumentOutOfRangeException>(() => new FiberScheduler(0));
        }

        [Fact]
        public void FiberRunsHandlerThenSuccess()
        {
            var done = new TaskCompletionSource<object>();
            Fiber fiber = FiberFactory.Create(async f =>
            {
                await f.Yield();
                // Param 21 doubled gives the 42 that Then receives as its result.
                f.Result = (int)f.Param * 2;
            });
            fiber.Param = 21;
            fiber.Then((f, result) => done.TrySetResult(result)).Except((f, e) => done.TrySetException(e));

            fiber.Run();

            Assert.True(done.Task.Wait(5000));
            Assert.Equal(42, done.Task.Result);
            Assert.Equal(FiberState.Completed, fiber.State);
        }

        [Fact]
        public void FiberPastItsTimeoutFailsWithTimeout()
        {
            var failed = new TaskCompletionSource<Exception>();
            bool succeeded = false;
            // The handler parks and never finishes on its own, so only the timeout can end the
            // fiber.
            Fiber fiber = FiberFactory.Create(f => f.Park());
            fiber.Then((f, r) => succeeded = true).Except((f, e) => failed.TrySetResult(e));

            fiber.RunWithTimeout(1000); // time for the thread pool to start the handler (it parks) on a busy machine

            Assert.True(failed.Task.Wait(5000));
            Assert.IsType<TimeoutException>(failed.Task.Result);
            Assert.Equal(FiberState.Canceled, fiber.State);
            Assert.False(succeeded);
            // Unparking releases the parked handler so it does not stay blocked after the test.
            fiber.Unpark();
        }

        [Fact]
        public void HandlerEndingAfterTheTimeoutLeavesOneFailureAndCanceled()
        {
            var failures = new ConcurrentQueue<Exception>();
            var ended = new TaskCompletionSource<bool>();
            Fiber fiber = FiberFactory.Create(async f =>
            {
                // The 2000 ms delay outlasts the 1000 ms timeout, so the timeout fires first and
                // the handler's own end comes later.
                try { await f.Delay(2000); }
                finally { ended.TrySetResult(true); }
            });
            fiber.Except((f, e) => failures.Enqueue(e));

            fiber.RunWithTimeout(1000);

            Assert.True(ended.Task.Wait(10000));
            Thread.Sleep(300); // the handler's failure reaches the fiber just after its finally
            Assert.IsType<TimeoutException>(Assert.Single(failures));
            Assert.Equal(FiberState.Canceled, fiber.State);
        }

        [Fact]
        public void SendFromTheContextsOwnThreadRunsAtOnce()
        {
            var context = new FiberSynchronizationContext("p093");
            var done = new TaskCompletionSource<bool>();
            // Send is called on the context's own thread, from inside the posted callback. If it
            // queued the work and waited, it would wait on itself, and done would never be set
            // within 5 s.
            context.Post(_ => context.Send(__ => done.TrySetResult(true), null), null);

            Assert.True(done.Task.Wait(5000));
            context.Dispose();
        }
    }
}
