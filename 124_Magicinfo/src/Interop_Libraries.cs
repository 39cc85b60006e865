internal static partial class Interop
{
    /// <summary>
    /// Each DllImport loads its library from exactly these absolute paths; if a file is moved, the
    /// first call into it throws DllNotFoundException.
    /// </summary>
    internal static class Libraries
    {
        public const string MICOMMONAPI_SO = "/usr/lib/libmi-common-managed-api.so";
        public const string MIAGENTINTERFACE_SO = "/usr/lib/libsignageplayer-service-api-dotnet-bridge.so";
        public const string EPCOMMONSETTING_SO = "/usr/lib/libep-common-setting.so";
        public const string EPCOMMONXMLPARSER_SO = "/usr/lib/libep-common-xmlparser.so";
    }
}
