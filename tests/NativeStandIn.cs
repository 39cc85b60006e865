using System.Runtime.CompilerServices;
using Xunit;

// The stand-ins are process-wide (one platform, one main loop): test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // The parts' DllImports reach stubs/native through the platform stand-in's resolver.
    internal static class NativeStandIn
    {
        // The programs run one after another in this process leave thread-pool threads blocked in their waits; the
        // pool starts at enough threads that a later program's timers and socket callbacks don't queue behind them.
        [ModuleInitializer]
        internal static void Initialize()
        {
            Tizen.Internals.NativeLibraryResolver.Register();
            System.Threading.ThreadPool.SetMinThreads(128, 128);
            // The platform is up: the application and window managers' ready marks, which the parts' stubs and the
            // home's presentation wait for with no timeout.
            System.IO.File.WriteAllText("/run/.amd_ready", "");
            System.IO.File.WriteAllText("/run/.wm_ready", "");
            // The notification stand-in's shared store: this process's own (the programs it starts share it), no other run's.
            string notifications = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "notification-tests-" + System.Environment.ProcessId);
            System.Environment.SetEnvironmentVariable("TV_NOTIFICATION_DIR", notifications);
            System.AppDomain.CurrentDomain.ProcessExit += (_, _) =>
            {
                if (System.IO.Directory.Exists(notifications))
                    System.IO.Directory.Delete(notifications, true);
            };
        }
    }
}
