/*
 * Holds the package constants and the package's install path. The path is fetched lazily from
 * PackageManagerAgent and stored in basePath.
 */
using System.Runtime.Loader;
using Tizen.TV.Application;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Apps
{
	public static class Globals
	{
		//////////////////
		// Public Static
		//////////////////
		public static readonly string 	PACKAGE_ID			= "com.quavilor.tv.coba.apps";
		/// <summary>
		/// This initializer reads BASE_PATH during type initialization. basePath's own initializer
		/// runs later in textual order and sets it back to null, so the next BASE_PATH read queries
		/// the package manager again.
		/// </summary>
		public static readonly string 	SHARED_LIB_PATH		= BASE_PATH + "/shared/res/";

		public static readonly string 	RESOURCE_LOGIC_DLL	= "ResourceApps.dll";
		public static readonly string 	TEXT_RESOURCE_DLL	= "TextResourceApps.dll";
		public static readonly string 	TEXT_RESOURCE_LOCAL_DLL	= "TextResourceApps.resources.dll";
		
		public static string BASE_PATH
		{
			get
			{
				// The value is cached only when Path returns non-null. A null result leads to a
				// new lookup on every access.
				if (null == basePath)
				{
					basePath = PackageManagerAgent.GetInstance().Path(PACKAGE_ID);
					FSLogger.DebugC("[%s1] Base Path : [%s2]", PACKAGE_ID, basePath);
				}

				return basePath;
			}
		}
		
		//////////////////
		// Private Static
		//////////////////
		private static string basePath = null;
		
	}
}
