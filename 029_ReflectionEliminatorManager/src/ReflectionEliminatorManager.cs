/*
 * Edits a module with Mono.Cecil so that loader types inside it call plugin entry points directly.
 * For each entry point, the manager finds the type whose name matches the loader type and adds an
 * assembly reference. It then asks the factory for that loader's IL editor, appends a generated
 * direct-invoke method and patches the invoke method with a branch to it. Adding an assembly that
 * is already referenced first strips its earlier reference, branch and method. The single
 * ModuleDefinition field is shared by all of this and is disposed by SaveModule, so every edit
 * must come before the save.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Tizen;
using ReflectionEliminatorManager;
using Mono.Cecil;
using Mono.Cecil.Cil;
using System.IO;
using Tizen.TV.Service.ViewPlugin;

namespace ReflectionEliminatorManager
{
    /// <summary>
    /// Member names double as type names: a type in the module is matched by comparing its Name
    /// with the enum value's ToString, so ViewPluginLoader matches a type named "ViewPluginLoader".
    /// </summary>
    public enum LoaderType
    {
        ComponentLoader,            // CoBA loader
        ViewPluginLoader,           // View Plugin loader
        BPILoader,                  // BPI Loader
        Loader,
        None,
    };

    public class ReflectionEliminatorManager
    {
        /// <summary>
        /// Module read in the constructor and edited in memory by every public method; it is set to
        /// null when SaveModule disposes it.
        /// </summary>
        private ModuleDefinition module;
        private bool disposedValue = false;

        public ReflectionEliminatorManager(string reflectionEliminatorDLLPath)
        {
            module = ModuleDefinition.ReadModule(reflectionEliminatorDLLPath);
        }

        /// <summary>
        /// Any exception along the way is logged and swallowed, so the module may keep some edits,
        /// for example a reference added but no branch; if no type matches the loader type, nothing
        /// changes and nothing is logged.
        /// </summary>
        public void AddDirectInvokeMethods(EntryPoint entryPoint)
        {
            try
            {
                // The assembly is loaded only to read its simple name and version, which become
                // the reference added below.
                Assembly targetAssembly = Assembly.LoadFile(entryPoint.dllPath);
                string targetAssemblyName = targetAssembly.GetName().Name;

                // Calling this twice for the same assembly replaces the earlier edits instead of
                // stacking a second reference, method and branch; lookups there throw when
                // something is missing, and that ends up in the catch below.
                if (IsAlreadyReferencedAssembly(targetAssemblyName))
                {             
                    /* Remove already added direct invoke method */
                    RemoveDirectInvokeMethod(entryPoint.loaderType, targetAssemblyName);
                }

                // GetTypes includes nested types; only the first type whose name matches is
                // edited, because of the break.
                foreach (var type in module.GetTypes())
                {
                    if (Enum.IsDefined(typeof(LoaderType), entryPoint.loaderType) == true &&
                        type.Name == entryPoint.loaderType.ToString())
                    {
                        AddAssemblyReference(targetAssembly);

                        var ilEditor = ILEditorFactory.CreateILEditor(entryPoint.loaderType);

                        // Create Direct Invoke Method                      
                        var directInvokeMethod = ilEditor.CreateDirectInvokeMethod(module, entryPoint);
                        type.Methods.Add(directInvokeMethod);

                        // Add IF statement to Invoke method
                        var method = FindInvokeMethodFromType(type, ComData.InvokeFunctionName);
                        // The branch goes into the type's method named ComData.InvokeFunctionName;
                        // FindInvokeMethodFromType throws if there is none, after the reference
                        // and method were already added.
                        ilEditor.AddIFStatement(module, method, entryPoint, directInvokeMethod);

                        /* End of rewriting loader's IL code */
                        Log.Info(ComData.LogTag, "Success to rewrite - " + directInvokeMethod.Name);
                        break;
                    }
                }
            }          
            catch (Exception ex)
            {
                Log.Error(ComData.LogTag, "Failed to rewirte - " + entryPoint.dllPath + " " + ex.ToString());
            }         
        }

        /// <summary>
        /// Undoes AddDirectInvokeMethods for one assembly in three steps: drop the assembly
        /// reference, cut the branch out of the invoke method, then delete the
        /// DirectInvoke_&lt;assemblyName&gt; method. Helpers throw when the reference or method is
        /// missing, and nothing here catches it.
        /// </summary>
        public void RemoveDirectInvokeMethod(LoaderType loaderType, string assemblyName)
        {
            foreach (var type in module.GetTypes())
            {
                if (type.Name == loaderType.ToString())
                {
                    /* Remove Referenced Assembly in reflection eliminator */
                    RemoveReferencedAssembly(assemblyName);

                    /* Get Plugin Invoke Method for Props */
                    var ilEditor = ILEditorFactory.CreateILEditor(loaderType);
                    ilEditor.RemoveIFStatement(module, FindInvokeMethodFromType(type, ComData.InvokeFunctionName), assemblyName);

                    /* Remove Method */
                    var methodName = "DirectInvoke_" + assemblyName;
                    var method = GetMethodOfLoaderType(loaderType, methodName);
                    type.Methods.Remove(method);
                    Log.Info(ComData.LogTag, method.Name);
                    break;
                }
            }

        }

        /// <summary>
        /// Writes the edited module to path and then disposes it, so this must be the last call on
        /// the instance; when module is already null, nothing is written.
        /// </summary>
        public void SaveModule(string path)
        {
            if (module != null)
            {
                string filePath = module.FileName;

                // Saving over the file the module was read from goes through a sibling file: write
                // to path + "_back", dispose the module so the original is released, delete the
                // original, then rename. For path "a.dll" the temporary file is "a.dll_back".
                if (filePath == path)
                {
                    string newInvokeRemovedDLLPath = path + "_back";
                    module.Write(newInvokeRemovedDLLPath);
                    Dispose();

                    File.Delete(filePath);
                    File.Move(newInvokeRemovedDLLPath, filePath);
                }
                else
                {
                    module.Write(path);
                    Dispose();
                }
            }

        }

        /// <summary>
        /// Only the first call does anything; disposedValue keeps the module from being disposed
        /// twice.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    if (module != null)
                    {
                        module.Dispose();
                        module = null;
                    }      
                }

                disposedValue = true;
            }
        }
        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
        }

        AssemblyNameReference[] GetAllReferencesAssemblies()
        {
            return module.AssemblyReferences.ToArray();
        }

        /// <summary>
        /// Returns the first reference with a matching simple name; throws ArgumentNullException
        /// when none matches.
        /// </summary>
        AssemblyNameReference GetReferencedAssembly(string assemblyName)
        {
           foreach (var assembly in module.AssemblyReferences)
           {
               if (assembly.Name == assemblyName)
               {
                   return assembly;
               }
           }
           throw new ArgumentNullException("Cannot find matched assembly in all referenced assembly list.");
        }

        bool IsAlreadyReferencedAssembly(string assemblyName)
        {
            foreach (var assembly in module.AssemblyReferences)
            {
                if (assembly.Name == assemblyName)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// The reference carries only the assembly's simple name and version.
        /// </summary>
        void AddAssemblyReference(Assembly assembly)
        {
            var targetAssemblyName = assembly.GetName().Name;
            var targetAssemblyVersion = assembly.GetName().Version;

            module.AssemblyReferences.Add(new AssemblyNameReference(targetAssemblyName, targetAssemblyVersion));
        }

        void RemoveReferencedAssembly(string assemblyName)
        {
            AssemblyNameReference findedReference = GetReferencedAssembly(assemblyName);
            try
            {
                module.AssemblyReferences.Remove(findedReference);
            }
            catch (ArgumentNullException ex)
            {
                Log.Error(ComData.LogTag, ex.Message);
            }
        }

        /// <summary>
        /// Searches only the module's top-level types (module.Types), unlike the GetTypes loops
        /// above, and returns a new array of the first matching type's methods; throws when no type
        /// matches.
        /// </summary>
        MethodDefinition[] GetMethodListOfLoaderType(LoaderType loaderType)
        {
            foreach (var type in module.Types)
            {
                if (type.Name == loaderType.ToString())
                {
                    return type.Methods.ToArray();
                }
            }
            throw new ArgumentNullException("Cannot find type in ReflectionEliminator.");
        }

        /// <summary>
        /// The first method with that name wins; a missing one throws ArgumentNullException.
        /// </summary>
        MethodDefinition GetMethodOfLoaderType(LoaderType loaderType, string methodName)
        {
            foreach (var method in GetMethodListOfLoaderType(loaderType))
            {
                if (method.Name == methodName)
                {
                    return method;
                }
            }
            
            throw new ArgumentNullException("Cannot find methid in " + loaderType.ToString());
        }

        bool IsAlreadyAddedMethod(LoaderType loaderType, string methodName)
        {
            foreach (var method in GetMethodListOfLoaderType(loaderType))
            {
                if (method.Name.Equals(methodName))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first method named invokeMethodName in declaration order, so with overloads
        /// the earliest declared one is patched; throws ArgumentException if there is none.
        /// </summary>
        MethodDefinition FindInvokeMethodFromType(TypeDefinition type, string invokeMethodName)
        {
            foreach (var method in type.Methods)
            {
                if (method.Name == invokeMethodName)
                {
                    return method;
                }
            }
            throw new ArgumentException("Can't find Invoke method from " + type.Name);
        }
    }
}
