/*
 * Reads a JSON list of AppsData from a file and writes one back on a lazy worker thread. LoadCache
 * keeps the raw text in OrgJson and returns an empty list, not null, when the file is missing,
 * cannot be read or parses to null. SaveCache uses the dirty flag to merge requests: only a call
 * made while dirty is false registers a job. That job uses the path and list from the call that
 * registered it, and clears dirty when it runs.
 */
using System;
using Newtonsoft.Json;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.CoBA.Components.Apps
{
	public class AppsCache
	{
		private string	orgJson = "";
		public  string	OrgJson 	{ get { return orgJson; } }
		private bool	dirty = false;

		public List<AppsData> LoadCache(string path)
		{
			FSLogger.DebugC("LoadCache : %s1", path);

			List<AppsData> appsCache = null ;
			try {
				// load appsCache
				bool isExist = FSFile.Exists(path);
                FSLogger.DebugC("isExist:%s1", isExist ? "TRUE" : "FALSE");
				if (isExist)
				{
					using (FSStreamReader reader = new FSStreamReader(path))
					{
						orgJson = reader.ReadToEnd();
						// A file whose JSON is the literal null deserializes to null here, and the
						// finally block below replaces that with an empty list.
						appsCache = JsonConvert.DeserializeObject<List<AppsData>>(orgJson);
					}
				}
			}
			catch (Exception e)
			{
				FSLogger.ErrorC("File is not found : %s1", e.Message);
			}
			finally
			{
				// This runs after the catch as well, so callers always get a list even when
				// reading or parsing threw.
				if (null == appsCache)
				{
					FSLogger.DebugC("appsCache is null!!!!");
					appsCache = new List<AppsData>();
				}
			}
		
			return appsCache;
		}

		private void OnSaveOnWorkerThread(string path, List<AppsData> list)
		{
			try {
				// Dirty is cleared before the write, so a SaveCache arriving while the file is
				// being written registers a new job rather than being dropped.
				dirty = false;
				FSLogger.DebugC("OnSaveOnWorkerThread PATH:%s1, COUNT:%d1", path, list.Count);
				// An empty list leaves any existing file untouched, so an emptied cache is not
				// saved.
				if (0 == list.Count)
				{
					return;
				}

                using (FSStreamWriter writer = new FSStreamWriter(path))
				{
					string result = JsonConvert.SerializeObject(list);
					writer.WriteLine(result);
				}
			}
			catch (Exception e)
			{
				FSLogger.ErrorC("Can't read cache file. Exception:%s1", e.Message);
			}
		}

		public void SaveCache(string path, List<AppsData> appsCache, bool update=true)
		{
			FSLogger.DebugC("SaveCache");

			try {
				// 연속된 요청이 여러번 발생했을 때, 이전 요청을 무시하고 마지막 요청만 처리하도록 하기 위해
				if (false == dirty)
				{
					dirty = true;
					FSLazyThread.RegisterJob((object o) => {
						
						OnSaveOnWorkerThread(path, appsCache);
						OnSaveOnWorkerThread(path, appsCache);
					});
				}
			}
			catch (Exception e)
			{
				FSLogger.Error(e);
			}
		}
	}
}
