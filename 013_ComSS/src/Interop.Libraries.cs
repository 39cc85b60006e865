/*
 * Declares native bindings to one shared library using the C calling convention, where every entry
 * returns an int status and the getters hand back text through out string parameters marshaled by
 * the runtime defaults.
 */
using System.Runtime.InteropServices;

internal static partial class Interop
{
	internal static partial class COMSSAPI
	{
		/// <summary>
		/// EntryPoint binds the exported C symbol explicitly, so the C# method name may differ from
		/// it; ComSSAPI treats any nonzero return as failure.
		/// </summary>
		[DllImport(Libraries.ComssApi, EntryPoint = "comss_set_gpm_countrycode", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int ComssSetGPMCountryCode(string countryCode);

		[DllImport(Libraries.ComssApi, EntryPoint = "comss_get_countrylist", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int ComssGetCountryList(out string countryList);

		[DllImport(Libraries.ComssApi, EntryPoint = "comss_get_term_error", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int ComssGetTermError(out string errorNum);

		[DllImport(Libraries.ComssApi, EntryPoint = "comss_get_term_error_info", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int ComssGetTermErrorInfo(out string errorInfo);

		/// <summary>
		/// Takes an input key and returns the matching URL through the out string.
		/// </summary>
		[DllImport(Libraries.ComssApi, EntryPoint = "comss_get_gpmurl", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int ComssGetGPMUrl(string serviceKey, out string urlValue);

		[DllImport(Libraries.ComssApi, EntryPoint = "comss_get_target_group_tag_all", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int ComssGetTargetGroupTagAll(out string targetGroupTag);

		[DllImport(Libraries.ComssApi, EntryPoint = "comss_get_target_group_tag_by_service", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int ComssGetTargetGroupTagbyService(string serviceKey, out string tagValue);
	}

	internal static class Libraries
	{
		/// <summary>
		/// An absolute path, so the loader opens exactly this file instead of searching library
		/// directories; every DllImport above refers to it.
		/// </summary>
		public const string ComssApi = "/usr/lib/libcomss-api.so";
	}
}
