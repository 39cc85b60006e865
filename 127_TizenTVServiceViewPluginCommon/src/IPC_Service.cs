/*
 * Receives IPC calls for the DGP stub and routes each one by name through a table that
 * RegisterFunction fills from the constructor. Most handlers pass the caller id (Sender), the
 * function name and the bundle to the IPC_Stub singleton, which hands them to its registered
 * listeners, and then return null. IsServiceReady answers at once with a "1" or "0" bundle from
 * ServiceManager. InvokeService runs a ServiceManager command, and when a callbackId is supplied
 * the result later goes back through IPCManager to the stored sender id.
 */
using System;
using System.Collections.Generic;
using Tizen.Applications;

using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Common.CustomIPC;
using Tizen.TV.Service.CoBA.Common.CustomIPC.Stub;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.TV.Service.ViewPlugin.Common
{
	public class IPC_Service : ServiceBase
	{
		/// <summary>
		/// Sender of the most recent InvokeService; ServiceCallback replies to this id, so a later
		/// InvokeService from another sender redirects replies for calls still pending.
		/// </summary>
		private string widgetStubId = null;

		public IPC_Service()
		{
			FSLogger.DebugC("");
			RegisterFunction();
		}

		~IPC_Service()
		{
		}

		public override void OnConnected()
		{
			FSLogger.DebugC("DGP IPC_Service OnConnected");
		}

		public override void OnTerminate()
		{
			FSLogger.DebugC("DGP IPC_Service OnTerminate");
			base.Dispose();
		}

		public override void RegisterListener(IPCListener listener)
		{
		}

		public override void UnregisterListener(IPCListener listener)
		{
		}

		protected override void RegisterFunction()
		{
			FSLogger.DebugC("DGP IPC_Service RegisterFunction");
			// Each name maps to a Bundle-to-Bundle handler below; every handler except
			// IsServiceReady returns null.
			functionList.Add("DBChanged", DelegateDBChanged);
			functionList.Add("RequestMove", DelegateRequestMove);
			functionList.Add("RequestMenu", DelegateRequestMenu);
			functionList.Add("RequestLoadPage", DelegateRequestLoadPage);
			functionList.Add("IsServiceReady", DelegateIsServiceReady);
			functionList.Add("InvokeService", DelegateInvokeService);
			functionList.Add("UpdateAll", DelegateUpdateAll);
			functionList.Add("ShowMessageBox", DelegateShowMessageBox);
			functionList.Add("ShowToastPopup", DelegateShowToastPopup);
			functionList.Add("Pause", DelegatePause);
			functionList.Add("SetFocus", DelegateSetFocus);
			functionList.Add("OnSelectedDone", DelegateOnSelectedDone);
		}

		/// <summary>
		/// An exception thrown by any listener stops delivery to the listeners after it and is only
		/// logged; the caller still gets null. The other forwarding handlers follow the same
		/// pattern.
		/// </summary>
		private Bundle DelegateDBChanged(Bundle bundle)
		{
			try
			{
				Singleton<IPC_Stub>.GetInstance().Received(Sender, "DBChanged", bundle);
			}
			catch (Exception e)
			{
				FSLogger.Exception(e);
			}
			return null;
		}

		private Bundle DelegateRequestMove(Bundle bundle)
		{
			try
			{
				Singleton<IPC_Stub>.GetInstance().Received(Sender, "RequestMove", bundle);
			}
			catch (Exception e)
			{
				FSLogger.Exception(e);
			}
			return null;
		}

		private Bundle DelegateRequestMenu(Bundle bundle)
		{
			try
			{
				Singleton<IPC_Stub>.GetInstance().Received(Sender, "RequestMenu", bundle);
			}
			catch (Exception e)
			{
				FSLogger.Exception(e);
			}
			return null;
		}

		private Bundle DelegateRequestLoadPage(Bundle bundle)
		{
			try
			{
				Singleton<IPC_Stub>.GetInstance().Received(Sender, "RequestLoadPage", bundle);
			}
			catch (Exception e)
			{
				FSLogger.Exception(e);
			}
			return null;
		}

		/// <summary>
		/// A missing or empty SERVICE_COMMAND skips ServiceManager and replies "0"; a ready service
		/// replies "1". The answer goes under CommonKey.KEY_RETURN_VALUE, and null comes back only
		/// if something throws.
		/// </summary>
		private Bundle DelegateIsServiceReady(Bundle bundle)
		{
			try
			{
				Bundle inBundle = new Bundle();
				bool value = false;
				bundle.TryGetItem("SERVICE_COMMAND", out string command);
				FSLogger.DebugC("DelegateIsServiceReady, command:%s1", command);

				if (!String.IsNullOrEmpty(command))
				{
					value = Singleton<CoBA.Core.ServiceManager>.GetInstance().IsServiceReady(command);
				}

				string strValue = (value)?"1":"0";
				FSLogger.DebugC("DelegateIsServiceReady, strValue:%s1", strValue);

				inBundle.AddItem(CommonKey.KEY_RETURN_VALUE, strValue);
				return inBundle;
			}
			catch(Exception e)
			{
				FSLogger.Exception(e);
			}
			return null;
		}

		/// <summary>
		/// The result must be a Dictionary&lt;string, string&gt; holding "callbackId"; a wrong type
		/// or a missing key throws, is logged, and no reply is sent. Otherwise the whole map goes
		/// to InvokeReplyCB, addressed to widgetStubId.
		/// </summary>
		private void ServiceCallback(object result)
		{
			FSLogger.DebugC("");
			try
			{
				Dictionary<string, string> resultMap = (Dictionary<string, string>)result;
				FSLogger.ErrorC("callbackId : %s1", resultMap["callbackId"]);
				Singleton<IPCManager>.GetInstance().InvokeReplyCB(resultMap, widgetStubId);
			}
			catch (Exception e)
			{
				FSLogger.Exception(e);
			}
		}

		/// <summary>
		/// Example: {SERVICE_COMMAND: "X", callbackId: "7", a: "1"} gives body {callbackId: "7", a:
		/// "1"} and calls InvokeService("X", body, ServiceCallback). The method itself returns
		/// null, so any answer arrives only through the callback.
		/// </summary>
		private Bundle DelegateInvokeService(Bundle bundle)
		{
			try
			{
				widgetStubId = Sender;
				bundle.TryGetItem("SERVICE_COMMAND", out string command);

				FSLogger.DebugC("command:%s1",command);

				// Removed before copying so the command name stays out of the body; callbackId, if
				// present, stays in the body and is read again below.
				bundle.RemoveItem("SERVICE_COMMAND");
				Dictionary<string, string> body = new Dictionary<string, string>();
				foreach (string key in bundle.Keys)
				{
					bundle.TryGetItem(key, out string value);
					FSLogger.DebugC("%s1, %s2", key, value);
					body.Add(key, value);
				}

				// With an empty command nothing is invoked, but SERVICE_COMMAND has already been
				// removed from the bundle.
				if (!String.IsNullOrEmpty(command)) {
					bundle.TryGetItem("callbackId", out string callbackId);
					// Without a callbackId no callback is passed, so no reply is routed back to
					// the sender.
					if(String.IsNullOrEmpty(callbackId)) {
						Singleton<CoBA.Core.ServiceManager>.GetInstance().InvokeService(command, body, null);
					} else {
						Singleton<CoBA.Core.ServiceManager>.GetInstance().InvokeService(command, body, ServiceCallback);
					}
				}
			}
			catch (Exception e)
			{
				FSLogger.Exception(e);
			}
			return null;
		}

		private Bundle DelegateUpdateAll(Bundle bundle)
		{
			try
			{
				FSLogger.ErrorC("");
				Singleton<IPC_Stub>.GetInstance().Received(Sender, "UpdateAll", bundle);
			}
			catch (Exception e)
			{
				FSLogger.Exception(e);
			}
			return null;
		}

		private Bundle DelegateShowMessageBox(Bundle bundle)
		{
			try
			{
				Singleton<IPC_Stub>.GetInstance().Received(Sender, "ShowMessageBox", bundle);
			}
			catch (Exception e)
			{
				FSLogger.Exception(e);
			}
			return null;
		}

		private Bundle DelegateShowToastPopup(Bundle bundle)
		{
			try
			{
				Singleton<IPC_Stub>.GetInstance().Received(Sender, "ShowToastPopup", bundle);
			}
			catch (Exception e)
			{
				FSLogger.Exception(e);
			}
			return null;
		}

		private Bundle DelegatePause(Bundle bundle)
		{
			FSLogger.DebugC("");
			try
			{
				Singleton<IPC_Stub>.GetInstance().Received(Sender, "Pause", bundle);
			}
			catch (Exception e)
			{
				FSLogger.Exception(e);
			}
			return null;
		}

		private Bundle DelegateSetFocus(Bundle bundle)
		{
			FSLogger.DebugC("");
			try
			{
				Singleton<IPC_Stub>.GetInstance().Received(Sender, "SetFocus", bundle);
			}
			catch (Exception e)
			{
				FSLogger.Exception(e);
			}
			return null;
		}

		private Bundle DelegateOnSelectedDone(Bundle bundle)
		{
			FSLogger.DebugC("");
			try
			{
				Singleton<IPC_Stub>.GetInstance().Received(Sender, "OnSelectedDone", bundle);
			}
			catch (Exception e)
			{
				FSLogger.Exception(e);
			}
			return null;
		}
	}
}
