/*
 * Carries one launcher list change: the resulting list, its kind and the ids involved.
 */
using System;
using System.Collections.Generic;

namespace Tizen.TV.Service.CoBA.Core
{
	public class LauncherListChangedEventArgs : EventArgs
	{
		public List<string> CurrentList;
		public ChangeType type;
		public bool move;
		public string id;
		public string newID;
	}
}
