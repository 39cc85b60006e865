using System;
using System.IO;
using System.Linq;
using Tizen.System;

namespace Tizen.TV.Service.Ambient.Util
{
	/// <summary>
	/// Using this class, you can get a 'System Storage' information
	/// </summary>
	/// <example>
	/// Gets system storage's total size
	/// <code>
	/// var systemStorageTotalStorage = SystemStorage.GetSystemTotalSize();
	/// </code>
	/// </example>
	/// <example>
	/// Gets system storage's available size
	/// <code>
	/// var systemStorageAvailableStorage = SystemStorage.GetSystemAvailableSize();
	/// </code>
	/// </example>
	public static class SystemStorage
	{
		// Define small buffer bytes
		private static readonly UInt64 bufferSize = 200 * 1024 * 1024; // 200MB

		/// <summary>
		/// Gets the system storage's available size.
		/// </summary>
		/// <returns>The system available size.</returns>
		public static UInt64 GetSystemAvailableSize()
		{
			UInt64 res = 0;

			// Only storage whose root resolves to $TZ_SYS_HOME/owner/content is counted; with no
			// match the result stays 0.
			var sysRootpath = Path.GetFullPath( Tizen.System.PlatformConfig.GetEnv( "TZ_SYS_HOME" ) + "/owner/content");
			var q = StorageManager.Storages.Where((a) => { return Path.GetFullPath(a.RootDirectory) == sysRootpath; });
			// If several storages match, the last one wins.
			foreach (var s in q)
			{
				DriveInfo driveInfo = new DriveInfo(s.RootDirectory);
				UInt64 availableSpace = (UInt64)driveInfo.AvailableFreeSpace;
				Log.Error(DEFINE.COMMON.LOG_TAG, "remain : " + availableSpace);
				// Keeps a 200 MB reserve: 1 GB free reports 824 MB; 200 MB or less reports 0
				// instead of underflowing.
				if(availableSpace > bufferSize )
				{
					res = availableSpace - bufferSize;
				} else
				{
					Log.Error(DEFINE.COMMON.LOG_TAG, "avl < 0");
					res = 0;
				}
			}
			Log.Error(DEFINE.COMMON.LOG_TAG, "avl " + res);
			return res;
		}

		/// <summary>
		/// Gets the system storage's total size.
		/// </summary>
		/// <returns>The system total size.</returns>
		public static UInt64 GetSystemTotalSize()
		{
			UInt64 res = 0;

			var sysRootpath = Path.GetFullPath(Tizen.System.PlatformConfig.GetEnv("TZ_SYS_HOME") + "/owner/content");
			var q = StorageManager.Storages.Where((a) => { return Path.GetFullPath(a.RootDirectory) == sysRootpath; });
			// Reports the raw total with no reserve subtracted, so total minus available is at
			// least 200 MB.
			foreach (var s in q)
			{
				DriveInfo driveInfo = new DriveInfo(s.RootDirectory);
				res = (UInt64)driveInfo.TotalSize;
				Log.Error(DEFINE.COMMON.LOG_TAG, "total : " + res);
			}
			Log.Error(DEFINE.COMMON.LOG_TAG, "total = " + res);
			return res;
		}
	}
}
