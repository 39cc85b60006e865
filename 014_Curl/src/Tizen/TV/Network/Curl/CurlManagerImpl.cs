/*
 * Holds the single process-wide object that initializes the native vdcurl library and forwards
 * each CurlManager request to the matching Interop.Curl import. It returns the raw status for
 * CurlManager to check. The instance is created on first use of the type, and its constructor
 * calls Initialize and sets Globals.IsInitialized. Dispose or the finalizer calls Deinitialize at
 * most once.
 */
using System;
using System.Text;

namespace Tizen.TV.Network.Curl
{
	internal static class Globals
	{
		internal const string LogTag = "Tizen.TV.Network.Curl";
		/// <summary>
		/// Set to true once the constructor has run Initialize, and set to false by the finalizer.
		/// </summary>
		internal static bool IsInitialized = false;
	}

	internal class CurlManagerImpl : IDisposable
	{
		/// <summary>
		/// This is a static readonly initializer, so the CLR runs the private constructor once, on
		/// first access to the type. Native initialization therefore precedes any forwarded call.
		/// </summary>
		private static readonly CurlManagerImpl _instance = new CurlManagerImpl();

		internal static CurlManagerImpl Instance
		{
			get{ return _instance;}
		}

		private bool disposed = false;

		private CurlManagerImpl()
		{
			Log.Info(Globals.LogTag, "calling vdcurl initialize");
			Interop.Curl.Initialize();
			Globals.IsInitialized = true;
		}

		/// <summary>
		/// Runs only if Dispose() was not called, since Dispose suppresses finalization. It
		/// deinitializes the library and clears the flag.
		/// </summary>
		~CurlManagerImpl()
		{
			Dispose(false);
			Globals.IsInitialized = false;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			// Makes repeated Dispose calls harmless, because Deinitialize runs only on the first
			// one.
			if (disposed) return;
			if (disposing)
			{
			}
			//vdcurl disintialize
			Interop.Curl.Deinitialize();
			disposed = true;
		}

		/// <summary>
		/// Each wrapper passes its arguments straight through and returns the native status
		/// unchanged. CurlManager decides which values throw.
		/// </summary>
		internal int GetQueryString(string key, string value, StringBuilder querystring)
		{
			return Interop.Curl.GetQueryString(key, value, querystring);
		}

		internal int GetUri(string resourcelist, string querystring, StringBuilder uri)
		{
			return Interop.Curl.GetUri(resourcelist, querystring, uri);
		}

		internal int GetSmartTVClient(StringBuilder key, StringBuilder value)
		{
			return Interop.Curl.GetSmartTVClient(key, value);
		}

		internal int GetModelName(StringBuilder key, StringBuilder value)
		{
			return Interop.Curl.GetModelName(key, value);
		}

		internal int GetLocalSettings(StringBuilder key, StringBuilder value)
		{
			return Interop.Curl.GetLocalSettings(key, value);
		}

		internal int GetFirmwareVersion(StringBuilder key, StringBuilder value)
		{
			return Interop.Curl.GetFirmwareVersion(key, value);
		}

		internal int GetVersion(StringBuilder key, StringBuilder value)
		{
			return Interop.Curl.GetVersion(key, value);
		}

		internal int GetProductType(StringBuilder key, StringBuilder value)
		{
			return Interop.Curl.GetProductType(key, value);
		}

		internal int GetCountyCode(StringBuilder key, StringBuilder value)
		{
			return Interop.Curl.GetCountyCode(key, value);
		}

		internal int GetModelId(StringBuilder key, StringBuilder value)
		{
			return Interop.Curl.GetModelId(key, value);
		}

		internal int GetFirmcode(StringBuilder key, StringBuilder value)
		{
			return Interop.Curl.GetFirmcode(key, value);
		}

		internal int GetInfoLinkFirmcode(StringBuilder key, StringBuilder value)
		{
			return Interop.Curl.GetInfoLinkFirmcode(key, value);
		}

		internal int GetATokenValue(StringBuilder key, StringBuilder value)
		{
			return Interop.Curl.GetATokenValue(key, value);
		}

		internal int GetUserTokenValue(StringBuilder key, StringBuilder value)
		{
			return Interop.Curl.GetUserTokenValue(key, value);
		}

		internal int GetDUIDAgreement(ref int value)
		{
			return Interop.Curl.GetDUIDAgreement(ref value);
		}

		internal int GetDUIDValue(StringBuilder key, StringBuilder value)
		{
			return Interop.Curl.GetDUIDValue(key, value);
		}

		internal int GetPSIDValue(StringBuilder key, StringBuilder value)
		{
			return Interop.Curl.GetPSIDValue(key, value);
		}

		internal int GetLangCodeQuery(StringBuilder value)
		{
			return Interop.Curl.GetLangCodeQuery(value);
		}

		internal int GetAppID(StringBuilder key, StringBuilder value)
		{
			return Interop.Curl.GetAppID(key, value);
		}

		/// <summary>
		/// key and value must hold pointers to buffers that the caller keeps pinned for the whole
		/// call, because the native code writes through them.
		/// </summary>
		internal int GetMandatoryHeaders(string option, string appName, IntPtr[] key, IntPtr[] value)
		{
			return Interop.Curl.GetMandatoryHeaders(option, appName, key, value);
		}
	}
}
