/*
 * Loads a component assembly by path, runs its factory's entry point and returns the object that
 * entry point fills in. Invoke tries DirectInvoke first. If that returns null or throws, it logs
 * through TraceLogger and falls back to NormalInvoke. NormalInvoke loads the assembly through
 * ReflectionUtil, which keeps one load context per path, and calls the factory by reflection.
 */
using System;
using System.Reflection;

namespace Tizen.TV.Dotnet.ReflectionEliminator
{
    public class ComponentLoader
    {
        private const string COBA_COMPONENT_TYPE_NAME = "Tizen.Tv.App.CoBA.Components.Factory";
        private const string COBA_ENTRY_POINT = "GetComponents";

        /// <summary>
        /// Exceptions from NormalInvoke are not caught here and reach the caller.
        /// </summary>
        public static object Invoke(string dllPath)
        {
            object ret = null;
            try
            {
                ret = DirectInvoke(dllPath);
                if (ret != null)
                {
                    TraceLogger.TTrace("Direct Invoke - " + dllPath);
                    return ret;
                }
            }
            catch (Exception e)
            {
                TraceLogger.TTrace(string.Format("Direct Invoke failed with Exception. Try Normal Invoke - {0}", e));
            }

            ret = NormalInvoke(dllPath);
            TraceLogger.TTrace("Normal Invoke - " + dllPath);
            return ret;
        }

        private static object NormalInvoke(string dllPath)
        {
            Assembly assembly = ReflectionUtil.LoadAssembly(dllPath);
            Type type = assembly.GetType(COBA_COMPONENT_TYPE_NAME);
            // Assembly.GetType returns null when the name is absent, so a missing factory type
            // shows up as an exception from CreateInstance.
            object classInstance = Activator.CreateInstance(type);
            MethodInfo cobaMethod = type.GetMethod(COBA_ENTRY_POINT);
            // The manager is made as GetComponents' (ref) parameter type, CoBA.Core's ComponentVersionManager,
            // so this assembly needs no reference to CoBA.Core, which calls it.
            object CoBANativeComponentVersion = Activator.CreateInstance(cobaMethod.GetParameters()[0].ParameterType.GetElementType());
            // The entry point's return value is dropped; the result is the argument it populated.
            cobaMethod.Invoke(classInstance, new object[] { CoBANativeComponentVersion });
            return CoBANativeComponentVersion;
        }

        private static object DirectInvoke(string dllPath)
        {
            return null;
        }
    }
}
