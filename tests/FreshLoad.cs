using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Loader;

namespace Tests
{
    // A privilege check that refuses can't be seen twice in one process: 039 keeps every grant for
    // the process's (empty) label, and some parts check once in a static constructor. A test of a
    // refusal loads the part and 039 afresh here, under CYNARA_GRANTS that deny the privilege; the
    // rest (platform stand-ins, native stand-ins) is the one the other tests use.
    internal sealed class FreshLoad : AssemblyLoadContext
    {
        [DllImport("libc")]
        internal static extern int setenv(string name, string value, int overwrite);

        [DllImport("libc")]
        internal static extern int unsetenv(string name);

        private readonly string[] names;

        private FreshLoad(string part) : base("fresh " + part)
        {
            names = new[] { part, "Tizen.TV.Security" };
            ResolvingUnmanagedDll += (assembly, name) => NativeLibrary.Load(Path.Combine(AppContext.BaseDirectory, "libtvnative.so"));
        }

        protected override Assembly Load(AssemblyName name)
            => names.Contains(name.Name) ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;

        // The part's fresh copy, for a rule that only the first call in a process sets (e.g. 119's DB paths).
        internal static Assembly Part(string part) => new FreshLoad(part).LoadFromAssemblyName(new AssemblyName(part));

        // Calls the public static method of the part's fresh copy with the privilege denied; what the
        // call throws comes out as it is.
        internal static object CallDenied(string privilege, string part, string type, string method, params object[] args)
        {
            var context = new FreshLoad(part);
            MethodInfo m = context.LoadFromAssemblyName(new AssemblyName(part)).GetType(type, true).GetMethods()
                .Single(x => x.Name == method && x.GetParameters().Length == args.Length);
            setenv("CYNARA_GRANTS", "*,-" + privilege, 1);
            try
            {
                return m.Invoke(null, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            finally
            {
                unsetenv("CYNARA_GRANTS");
            }
        }
    }
}
