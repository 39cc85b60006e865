/*
 * Shared constants: a log tag, metadata keys used to find installed apps, type and method name
 * pairs looked for as entry points, and file paths for the eliminator DLL, its native image, the
 * temp work area and a completion flag.
 */
namespace ReflectionEliminatorService
{
    class ComData
    {
        internal static readonly string LogTag = "DOTNET_REFLECTION_ELIMINATOR";

        /// <summary>
        /// Apps with this key have every non native DLL in their shared resource path scanned,
        /// without a type or method name.
        /// </summary>
        internal static readonly string MetadataKeyReflectionEliminator = "http://quavilor.com/tv/metadata/support-reflection-eliminator";
        
        /// <summary>
        /// Name pair passed to EntryPointFinder for Comp*.dll files from apps that carry
        /// MetadataKeyCoBAComponent.
        /// </summary>
        internal static readonly string CoBAComponentTypeName = "Tizen.Tv.App.CoBA.Components.Factory";
        internal static readonly string CoBAComponentMethodName = "GetComponents";
        internal static readonly string MetadataKeyCoBAComponent = "http://developer.quavilor.com/tizen/metadata/support-fs-external-component";

        /// <summary>
        /// Name pair passed to EntryPointFinder for ViewPlugin*.dll files from apps that carry
        /// MetadataKeyViewPlugin.
        /// </summary>
        internal static readonly string ViewPluginTypeName = "Tizen.TV.Service.ViewPlugin.Factory";
        internal static readonly string ViewPluginMethodName = "GetViewPlugin";
        internal static readonly string MetadataKeyViewPlugin = "http://developer.quavilor.com/tizen/metadata/support-view-plugin";

        /// <summary>
        /// Looked up by InitializeCommand in one fixed ImplViewDB.dll path.
        /// </summary>
        internal static readonly string BPITypeName = "Tizen.Tv.App.CoBA.ViewDB.ImplDB";
        internal static readonly string BPIMethodName = "Alloc";

        /// <summary>
        /// Source copy, read only by File.Copy into the temp path before rewriting.
        /// </summary>
        internal static readonly string ReflectionEliminatorOriginalDllPath = "/usr/share/dotnet.tizen/lib/reflection-eliminator.dll";

		/// <summary>
		/// The trailing slash is needed because the paths below are built by plain string
		/// concatenation.
		/// </summary>
		internal static readonly string ReflectionEliminatorBasePath = "/opt/usr/home/owner/share/.reflection-eliminator/";
		internal static readonly string ReflectionEliminatorDllPath = ReflectionEliminatorBasePath + "reflection-eliminator.dll";
		internal static readonly string ReflectionEliminatorNIPath = ReflectionEliminatorBasePath + "reflection-eliminator.ni.dll";

		/// <summary>
		/// Work area where the DLL is rewritten and compiled before being moved up to the base
		/// path.
		/// </summary>
		internal static readonly string ReflectionEliminatorTempPath = ReflectionEliminatorBasePath + "temp/";
		internal static readonly string ReflectionEliminatorTempDllPath = ReflectionEliminatorTempPath + "reflection-eliminator-temp.dll";
        internal static readonly string ReflectionEliminatorTempNIPath = ReflectionEliminatorTempPath + "reflection-eliminator-temp.ni.dll";

        /// <summary>
        /// Created by InitializeCommand only if absent, so its first content is kept.
        /// </summary>
        internal static readonly string rewriteFlagFilePath = "/opt/usr/home/owner/share/.reflection-eliminator/rewrite_complete";
    }
}
