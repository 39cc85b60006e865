using System.Runtime.CompilerServices;

namespace Tests
{
    // The parts' DllImports reach stubs/native through the platform stand-in's resolver.
    internal static class NativeStandIn
    {
        [ModuleInitializer]
        internal static void Initialize() => Tizen.Internals.NativeLibraryResolver.Register();
    }
}
