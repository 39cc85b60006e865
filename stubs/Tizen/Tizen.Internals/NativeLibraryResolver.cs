// Stand-in for the TV's native libraries: every library name the process can't find is pointed at
// libtvnative.so, built from stubs/native/*.c beside this assembly.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Loader;

namespace Tizen.Internals
{
    public static class NativeLibraryResolver
    {
        private static IntPtr handle;
        private static bool registered;

        [ModuleInitializer]
        internal static void Initialize() => Register();

        public static void Register()
        {
            lock (typeof(NativeLibraryResolver))
            {
                if (registered)
                {
                    return;
                }
                registered = true;
                AssemblyLoadContext.Default.ResolvingUnmanagedDll += Resolve;
                // A plug-in loaded in a context of its own (Assembly.LoadFile) asks that context.
                AppDomain.CurrentDomain.AssemblyLoad += (sender, e) => Hook(AssemblyLoadContext.GetLoadContext(e.LoadedAssembly));
            }
        }

        private static readonly System.Collections.Generic.HashSet<AssemblyLoadContext> hooked = new System.Collections.Generic.HashSet<AssemblyLoadContext>();

        private static void Hook(AssemblyLoadContext context)
        {
            lock (hooked)
            {
                if (context != null && context != AssemblyLoadContext.Default && hooked.Add(context))
                {
                    context.ResolvingUnmanagedDll += Resolve;
                }
            }
        }

        /// <summary>
        /// Ignores the assembly and the name asked for: the first call loads libtvnative.so from
        /// the app's base folder, else this assembly's folder, and every call returns that cached
        /// handle.
        /// </summary>
        private static IntPtr Resolve(Assembly assembly, string name)
        {
            if (handle == IntPtr.Zero)
            {
                string path = Path.Combine(AppContext.BaseDirectory, "libtvnative.so");
                if (!File.Exists(path))
                {
                    path = Path.Combine(Path.GetDirectoryName(typeof(NativeLibraryResolver).Assembly.Location), "libtvnative.so");
                }
                handle = NativeLibrary.Load(path);
            }
            return handle;
        }
    }
}
