using System;
using System.Reflection;

namespace Tizen.TV.Dotnet.ReflectionEliminator
{
    /// <summary>
    /// BPILoader can create BPI interface instance from BPI dll.
    /// BPI interface mustn't contain parameterized constructor.
    /// BPI interface must implement static function named Alloc(), which inderectly create Object.
    /// It will invoke static create function.
    /// </summary>
    public class BPILoader
    {
        private const string BPILOADER_ENTRY_POINT = "Alloc";

        /// <summary>
        /// Tries DirectInvoke first and falls back to reflection when it returns null or throws;
        /// exceptions from NormalInvoke are not caught here.
        /// </summary>
        public static object Invoke(Type loadingType, string dllPath)
        {
            object ret = null;
            try
            {
                ret = DirectInvoke(loadingType, dllPath);
                if (ret != null)
                {
                    TraceLogger.TTrace("Direct Invoke - " + dllPath);
                    return ret;
                }
            }
            catch (Exception e)
            {
                // A DirectInvoke failure is only traced, so the reflection path still runs.
                TraceLogger.TTrace(string.Format("Direct Invoke failed with Exception. Try Normal Invoke - {0}", e));
            }

            // DirectInvoke always returns null, so every call currently reaches this reflection
            // path.
            ret = NormalInvoke(loadingType, dllPath);
            TraceLogger.TTrace("Normal Invoke - " + dllPath + " ");
            return ret;
        }

        /// <summary>
        /// Returns the result of Alloc() from the first exported type assignable to loadingType
        /// that declares such a method; throws if none matches.
        /// </summary>
        private static object NormalInvoke(Type loadingType, string dllPath)
        {
            var assembly = ReflectionUtil.LoadAssembly(dllPath);
            // load implement class in assembly which is assignable to loadingType
            foreach (var type in assembly.ExportedTypes)
            {
                if (!loadingType.IsAssignableFrom(type))
                {
                    continue;
                }

                // GetMethod without binding flags finds only public methods, and it throws if
                // Alloc has overloads.
                var method = type.GetMethod(BPILOADER_ENTRY_POINT);
                if (method == null)
                {
                    continue;
                }
                // Null target and no arguments, so Alloc must be static and parameterless.
                return method.Invoke(null, null);
            }
            throw new Exception("Could not load type " + loadingType.FullName + " from assembly " + dllPath);
        }

        private static object DirectInvoke(Type loadingType, string dllPath)
        {
            return null;
        }
    }
}
