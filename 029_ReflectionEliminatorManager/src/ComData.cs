/*
 * Constants shared across the tool: a log tag and a name.
 */
namespace ReflectionEliminatorManager
{
    class ComData
    {
        internal static readonly string LogTag = "DOTNET_REFLECTION_ELIMINATOR";
        internal static readonly string InvokeFunctionName = "DirectInvoke";
    }
}
