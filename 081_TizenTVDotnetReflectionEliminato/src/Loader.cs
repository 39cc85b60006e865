/*
 * Loads an assembly from a path and calls a named public method on a new instance of a named
 * class, returning whatever that method returns. Invoke tries DirectInvoke first. On a null result
 * or an exception it logs and falls back to NormalInvoke, which loads through ReflectionUtil so
 * each path keeps its own load context.
 */
using System;
using System.Reflection;
using System.Collections.Concurrent;

namespace Tizen.TV.Dotnet.ReflectionEliminator
{
    public class Loader
    {
        public static object Invoke(string dllPath, string classFullName, string methodName, params object[] parameters)
        {
            object ret = null;
            try
            {
                ret = DirectInvoke(dllPath, classFullName, methodName, parameters);
                if (ret != null)
                {
                    TraceLogger.TTrace("Direct Invoke - " + dllPath + ", " + classFullName + ", " + methodName);
                    return ret;
                }
            }
            catch (Exception e)
            {
                TraceLogger.TTrace(string.Format("Direct Invoke failed with Exception. Try Normal Invoke - {0}", e));
            }

            ret = NormalInvoke(dllPath, classFullName, methodName, parameters);
            TraceLogger.TTrace("Normal Invoke - " + dllPath + ", " + classFullName + ", " + methodName);
            return ret;
        }

        private static object NormalInvoke(
            string dllPath, string classFullName, string methodName, object[] parameters)
        {
            var assembly = ReflectionUtil.LoadAssembly(dllPath);
            // Passing true makes GetType throw when the class is not found, rather than return
            // null.
            var classInstance = assembly.GetType(classFullName, true);
            var method = classInstance.GetMethod(methodName);
            // The class needs a public parameterless constructor, and an instance is made even
            // when the method is static.
            object instance = Activator.CreateInstance(classInstance);
            return method.Invoke(instance, parameters);
        }

        private static object DirectInvoke(
            string dllPath, string classFullName, string methodName, object[] parameters)
        {
            return null;
        }
    }
}
