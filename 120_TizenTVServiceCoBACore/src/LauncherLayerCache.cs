/*
 * Keeps an ordered list of app ids for a launcher layer on top of LayerCache, whose applist,
 * filename and Save come from the base class. Every method that changes the list calls Save right
 * after, and only after the change succeeds. A failed Remove, a failed Rename or an out-of-range
 * Move leaves the list alone and skips Save.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.TV.Service.CoBA.Core
{
	class LauncherLayerCache : LayerCache
	{
		public LauncherLayerCache(string cacheFileName)
		{
			filename = cacheFileName;
		}

		public void Add(string id)
		{
			FSLogger.DebugC("AddComponent : %s1", id, null, null, null, null, null);
			// Duplicate ids are rejected here and the list is left unchanged, so Add never saves
			// twice for one id.
			if (applist.Contains(id))
			{
				throw new Exception("ID(" + id + ") is already existed in AppList");
			}
			applist.Add(id);
			Save();
			return;
		}

		public void Insert(int index, string id)
		{
			// Unlike Add, Insert does not check for duplicates, and an index outside 0..Count
			// makes List.Insert throw before Save runs.
			applist.Insert(index, id);
			Save();
			return;
		}

		public bool Remove(string id)
		{
			FSLogger.DebugC("RemoveComponent %s1", id);
			bool result = applist.Remove(id);
			if (result == true)
				Save();
			return result;
		}

		public void Rename(string oldname, string newname)
		{
			// Only the first matching entry is renamed, and a missing name is logged rather than
			// thrown.
			int index_oldname = applist.FindIndex(n => n == oldname);
			if (index_oldname >= 0)
			{
				applist[index_oldname] = newname;
				Save();
			}
			else
			{
				FSLogger.DebugC("Can't find %s1", oldname);
			}
		}

		/// <summary>
		/// Returns the moved id, or null when from or to is past the end (the list is then left as
		/// it was).
		/// </summary>
		public String Move(int from, int to)
		{
			if (applist.Count == 0)
			{
				throw new Exception("No component");
			}
			String target = null;
			try
			{
				// The check on `to` uses the count before the removal, so `to` can be at most the
				// last slot of the shorter list. For example, with [a,b,c], Move(0,2) gives [b,c]
				// and then [b,c,a], and returns "a". A negative `from` throws inside the try; the
				// catch logs it and null is returned.
				if (from < applist.Count && to >= 0 && to < applist.Count)
				{
					target = applist[from];
					FSLogger.DebugC("MoveComponent from:%d1, to:%d2, id:%s1", from, to, target, null, null, null);
					applist.RemoveAt(from);
					applist.Insert(to, target);
					Save();
				}
			}
			catch (Exception e)
			{
				FSLogger.Exception(e);
			}
			return target;
		}

		public void Clear()
		{
			applist.Clear();
			Save();
		}

		public void Print()
		{
			foreach (String id in applist)
			{
				FSLogger.DebugC("Print applist id:%s1", id, null, null, null, null);
			}
		}
	}
}
