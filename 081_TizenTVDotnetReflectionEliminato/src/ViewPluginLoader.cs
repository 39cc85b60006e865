/*
 * Loads a view plugin assembly by path, runs its factory's entry point and returns the object that
 * entry point fills in. Invoke tries DirectInvoke first. If that returns null or throws, it logs
 * through TraceLogger and falls back to NormalInvoke. NormalInvoke loads the assembly through
 * ReflectionUtil's per-path load context and calls the factory by reflection.
 */
using System;
using System.Reflection;

namespace Tizen.TV.Dotnet.ReflectionEliminator
{
    public class ViewPluginLoader
    {
        private const string VIEWPLUGIN_TYPE_NAME = "Tizen.TV.Service.ViewPlugin.Factory";
        private const string VIEWPLUGIN_ENTRY_POINT = "GetViewPlugin";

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
            // Assembly.GetType returns null when the name is absent, so a missing factory type
            // shows up as an exception from CreateInstance.
            Type type = assembly.GetType(VIEWPLUGIN_TYPE_NAME);
            object classInstance = Activator.CreateInstance(type);
            MethodInfo viewPluginMethod = type.GetMethod(VIEWPLUGIN_ENTRY_POINT);
            // The manager is made as GetViewPlugin's (ref) parameter type, ViewPlugin's ViewPluginVersionManager,
            // so this assembly needs no reference to ViewPlugin, which calls it.
            object viewPluginVersion = Activator.CreateInstance(viewPluginMethod.GetParameters()[0].ParameterType.GetElementType());
            // The entry point's return value is dropped; the result is the argument it populated.
            viewPluginMethod.Invoke(classInstance, new object[] { viewPluginVersion });
            return viewPluginVersion;
        }

        private static object DirectInvoke(string dllPath)
        {
            return null;
        }
    }
}
