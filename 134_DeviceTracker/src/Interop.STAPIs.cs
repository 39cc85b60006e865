/*
 * Declares the P/Invoke entry points into the native library; each passes an id string and an
 * integer scenario type, some add an int or string argument, and returns an int status.
 */
using System.Runtime.InteropServices;

internal static partial class Interop
{
	internal static partial class STAPIs
	{
		/// <summary>
		/// The library loads on first call; if the file is absent, a DllNotFoundException is thrown
		/// at the call site.
		/// </summary>
		[DllImport(Libraries.STAPI_SO, EntryPoint = "CS_ST_START_CALL")]
		internal static extern int CS_ST_START_CALL(string id, int sctype);

		[DllImport(Libraries.STAPI_SO, EntryPoint = "CS_ST_OPERATION_CALL")]
		internal static extern int CS_ST_OPERATION_CALL(string id, int sctype);

		[DllImport(Libraries.STAPI_SO, EntryPoint = "CS_ST_OPERATION_CALL_INT")]
		internal static extern int CS_ST_OPERATION_CALL_INT(string id, int param, int sctype);

		[DllImport(Libraries.STAPI_SO, EntryPoint = "CS_ST_OPERATION_CALL_STRING")]
		internal static extern int CS_ST_OPERATION_CALL_STRING(string id, string param, int sctype);
	}
}
