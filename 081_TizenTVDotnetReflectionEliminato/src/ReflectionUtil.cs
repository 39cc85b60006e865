using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using Tizen.System;     // PlatformConfig

namespace Tizen.TV.Dotnet.ReflectionEliminator
{
    /// <summary>
    /// This class will load assembly from the dll path instead of assembly in GAC.
    /// Each dll path gets its own AssemblyLoadContext, which is kept per process.
    /// Dependencies of assemblies under the RW app path are resolved from the same directory.
    /// </summary>
    internal static class ReflectionUtil
    {
        // if we store REAssemblyLoaders just Dictionary directly, system could seem bad performance or crash due to thread safety issue
        internal static ConcurrentDictionary<string, REAssemblyLoader> RELoaders =
            new ConcurrentDictionary<string, REAssemblyLoader>();
        /// <summary>
        /// Repeated loads of one path reuse its context, so the same file is not loaded twice into
        /// separate contexts.
        /// </summary>
        internal static Assembly LoadAssembly(string assemblyPath)
        {
            // The loader argument is built even when the key exists; that extra instance is
            // dropped, but its constructor still runs and may hook Resolving.
            REAssemblyLoader loader = RELoaders.GetOrAdd(assemblyPath, new REAssemblyLoader(assemblyPath));
            return loader.LoadFromAssemblyPath(assemblyPath);
        }
        // SHOULD NOT use "System.Environment.CurrentDirectory",
        // this assembly is tizen app service and Environment.CurrentDirectory varied according to launch type system and user application
        internal static readonly string RWAppPath = PlatformConfig.GetEnv("TZ_SYS_RW_APP");
    }
    
    internal class REAssemblyLoader : AssemblyLoadContext
    {
        private readonly string rootPath;
        public REAssemblyLoader(string assemblyPath)
        {
            // Path.GetDirectoryName drops the trailing separator, so "/" is added back before
            // joining it with file names.
            rootPath = Path.GetDirectoryName(assemblyPath) + "/";

            // Only contexts for libraries under the RW app path look up missing dependencies in
            // their own directory.
            if (rootPath.StartsWith(ReflectionUtil.RWAppPath))
            {
                Resolving += OnResolving;
            }
        }

        /// <summary>
        /// Returning null defers to the default context, so shared framework assemblies come from
        /// there and Resolving runs only when that fails.
        /// </summary>
        protected override Assembly Load(AssemblyName assemblyName)
        {
            return null;
        }

        private Assembly Resolve(AssemblyName assemblyName)
        {
            // A dependency name "Foo" under "/dir/" is looked up as "/dir/Foo.dll"; a missing file
            // returns null so resolution can go on.
            if (File.Exists(rootPath + assemblyName.Name + ".dll"))
            {
                Log.Debug("DOTNET_REFLECTION_ELIMINATOR", "Resolve - " + rootPath + assemblyName.Name + ".dll");
                return LoadFromAssemblyPath(rootPath + assemblyName.Name + ".dll");
            }
            
            return null;
        }

        private Assembly OnResolving(AssemblyLoadContext context, AssemblyName assemblyName)
        {
            Log.Debug("DOTNET_REFLECTION_ELIMINATOR", "OnResolving - " + assemblyName.Name);
            return Resolve(assemblyName);
        }
    }
}
