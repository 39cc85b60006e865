internal static partial class Interop
{
	internal static class Libraries
	{
		/// <summary>
		/// Absolute path of the native shared library that every Interop.STAPIs import binds to.
		/// </summary>
		public const string STAPI_SO = "/usr/lib/libdt-api.so";
	}
}
