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
        }
    }
}
