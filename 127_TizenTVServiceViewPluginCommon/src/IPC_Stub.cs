/*
 * Hosts the DGP_STUB IPC endpoint and passes incoming calls on to in-process listeners. Initialize
 * starts one static Stub, with IPC_Service as the handler type, on a background task; IPC_Service
 * handlers then call Received. Listeners are held by weak reference, so registering one does not
 * keep it alive.
 */
using System;
using System.Collections.Generic;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Common.CustomIPC;
using Tizen.TV.Service.CoBA.Common.CustomIPC.Proxy;
using Tizen.TV.Service.CoBA.Common.CustomIPC.Stub;

namespace Tizen.TV.Service.ViewPlugin.Common
{
	internal static class Ext
	{
		/// <summary>
		/// Gives the target, or null once it has been collected.
		/// </summary>
		public static T Get<T>(this WeakReference<T> reference) where T : class =>
			reference.TryGetTarget(out T c) ? c : null;
	}
	public class IPC_Stub : Singleton<IPC_Stub>
	{
		private string port = "DGP_STUB";
		internal static Stub stub;
		private List<WeakReference<IReceived>> listeners = new List<WeakReference<IReceived>>();
		private object listenerLock = new object();

		public IPC_Stub()
		{
		}

		public void Initialize()
		{
			// Does nothing while already listening; otherwise the existing stub is reused, or
			// created once if absent.
			if (stub != null && stub.IsListening())
			{
				return;
			}

			FSParallelThread.Task((o) =>
			{
				FSLogger.DebugC("");
				try
				{
					if (stub == null)
					{
						stub = new Stub(port);
					}
					stub.Listen(typeof(IPC_Service));
				}
				catch (Exception e)
				{
					FSLogger.Error(e);
				}
				return null;
			});
		}

		public void RegisterListener(IReceived listener)
		{
			FSLogger.DebugC(listener.GetType().Name);
			lock (listenerLock)
			{
				listeners.Add(new WeakReference<IReceived>(listener));
			}
		}

		public void UnregisterListener(IReceived listener)
		{
			FSLogger.DebugC(listener.GetType().Name);
			lock (listenerLock)
			{
				listeners.RemoveAll((item) => item.Get<IReceived>() == listener);
			}
		}

		internal void Received(string process, string funcName, Bundle data)
		{
			FSLogger.DebugC(process);

			// Live targets are copied under the lock and called outside it, so a listener can
			// register or unregister from its own callback without deadlock. Collected entries are
			// skipped but stay in the list.
			List<IReceived> receivers = new List<IReceived>();
			lock (listenerLock)
			{
				foreach (var item in listeners)
				{
					IReceived l = null;
					item.TryGetTarget(out l);
					if (l != null)
					{
						receivers.Add(l);
					}
				}
			}

			foreach (var listener in receivers)
			{
				listener.Received(process, funcName, data);
			}
		}

		~IPC_Stub()
		{
			FSLogger.DebugC("IPC_Stub finalize.. ");
			stub?.Dispose();
			stub = null;
		}

	}
}
