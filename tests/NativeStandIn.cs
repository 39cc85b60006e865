using System.Runtime.CompilerServices;
using Xunit;

// The stand-ins are process-wide (one platform, one main loop): test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // The parts' DllImports reach stubs/native through the platform stand-in's resolver.
    internal static class NativeStandIn
    {
        [ModuleInitializer]
        internal static void Initialize() => Tizen.Internals.NativeLibraryResolver.Register();
    }
}
