/*
 * Keeps one shared IPC channel to a stub app, which it connects to lazily and only once two vconf
 * flags allow it. Entity lists are binary-serialized into bundles and sent asynchronously. While
 * the channel is down, DB-change, page-load and move requests are queued, and an UpdateAll request
 * is remembered as a flag. Both are replayed when the proxy raises Connected. All connection state
 * and the queue are guarded by stateLock. A connect attempt starts from any public send, from a
 * rejection, or when the first-screen key changes to 1.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;

using Tizen.TV.System;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.BusinessData;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Common.CustomIPC.Proxy;
using Tizen.TV.Service.CoBA.Common.CustomIPC;

namespace Tizen.Tv.App.CoBA.ViewDB
{
	public class IPCProxy : Singleton<IPCProxy>
	{
		/// <summary>
		/// Both keys are read before every connect attempt, and a value of 0 in either one cancels
		/// it. Changes to the first key are also watched from the constructor.
		/// </summary>
		static string VCONF_FS_DONE = "memory/eden/share_firstscreen_done";
		static string VCONF_SMARTHUB_RESET = "memory/volt/smarthub_reset_state";

		/// <summary>
		/// A message held back while disconnected. A non-null bundle is wrapped in a new Bundle
		/// over the caller's handle; a null bundle stays null and is sent as null.
		/// </summary>
		private class StoredSendInfo
		{
			public string type = "";
			public Bundle bundle = null;

			public StoredSendInfo(string _type, Bundle _bundle)
			{
				type = _type;
				if (_bundle != null)
				{
					bundle = new Bundle(_bundle.SafeBundleHandle);
				}
			}
		}

		private Proxy proxy = null;
		private string port = "DGP_STUB";
		private string stubAppID = "com.quavilor.tv.csfs";
		private readonly double interval = 15000;
		private object stateLock = new object();

		/// <summary>
		/// Connecting is entered only in CheckAndTryConnect, and Connected only in OnConnected.
		/// Disconnect, rejection or an exception during setup returns the state to Disconnected.
		/// </summary>
		private enum State
		{
			Disconnected = 0,
			Connected,
			Connecting
		};
		private State state = State.Disconnected;
		private List<StoredSendInfo> storedSendInfos = new List<StoredSendInfo>();
		/// <summary>
		/// Set when UpdateAll runs without a connection, so any number of such calls collapse into
		/// one replay.
		/// </summary>
		private bool isUdpateAllStored = false;

		/// <summary>
		/// Decremented only when proxy setup throws, and further attempts from that path stop once
		/// it reaches 0. It is not reset anywhere in this class.
		/// </summary>
		private int connectRetry = 3;

		public IPCProxy()
		{
			Vconf.NotifyKeyChanged(VCONF_FS_DONE, OnVconfCallBack, IntPtr.Zero);
		}

		public void Initialize()
		{
			FSLogger.DebugC("DGB IPCProxy Initialize");
			CheckAndTryConnect();
		}

		/// <summary>
		/// Returns true only when the state is already Connected. Every other path returns false,
		/// sometimes after starting a background attempt, and callers then queue or drop their
		/// message. The state is checked twice because the vconf reads happen outside the lock, and
		/// the second locked check lets only one caller move Disconnected to Connecting.
		/// </summary>
		private bool CheckAndTryConnect()
		{
			lock (stateLock)
			{
				FSLogger.DebugC("connect state: " + stubAppID + ", " + FSLogger.GetEnumName(state));
				if (state == State.Connecting)
				{
					return false;
				}
				else if (state == State.Connected)
				{
					return true;
				}
			}

			int firstScreenVar = 1;
			int smartHubReset = 1;
			Vconf.GetInt(VCONF_FS_DONE, out firstScreenVar);
			Vconf.GetInt(VCONF_SMARTHUB_RESET, out smartHubReset);
			FSLogger.Debug($"{firstScreenVar}, {smartHubReset}");

			// 최초 실행 조건( firstScreenVar == 0 && smartHubReset == 0)에서는 IPC 연결 시도하지 않음
			if (firstScreenVar == 0 || smartHubReset == 0)
			{
				return false;
			}

			lock (stateLock)
			{
				if (state != State.Disconnected)
				{
					return state == State.Connected;
				}
				state = State.Connecting;
			}

			// The old proxy is disposed before the new one is built. The result of Connect arrives
			// later through the event handlers, not through this task.
			FSParallelThread.Task((o) =>
			{
				try
				{
					Dispose();
					proxy = new Proxy(stubAppID, port);
					proxy.Connected += OnConnected;
					proxy.Disconnected += OnDisconnected;
					proxy.Rejected += OnRejected;
					proxy.Connect();
				}
				catch (Exception)
				{
					lock (stateLock)
					{
						state = State.Disconnected;
					}

					connectRetry--;
					if (connectRetry > 0)
					{
						CheckAndTryConnect();
					}
				}
				return null;
			}
			, null, false, 5000);
			// This is still false even after an attempt starts, so the current message takes the
			// caller's offline path.
			return false;
		}

		/// <summary>
		/// Returns null for a null or empty list and for any exception during serialization.
		/// Otherwise it returns the BinaryFormatter bytes of the whole list.
		/// </summary>
		public byte[] SerializeEntityList(List<EntityData> entityDataList)
		{
			try
			{
				using (new CheckTime($"Serialize Notify Data List: Data Count({entityDataList?.Count})"))
				{
					if (entityDataList == null || entityDataList.Count == 0)
					{
						FSLogger.ErrorC("Entity Data List is empty");
						return null;
					}

					// 언 시리얼화 과정에서 확인할 수 있도록 로그 출력
					foreach (EntityData data in entityDataList)
					{
						FSLogger.DebugC("[ParentUID(%d1) / Entity Count(%d2)] EntityUID(%d3), ElementCount(%d4), Visible(%s1)",
									data.entityData.parentUID, entityDataList.Count, data.entityData.UID, data.elementDataList?.Count ?? -1, 9999999L, data.entityData.visible ? "TRUE" : "FALSE");
					}

					MemoryStream stream = new MemoryStream();
					IFormatter bf = new BinaryFormatter();
					// Serialization
					bf.Serialize(stream, entityDataList);
					byte[] serializedData = stream.ToArray();

					// Data error check
					if (serializedData == null)
					{
						throw new Exception("Failed to get serialized data");
					}

					FSLogger.DebugC("All Entity Datas are serialized: ParentUID(%d1), Entity Count(%d2)",
						entityDataList[0].entityData.parentUID, entityDataList.Count);
					return serializedData;
				}
			}
			catch (Exception ex)
			{
				FSLogger.ErrorC($"[SerializeEntityList Exception] Entity Data List Count({entityDataList?.Count ?? -1})");
				FSLogger.Exception(ex);
				return null;
			}
		}

		public void NotifyDBChanged(DBBPIType currentBPIType, int parentUID,
			string updateEntityList, List<EntityData> entityDataList)
		{
			string format = "[NotifyDBChanged] EventType(%s1), ParentUID(%d1), EntityDataCount(%d2), UpdateList(%s2)";
			string eventType = FSLogger.GetEnumName(currentBPIType);
			FSLogger.InfoC(format, parentUID, entityDataList?.Count ?? -1, 9999999L, 9999999L, 9999999L, eventType, updateEntityList);

			byte[] serializedData = null;
			// A null or empty list sends the bundle without CHILDLIST. If serialization of a
			// non-empty list fails, nothing is sent or queued.
			if (entityDataList?.Count > 0)
			{
				serializedData = SerializeEntityList(entityDataList);
				if (serializedData == null)
				{
					return;
				}
			}

			Bundle bundle = new Bundle();
			bundle.AddItem("UID", parentUID.ToString());
			bundle.AddItem("DBBPITYPE", ((int)currentBPIType).ToString());
			if (serializedData != null)
			{
				bundle.AddItem("CHILDLIST", serializedData);
			}

			// A queued bundle is not disposed here, because the stored entry refers to its handle
			// until SendStoredData replays it.
			if (!CheckAndTryConnect())
			{
				lock(stateLock)
				{
					FSLogger.DebugC("Store : " + parentUID);
					StoredSendInfo info = new StoredSendInfo("DBChanged", bundle);
					storedSendInfos.Add(info);
				}
				return;
			}

			SendData("DBChanged", bundle);
			bundle.Dispose();
		}

		public void RequestLoadPage(int UID)
		{
			FSLogger.DebugC("RequestLoadPage : " + UID);
			using (Bundle bundle = new Bundle())
			{
				try
				{
					bundle.AddItem("UID", UID.ToString());

					if (!CheckAndTryConnect())
					{
						lock(stateLock)
						{
							FSLogger.DebugC("Store : " + UID);
							StoredSendInfo info = new StoredSendInfo("RequestLoadPage", bundle);
							storedSendInfos.Add(info);
						}
						return;
					}

					SendData("RequestLoadPage", bundle);
				}
				catch (Exception ex)
				{
					FSLogger.Exception(ex);
				}
			}
		}

		/// <summary>
		/// Sends synchronously and never queues. It returns true only when the reply's return value
		/// parses to 1. A missing or unparsable value throws, is logged, and yields false.
		/// </summary>
		public bool IsServiceReady(string command)
		{
			FSLogger.DebugC("IsServiceReady : " + command);

			using (Bundle bundle = new Bundle())
			{
				try
				{
					bundle.AddItem("SERVICE_COMMAND", command);

					if (!CheckAndTryConnect())
					{
						return false;
					}

					Bundle sendSyncResult = proxy.SendSync("IsServiceReady", bundle);
					sendSyncResult.TryGetItem(CommonKey.KEY_RETURN_VALUE, out string ret);
					int resultInt = int.Parse(ret,NumberStyles.Any, CultureInfo.InvariantCulture);

					sendSyncResult.Dispose();

					return resultInt == 1;
				}
				catch (Exception ex)
				{
					FSLogger.ErrorC(ex.Message);
				}
				return false;
			}
		}

		/// <summary>
		/// When there is no connection, only "RequestMove" is queued. Any other command is dropped.
		/// </summary>
		public void Send(string command, Bundle bundle = null)
		{
			FSLogger.DebugC("command: " + command);
			try
			{
				if (!CheckAndTryConnect())
				{
					if (command.Equals("RequestMove"))
					{
						lock(stateLock)
						{
							StoredSendInfo info = new StoredSendInfo("RequestMove", bundle);
							storedSendInfos.Add(info);
						}
					}
					return;
				}

				SendData(command, bundle);
			}
			catch (Exception ex)
			{
				FSLogger.Exception(ex);
			}
		}

		public void UpdateAll()
		{
			FSLogger.ErrorC("");
			using (Bundle bundle = new Bundle())
			{
				try
				{
					if (!CheckAndTryConnect())
					{
						isUdpateAllStored = true;
						return;
					}

					bundle.AddItem("UID", "1");
					proxy.SendAsync("UpdateAll", bundle);
				}
				catch (Exception ex)
				{
					FSLogger.Exception(ex);
				}
			}
		}

		/// <summary>
		/// Allows at most two attempts. It retries only when a failing call lasted at least
		/// 10000000 FSLogger.CurrentTime units; a faster failure stops at once. For example, a slow
		/// first failure drops retry from 2 to 1, and if the second attempt is also slow, retry
		/// reaches 0 and the loop ends.
		/// </summary>
		private void SendData(string function, Bundle bundle)
		{
			int retry = 2;
			while (retry > 0)
			{
				long beginTime = FSLogger.CurrentTime();
				try
				{
					proxy.SendAsync(function, bundle);
				}
				catch (Exception)
				{
					long endTime = FSLogger.CurrentTime();
					if (endTime - beginTime >= 10000000)
					{
						FSLogger.ErrorC("Timeout : " + retry);
						--retry;
						continue;
					}
					else
					{
						FSLogger.ErrorC("Send Error");
						break;
					}
				}
				break;
			}
		}

		/// <summary>
		/// A pending UpdateAll goes first, then queued entries in the order they arrived. The lock
		/// keeps new entries from being added during the loop, and the list is cleared whether or
		/// not each send succeeded.
		/// </summary>
		private void SendStoredData()
		{
			if (isUdpateAllStored)
			{
				FSLogger.ErrorC("Send UpateAll");

				Bundle bundle = new Bundle();
				bundle.AddItem("UID", "1");
				SendData("UpdateAll", bundle);
				isUdpateAllStored = false;
			}

			lock (stateLock)
			{
				foreach (StoredSendInfo info in storedSendInfos)
				{
					FSLogger.DebugC(info.type);
					SendData(info.type, info.bundle);
				}
				storedSendInfos.Clear();				
			}
		}

		/// <summary>
		/// The state is set to Connected before the replay, so new calls from this point send
		/// directly instead of queueing.
		/// </summary>
		private void OnConnected(object sender, EventArgs e)
		{
			FSLogger.ErrorC("DGB IPCProxy OnConnected");
			lock (stateLock)
			{
				state = State.Connected;	
			}
			SendStoredData();
		}
		private void OnDisconnected(object sender, EventArgs e)
		{
			FSLogger.ErrorC("DGB IPCProxy OnDisconnected");
			lock (stateLock)
			{
				state = State.Disconnected;
			}
		}

		/// <summary>
		/// Reconnects only if the channel was not already connected when the rejection arrived.
		/// </summary>
		private void OnRejected(object sender, EventArgs e)
		{
			FSLogger.ErrorC("DGB IPCProxy OnRejected");

			bool doRetry = false;

			lock (stateLock)
			{
				doRetry = state != State.Connected;
				state = State.Disconnected;

			}

			if (doRetry)
			{
				CheckAndTryConnect();
			}
		}

		/// <summary>
		/// Unhooks the handlers first, so a disposed proxy can no longer change this instance's
		/// state.
		/// </summary>
		private void Dispose()
		{
			if (proxy != null)
			{
				proxy.Connected -= OnConnected;
				proxy.Disconnected -= OnDisconnected;
				proxy.Rejected -= OnRejected;
				proxy.Dispose();
			}
			proxy = null;
		}

		/// <summary>
		/// Does nothing while connected. Otherwise it reads the native key node and starts a
		/// connect only when the first-screen key is now 1.
		/// </summary>
		private void OnVconfCallBack(IntPtr node, IntPtr userData)
		{
			lock (stateLock)
			{
				if (state == State.Connected)
				{
					return;
				}
			}

			VconfKeyNode keyNode = (VconfKeyNode)Marshal.PtrToStructure(node, typeof(VconfKeyNode));
			string keyName = Marshal.PtrToStringAnsi(keyNode.keyname);
			int keyvalue = keyNode.intValue;
			FSLogger.ErrorC("keyNode name: " + keyName + ", value: " + keyvalue);

			if (keyName == VCONF_FS_DONE && keyvalue == 1)
			{
				CheckAndTryConnect();
			}
		}
	}
}
