/*
 * Queues component events (UID and type) and replays them into EntityCache. Producers add events
 * with SetCompEvent or replace the whole queue with SetSotredData, and each call releases the
 * semaphore. A background thread drains the queue and posts every event at Low priority to
 * FSEventManager. CheckCompEvent dispatches an event immediately if the entity is cached;
 * otherwise it parks the event in compEvents until CheckForAddEntity is called for that UID.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Newtonsoft.Json;
using System.Globalization;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.ViewDB
{
	internal class CompEventHandler : Singleton<CompEventHandler>
	{
		private class CompEvent
		{
			public string type = "";
			public string UID = "";

			public CompEvent(string UID, string type)
			{
				this.UID = UID;
				this.type = type;
			}
		}

		/// <summary>
		/// Starts with no permits (capacity 500); each producer call adds one permit to wake the
		/// worker thread.
		/// </summary>
		private readonly static Semaphore sem = new Semaphore(0, 500);
		private Thread thread = null;
		private List<CompEvent> compEventList = null;
		/// <summary>
		/// Events for UIDs not yet in EntityCache, kept per UID in arrival order.
		/// </summary>
		private Dictionary<int, List<string>> compEvents = new Dictionary<int, List<string>>();
		private object autolock = new object();
		private bool escape = false;

		private CompEventHandler()
		{
			if (thread == null)
			{
				// A background thread: the service ends when its application does.
				thread = new Thread(unused => EventThread()) { IsBackground = true };
				thread.Start();
			}
		}

		/// <summary>
		/// Sets the exit flag and releases a permit so the blocked worker wakes, sees the flag and
		/// returns.
		/// </summary>
		~CompEventHandler()
		{
			escape = true;
			sem.Release();
		}

		internal void SetSotredData(string data)
		{
			lock (autolock)
			{
				// Replaces the pending list wholesale, so queued events that have not yet been
				// taken are discarded.
				compEventList = JsonConvert.DeserializeObject<List<CompEvent>>(data);
			}
			sem.Release();
		}

		internal void SetCompEvent(string UID, string type)
		{
			lock (autolock)
			{
				if (compEventList == null)
				{
					compEventList = new List<CompEvent>();
				}
				compEventList.Add(new CompEvent(UID, type));
			}
			sem.Release();
		}

		private void EventThread()
		{
			while (!escape)
			{
				sem.WaitOne();
				// Rechecked after waking because the finalizer releases a permit only to end the
				// loop.
				if (escape)
				{
					return;
				}
				while (true)
				{
					string UID = "";
					string type = "";

					lock (autolock)
					{
						if (compEventList == null || compEventList.Count <= 0)
						{
							break;
						}

						CompEvent tmp = compEventList[0];
						compEventList.RemoveAt(0);
						// Takes one spare permit for each item still left, so leftover permits do
						// not cause empty wake-ups. Example: three SetCompEvent calls release 3
						// permits. The wake-up takes 1, and the first and second items take 1 each
						// because items remain. The third item takes none, and the thread then
						// blocks again.
						if (compEventList.Count > 0)
						{
							sem.WaitOne(0);
						}

						UID = tmp.UID;
						type = tmp.type;
					}

					// UID and type are declared inside the loop, so each posted lambda captures
					// its own pair.
					FSEventManager.Send(new FSEventManager.FunctionCallback<FSEventManager.Object>((o) => {
						CheckCompEvent(UID, type);
					}), null, FSEventManager.Priority.Low);
				}
			}
		}

		internal void CheckCompEvent(string strUID, string type)
		{
			FSLogger.DebugC("%s1, %s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, strUID, type);
			// Parses with invariant culture; a non-numeric UID throws here.
			int UID = int.Parse(strUID, NumberStyles.Any, CultureInfo.InvariantCulture);
			if (Singleton<EntityCache>.GetInstance().GetEntity(UID) == null)
			{
				if (compEvents.ContainsKey(UID))
				{
					compEvents[UID].Add(type);
				}
				else
				{
					compEvents.Add(UID, new List<string>());
					compEvents[UID].Add(type);
				}
				FSLogger.DebugC("Add %s1, %s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, strUID, type);
				return;
			}

			InvokeEvent(UID, type);
		}

		internal void CheckForAddEntity(int UID)
		{
			if (compEvents.ContainsKey(UID) && compEvents[UID] != null)
			{
				foreach (var eventName in compEvents[UID])
				{
					FSLogger.DebugC("Event: %d1, %s1", (long)UID, 9999999L, 9999999L, 9999999L, 9999999L, eventName);
					// Replays parked events in the order they arrived, then drops the UID's entry.
					InvokeEvent(UID, eventName);
				}
				compEvents.Remove(UID);
			}
		}

		internal void InvokeEvent(int UID, string type)
		{
			FSLogger.DebugC("%d1, %s2", (long)UID, 9999999L, 9999999L, 9999999L, 9999999L, null, type);
			string strUID = UID.ToString();
			// Unrecognized types are ignored; OnFocused is the only call that passes an extra
			// argument (true).
			switch (type)
			{
				case "OnShow":
					Singleton<EntityCache>.GetInstance().OnShow(strUID);
					break;
				case "OnHide":
					Singleton<EntityCache>.GetInstance().OnHide(strUID);
					break;
				case "OnFocused":
					Singleton<EntityCache>.GetInstance().OnFocused(strUID, true);
					break;
				case "OnUnfocused":
					Singleton<EntityCache>.GetInstance().OnUnfocused(strUID);
					break;
				default:
					break;
			}
		}
	}
}
