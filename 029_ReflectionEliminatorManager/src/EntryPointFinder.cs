/*
 * Finds the method a DLL exposes for direct invocation and works out which loader kind applies.
 * One overload loads the assembly and scans its types, nested types first. It takes the first
 * public method with a DescriptionAttribute whose text contains "@ReflectionEliminator", and reads
 * the loader kind from the text after the first colon. The other overload looks up a named class
 * and method and derives the loader kind from fixed type and method names held by the IL editors.
 * Both return an EntryPoint bundling path, type, method and loader kind, or null when nothing is
 * found.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using Tizen;

namespace ReflectionEliminatorManager
{
    public class EntryPoint
    {
        public string dllPath;
        public Type type;
        public MethodInfo methodInfo;
        public LoaderType loaderType;

        public EntryPoint(string dllPath, Type type, MethodInfo methodInfo, LoaderType loaderType)
        {
            this.dllPath = dllPath;
            this.type = type;
            this.methodInfo = methodInfo;
            this.loaderType = loaderType;
        }
    }
    public class EntryPointFinder
    {
        public static EntryPoint GetEntryPoint(string dllPath)
        {
            // Assembly.LoadFile loads the file into the running process. The first type in
            // GetTypes order that yields a match wins.
            Assembly assembly = Assembly.LoadFile(dllPath);
            Type[] types = assembly.GetTypes();

            foreach (Type type in types)
            {
                EntryPoint entryPoint = FindAddribute(dllPath, type);
                if (entryPoint != null)
                    return entryPoint;
            }
            return null;
        }

        public static EntryPoint GetEntryPoint(string dllPath, string className, string methodName)
        {
            try
            {
                Assembly assembly = Assembly.LoadFile(dllPath);
                Type type = assembly.GetType(className);

                // A load failure, a missing class or an ambiguous method name all end in the catch
                // below, which returns null. A missing class makes GetType return null, so
                // GetMethod throws.
                MethodInfo methodInfo = type.GetMethod(methodName);
                // methodInfo is null when no public method has that name. GetLoader reads
                // methodInfo.Name only after a type name matches, so an unlisted class still gets
                // an EntryPoint with LoaderType.None.
                return new EntryPoint(dllPath, type, methodInfo, GetLoader(type, methodInfo));
            }
            catch
            {
                Log.Info(ComData.LogTag, "Can't Find Entry Point - " + Path.GetFileName(dllPath) + " - " + className + " - " + methodName);
                return null;
            }
        }

        static EntryPoint FindAddribute(string dllPath, Type type)
        {
            // Nested types are searched depth-first before the type's own methods, so an attribute
            // on a nested type's method wins over one on the outer type.
            Type[] nestTypes = type.GetNestedTypes();
            if (nestTypes != null)
            {
                foreach(Type nestedType in nestTypes)
                {
                    EntryPoint entryPoint = FindAddribute(dllPath, nestedType);
                    if (entryPoint != null)
                        return entryPoint;
                }
            }

            // GetMethods returns only public methods, inherited ones included, and
            // GetCustomAttributes(true) also includes inherited attributes.
            MethodInfo[] methodInfos = type.GetMethods();
            if (methodInfos != null)
            {
                foreach (MethodInfo methodInfo in methodInfos)
                {
                    object[] attributes = methodInfo.GetCustomAttributes(true);

                    foreach (object attribute in attributes)
                    {
                        // The text check admits any attribute whose ToString contains
                        // "DescriptionAttribute". The as cast then keeps only DescriptionAttribute
                        // and its subclasses.
                        if (attribute.ToString().Contains("DescriptionAttribute"))
                        {
                            DescriptionAttribute descriptionAttribute = attribute as DescriptionAttribute;
                            if (descriptionAttribute != null)
                            {
                                string description = descriptionAttribute.Description;
                                if (description.Contains("@ReflectionEliminator"))
                                {
                                    Log.Info(ComData.LogTag, "RE Attribute : " + description);

                                    LoaderType loaderType = GetLoader(description);
                                    EntryPoint entryPoint = new EntryPoint(dllPath, type, methodInfo, loaderType);
                                    return entryPoint;
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }

        static LoaderType GetLoader(string description)
        {
            // The text is lowercased first, so "@ReflectionEliminator:BPI" splits into
            // ["@reflectioneliminator", "bpi"] and gives BPILoader. Only the segment after the
            // first colon is read, and an unknown value such as " bpi" with a leading space falls
            // through to None.
            string[] parsingResult = description.ToLowerInvariant().Split(':');

            if (!String.IsNullOrEmpty(parsingResult[1]))
            {
                if (parsingResult[1] == "coba")
                    return LoaderType.ComponentLoader;
                if (parsingResult[1] == "default")
                    return LoaderType.Loader;
                if (parsingResult[1] == "bpi")
                    return LoaderType.BPILoader;
                if (parsingResult[1] == "viewplugin")
                    return LoaderType.ViewPluginLoader;
            }
            return LoaderType.None;
        }

        public static LoaderType GetLoader(Type type, MethodInfo methodInfo)
        {
            // Compares full type name and method name pairs against the editors' constants. The
            // first matching pair decides, anything else gives None, and this overload never
            // returns Loader.
            if (type.FullName == CoBAComponentILEditor.TypeName && methodInfo.Name == CoBAComponentILEditor.MethodName)
                return LoaderType.ComponentLoader;
            else if (type.FullName == ViewPluginILEditor.TypeName && methodInfo.Name == ViewPluginILEditor.MethodName)
                return LoaderType.ViewPluginLoader;
            else if (type.FullName == BpiILEditor.TypeName && methodInfo.Name == BpiILEditor.MethodName)
                return LoaderType.BPILoader;
            else
                return LoaderType.None;
        }
    }
}
