/*
 * Creates plugin objects from assembly files. It either finds an exported type by its simple name
 * through reflection, or asks BPILoader for an implementation of an interface type.
 */
using System;
using System.Linq;
using System.Reflection;
using Tizen.TV.Dotnet.ReflectionEliminator;

namespace Tizen.TV.Service.CoBA.Core
{
    class AssemblyLoader
    {
        public static object CreateByName(string dllName, string className)
        {
            Assembly assembly = Assembly.LoadFile(dllName);

            if (assembly != null)
            {
                // Only the short type name is compared, so the first exported type with that name
                // wins whatever its namespace.
                Type myType = assembly.ExportedTypes.FirstOrDefault(type => type.Name == className);
                object instance = Activator.CreateInstance(myType);
                if (instance != null)
                {
                    return instance;
                }
            }
            // Reached only when the loaded assembly or the created instance is null.
            throw new Exception("Could not load type " + className + " from assembly " + dllName);
        }

        public static T CreateByIface<T>(string dllName) where T : class
        {
            TypeInfo targetType = typeof(T).GetTypeInfo();
            return (T)BPILoader.Invoke(targetType, dllName);
        }
    }
}
