internal static partial class Interop
{
    internal static partial class Libraries
    {
        /// <summary>
        /// Each constant is an absolute path, so the runtime loads exactly that file; if it is
        /// missing, the first call into it throws DllNotFoundException.
        /// </summary>
        public const string AulExtension = "/usr/lib/libaul-extension.so.0.1.0";
        public const string AppOperation = "/usr/lib/libcapi-appfw-app-operation-tv.so.0";
        public const string Aul = "/usr/lib/libaul.so.0";
        public const string AppControl = "/usr/lib/libcapi-appfw-app-control.so.0";
        public const string PkgmgrExtension = "/usr/lib/libpkgmgr-extension.so";
        public const string AppContextManager = "/usr/lib/libcapi-appfw-app-context-manager.so";
    }
}
