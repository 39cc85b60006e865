/*
 * Declares a P/Invoke binding to a native library at a fixed path: a key string goes in, and an
 * int and an out string come back.
 */
using System.Runtime.InteropServices;

namespace AppInfoViewer
{
	internal static class Interop
	{
		internal static class Libraries
		{
			public const string WASDB = "/usr/lib/libwas_db_api.so";
		}

		internal static class WASDBAPI
		{
			[DllImport(Interop.Libraries.WASDB, EntryPoint = "was_inner_config_db_api", CallingConvention = CallingConvention.Cdecl)]
			internal static extern int WASInnerGetConfigInfo(string strKey, out string strValue);
		}
	}
}
