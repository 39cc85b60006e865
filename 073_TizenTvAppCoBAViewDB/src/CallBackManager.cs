/*
 * Singleton registry for message boxes and common-event callbacks. Each registered box gets a new
 * id counting up from 0, and a button press invokes that button's handler and then removes the
 * box. Common-event callbacks are stored in a list and all of them are invoked, in registration
 * order, with the same dictionary.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.CoBA.ViewDB
{
	internal class CallbackManager : Singleton<CallbackManager>
	{
		/// <summary>
		/// Starts at -1 so that the first registered box receives id 0.
		/// </summary>
		private int msgBoxID = -1;

		internal BPIBaseExtension.InvokeReplyCallback InvokeReplyCallback = null;
		internal List<BPIBaseExtension.CommonEventCallback> commonEventCBList = new List<BPIBaseExtension.CommonEventCallback>();
		internal Dictionary<int, MessageBox> msgBoxList = new Dictionary<int, MessageBox>();

		internal int RegisterMsgBox(MessageBox msgBox)
		{
			msgBoxID++;
			msgBoxList.Add(msgBoxID, msgBox);
			return msgBoxID;
		}

		internal void InvokeButtonHandler(int id, int index)
		{
			if (id < 0 || !msgBoxList.ContainsKey(id))
			{
				FSLogger.ErrorC("No registered Msg Box");
				return;
			}

			// Null-conditional calls skip a missing button list, button or handler; the box is
			// removed afterwards in every one of these cases.
			msgBoxList[id].ListButtons()?[index]?.Handler()?.Invoke();
			msgBoxList.Remove(id);
		}

		internal void SetCommonEventCallBack(BPIBaseExtension.CommonEventCallback cb)
		{
			// Duplicates are not filtered, so a callback added twice runs twice for each event.
			this.commonEventCBList.Add(cb);
		}

		internal void InvokeCommonEventCallBack(Dictionary<string, string> dic)
		{
			foreach (BPIBaseExtension.CommonEventCallback eachCB in this.commonEventCBList)
			{
				eachCB.Invoke(dic);
			}
		}
	}
}
