/*
 * Builds objects from assemblies picked at run time, in two ways: by file path plus a public
 * type's simple name, using its parameterless constructor, or by assembly name plus a type
 * assignable to T that offers an Alloc factory. Both return the first match and throw a plain
 * Exception naming the type and assembly when none is found.
 */
using System;
using System.Linq;
using System.Reflection;


namespace Tizen.Tv.App.FirstScreen.Common
{
    public class AssemblyLoader
    {
        public static object CreateByName(string dllName, string className)
        {
            Assembly assembly = Assembly.LoadFile(dllName);

            if (assembly != null)
            {
                // Only the simple Name is compared, so the namespace is ignored and the first of
                // two same-named public types wins.
                Type type = assembly.ExportedTypes.FirstOrDefault(t => t.Name == className);
                if (type != null)
                {
                    object obj = Activator.CreateInstance(type);

                    if (obj != null)
                    {
                        return obj;
                    }
                }
            }
            throw new Exception("Could not load type " + className + " from assembly " + dllName);
        }

        public static T CreateByIface<T>(string dllName) where T: class
        {
            TypeInfo iface = typeof(T).GetTypeInfo();
            AssemblyName aname = new AssemblyName(dllName);
            Assembly assembly = Assembly.Load(aname);

            if(assembly != null)
            {
                foreach(TypeInfo ti in assembly.DefinedTypes)
                {
                    if(iface.IsAssignableFrom(ti))
                    {
                        // GetMethod finds only public methods, and Invoke with a null target means
                        // Alloc must be static and parameterless; its result is cast to T.
                        MethodInfo method = ti.GetMethod("Alloc");
                        if(method != null)
                        {
                            T plugin = (T)method.Invoke(null, null);
                            return plugin;
                        }
                    }
                }
            }
            throw new Exception("Could not load type " + typeof(T).FullName + " from assembly " + dllName);
        }
    }
}
