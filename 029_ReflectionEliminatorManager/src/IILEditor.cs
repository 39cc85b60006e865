/*
 * Contract for loader-specific IL editors: build a direct-invoke method, then insert into or cut
 * from a loader's invoke method the branch that calls it.
 */
using Mono.Cecil;

namespace ReflectionEliminatorManager
{
    public interface IILEditor
    {
        MethodDefinition CreateDirectInvokeMethod(ModuleDefinition module, EntryPoint entryPoint);
        void RemoveIFStatement(ModuleDefinition module, MethodDefinition targetMethod, string dllPath);
        void AddIFStatement(ModuleDefinition module, MethodDefinition targetMethod, EntryPoint entryPoint, MethodDefinition injectMethod);
    }
}
