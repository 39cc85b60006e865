using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Tizen.TV.Application.Fiber.TizenBackend;
using Tizen.TV.Application.Fiber.Interop;
using Tizen.TV.Application.Fiber.FiberUtil;

namespace Tizen.TV.Application.Fiber
{
    /// <summary>
    /// FiberFactory
    /// </summary>
    public class FiberFactory
    {
        /// <summary>
        /// Returns a Fiber instance
        /// </summary>
        /// <returns>The Fiber instance</returns>
        public static Fiber Create()
        {
            // The privilege check runs before any fiber exists, so an unprivileged caller gets an
            // exception instead of an instance.
            FiberSecurityUtil.CheckPrivilege();
            Fiber fiber = new TizenFiber();
            // This sets the process-wide default scheduler, because TizenFiber forwards its
            // Scheduler property to FiberScheduler.Default.
            fiber.Scheduler = FiberScheduler.Default;
            fiber.State = FiberState.Pending;

            return fiber;
        }

        /// <summary>
        /// Returns a Fiber instance with handler
        /// </summary>
        /// <param name="handler">Fiber's execution logic.</param>
        /// <returns>The Fiber instance</returns>
        public static Fiber Create(Func<Fiber, Task> handler)
        {
            Fiber fiber = Create();
            // The handler is set after Create, so the privilege check and the default state still
            // apply.
            fiber.Handler = handler;

            return fiber;
        }
    }
}
