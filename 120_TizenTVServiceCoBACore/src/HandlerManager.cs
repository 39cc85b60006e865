/*
 * Process-wide singleton holding a list of reset listeners and passing a reset on to each of them
 * in registration order. GetInstance runs the privilege check on every call before it returns the
 * single instance.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
	public class HandlerManager
	{
		/// <summary>
		/// Locked on itself for every access. Duplicates are allowed, and Remove drops only the
		/// first matching occurrence.
		/// </summary>
		private List<IReset> listReset = new List<IReset> ();
		private static readonly HandlerManager instance = new HandlerManager ();

		public static HandlerManager GetInstance ()
		{
            FSPrivilegeUtil.PrivilegeChecker();
			return instance;
		}

        public void AddResetListener(IReset listener)
        {
            FSLogger.DebugC("");
            lock (listReset)
            {
                listReset.Add(listener);
            }
        }

        public void RemoveResetListener(IReset listener)
        {
            FSLogger.DebugC("");
            lock (listReset)
            {
                listReset.Remove(listener);
            }
        }

        public void InvokeResetListener(ref List<string> list)
        {
            FSLogger.DebugC("");
            List<IReset> resetListenerList;
            lock (listReset)
            {
                // Listeners are copied under the lock and called outside it. A listener can then
                // add or remove listeners during OnReset without changing the list being
                // enumerated.
                resetListenerList = new List<IReset>(listReset);
            }
            foreach (IReset resetListener in resetListenerList)
            {
                resetListener.OnReset(list);
            }
        }
    }
}
