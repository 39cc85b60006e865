/*
 * Notifies weakly held app-update listeners, using a lock object that the owner supplies.
 */
using System;
using System.Collections.Generic;

using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Apps
{
	public sealed class AppUpdateInfo
	{
		object autoLock = null;

		public List<WeakReference<IAppUpdate>> listListener = new List<WeakReference<IAppUpdate>>();

		public AppUpdateInfo(object _autoLock)
		{
			autoLock = _autoLock;
		}

		public void InvokeListener()
		{
			FSLogger.DebugC("InvokeListener");

			var tempList = new List<IAppUpdate>();

			// Live targets are copied under the lock and called after it is released, so a
			// listener that takes the same lock cannot deadlock. Dead references are skipped but
			// stay in the list.
			lock (autoLock)
			{
				foreach (WeakReference<IAppUpdate> wr in listListener)
				{
					IAppUpdate listener = null;
					wr.TryGetTarget(out listener);

					FSLogger.DebugC("listener:" + listener);

					if (listener != null)
					{
						tempList.Add(listener);
					}
				}
			}

			foreach (IAppUpdate listener in tempList)
			{
				listener.OnUpdateApp();
			}
		}
	}
}
