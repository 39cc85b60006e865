/*
 * Declares the P/Invoke entry points into the native vdcurl shared library, with the library name
 * kept in Interop.Libraries. Initialize and Deinitialize bracket the library's lifetime, and
 * CurlManagerImpl calls them. Every other entry point returns an int status and writes its results
 * into buffers the caller supplies, which CurlManager sizes before the call and checks afterwards.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

internal static class Interop
{
    internal static class Curl
    {
        /// <summary>
        /// Must run before the query functions. CurlManagerImpl calls it once, from its private
        /// constructor.
        /// </summary>
        [DllImport(Libraries.vdcurlFilePath, EntryPoint = "initialize_vdcurl")]
        internal static extern void Initialize();
        [DllImport(Libraries.vdcurlFilePath, EntryPoint = "deinitialize_vdcurl")]
        internal static extern void Deinitialize();
        [DllImport(Libraries.vdcurlFilePath, EntryPoint = "get_querystring")]
        internal static extern int GetQueryString(string key, string value, StringBuilder querystring);
        [DllImport(Libraries.vdcurlFilePath, EntryPoint = "get_uri")]
        internal static extern int GetUri(string resourcelist, string querystring, StringBuilder uri);
        [DllImport(Libraries.vdcurlFilePath, EntryPoint = "get_smart_tv_client")]
        internal static extern int GetSmartTVClient(StringBuilder key, StringBuilder value);
        [DllImport(Libraries.vdcurlFilePath, EntryPoint = "get_model_name")]
        internal static extern int GetModelName(StringBuilder key, StringBuilder value);
        [DllImport(Libraries.vdcurlFilePath, EntryPoint = "get_local_settings")]
        internal static extern int GetLocalSettings(StringBuilder key, StringBuilder value);
        [DllImport(Libraries.vdcurlFilePath, EntryPoint = "get_firmware_version")]
        internal static extern int GetFirmwareVersion(StringBuilder key, StringBuilder value);
        [DllImport(Libraries.vdcurlFilePath, EntryPoint = "get_version")]
        internal static extern int GetVersion(StringBuilder key, StringBuilder value);
        [DllImport(Libraries.vdcurlFilePath, EntryPoint = "get_product_type")]
        internal static extern int GetProductType(StringBuilder key, StringBuilder value);
        [DllImport(Libraries.vdcurlFilePath, EntryPoint = "get_country_code")]
        internal static extern int GetCountyCode(StringBuilder key, StringBuilder value);
        [DllImport(Libraries.vdcurlFilePath, EntryPoint = "get_model_id")]
        internal static extern int GetModelId(StringBuilder key, StringBuilder value);
        [DllImport(Libraries.vdcurlFilePath, EntryPoint = "get_firm_code")]
        internal static extern int GetFirmcode(StringBuilder key, StringBuilder value);
        [DllImport(Libraries.vdcurlFilePath, EntryPoint = "get_info_link_firm_code")]
        internal static extern int GetInfoLinkFirmcode(StringBuilder key, StringBuilder value);
        [DllImport(Libraries.vdcurlFilePath, EntryPoint = "get_atoken_value")]
        internal static extern int GetATokenValue(StringBuilder key, StringBuilder value);
        [DllImport(Libraries.vdcurlFilePath, EntryPoint = "get_user_token_value")]
        internal static extern int GetUserTokenValue(StringBuilder key, StringBuilder value);
        [DllImport(Libraries.vdcurlFilePath, EntryPoint = "get_duid_agreement")]
        internal static extern int GetDUIDAgreement(ref int value);
        [DllImport(Libraries.vdcurlFilePath, EntryPoint = "get_duid_value")]
        internal static extern int GetDUIDValue(StringBuilder key, StringBuilder value);
        [DllImport(Libraries.vdcurlFilePath, EntryPoint = "get_psid_value")]
        internal static extern int GetPSIDValue(StringBuilder key, StringBuilder value);
        [DllImport(Libraries.vdcurlFilePath, EntryPoint = "get_lang_code_query")]
        internal static extern int GetLangCodeQuery(StringBuilder value);
        [DllImport(Libraries.vdcurlFilePath, EntryPoint = "get_app_id")]
        internal static extern int GetAppID(StringBuilder key, StringBuilder value);
        /// <summary>
        /// Unlike the other imports, this one states its calling convention and ANSI charset
        /// explicitly. key and value each carry six pointers to pinned 256-byte buffers, which the
        /// native code fills with header names and values.
        /// </summary>
        [DllImport(Libraries.vdcurlFilePath, EntryPoint = "get_mandatory_headers", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int GetMandatoryHeaders(string option, string appName, IntPtr[] key, IntPtr[] value);
    }

    internal static class Libraries
    {
        /// <summary>
        /// Shared object name that the platform loader resolves on the first call into any import
        /// above.
        /// </summary>
        public const string vdcurlFilePath = "libVDCurl.so.0";
    }
}
