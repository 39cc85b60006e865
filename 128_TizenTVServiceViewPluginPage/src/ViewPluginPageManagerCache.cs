/*
 * Persists a map from class ID to version and package ID as JSON in a file under DB.PATH_DATA.
 * Load reads that file into dic and falls back to an empty map when reading or parsing fails. Set
 * rebuilds the map from a version manager's registered agents and writes it back. CheckVersion
 * compares the installed agents against the cached versions, and Exist and Version look up single
 * IDs under a lock on this.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;

using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ViewPlugin.Page
{
	internal class ViewPluginPageManagerCache
	{
		private readonly string FILENAME_CACHE = "vppage.cache";

		/// <summary>
		/// Stays null until Load or Set runs, so those must come before Exist or Version.
		/// </summary>
		internal Dictionary<string, Object> dic = null;

		//ViewPluginPage Cache (classId + version + packageId)
		internal class Object
		{
			public string classId;
			public int version;
			public string packageId;
		}

		internal void Load()
		{
			using var _ = new CheckTime();

			try
			{
				using var reader = new FSStreamReader(DB.PATH_DATA + FILENAME_CACHE);

				var jsonString = reader.ReadToEnd();
				dic = JsonConvert.DeserializeObject<Dictionary<string, Object>>(jsonString);
			}
			catch (Exception e)
			{
				FSLogger.ErrorC("Can't read the exteionCache, %s1%s2 : %s3", DB.PATH_DATA, FILENAME_CACHE, e.Message);
				dic = null;
			}

			// Covers both a failed read and a file whose JSON is null, so dic is never null after
			// Load.
			if (dic == null)
			{
				dic = new Dictionary<string, Object>();
			}
		}

		internal void Set(ViewPluginPageVersionManager vvm)
		{
			var map = new Dictionary<string, Object>();

			lock (vvm.hashs)
			{
				foreach (KeyValuePair<string, ViewPluginAgent> pair in vvm.hashs)
				{
					Object o = new Object();
					o.classId = pair.Key;
					o.version = pair.Value.version;
					o.packageId = pair.Value.packageId;
					// Keys come from a dictionary, so this Add cannot meet a duplicate.
					map.Add(o.classId, o);
				}
			}

			// Swaps in a fully built map under the lock Exist and Version take, so readers never
			// see a half-filled dictionary.
			lock (this)
			{
				dic = map;
			}

			Save();
		}

		internal void Save()
		{
			try
			{
				using var writer = new FSStreamWriter(DB.PATH_DATA + FILENAME_CACHE);

				var jsonString = JsonConvert.SerializeObject(dic);
				writer.WriteLine(jsonString);

			}
			catch (Exception e)
			{
				FSLogger.ErrorC("Can't write the exteionCache, %s1%s2 : %s3", DB.PATH_DATA, FILENAME_CACHE, e.Message);
			}
		}

		internal bool Exist(string id)
		{
			lock (this)
			{
				return dic.ContainsKey(id);
			}
		}

		internal int Version(string id)
		{
			lock (this)
			{
				// An unknown ID yields -1 instead of throwing.
				if (dic.ContainsKey(id) == false)
					return -1;
				return dic[id].version;
			}
		}

		// cached version and installed version are paired or not.
		internal bool CheckVersion(ViewPluginPageVersionManager vvm)
		{
			Dictionary<string, Object> copy = new Dictionary<string, Object>(dic);
			lock (vvm.hashs)
			{
				// The first installed ID that is missing from the cache or has another version
				// makes the check fail. For example, cache {A:2} against installed {A:3} logs both
				// messages and returns false.
				foreach (KeyValuePair<string, ViewPluginAgent> installed in vvm.hashs)
				{
					if (copy.ContainsKey(installed.Key))
					{
						if (installed.Value.version == copy[installed.Key].version)
							continue;
						FSLogger.ErrorC("VERSION MISMATCH: Cache:%s1/%d1, Installed Component:%s2/%d2",
							installed.Key, (long)copy[installed.Key].version, installed.Key, (long)installed.Value.version);
					}
					FSLogger.ErrorC("COMP:%s1/%d1 is not founded in Cache", installed.Key, (long)installed.Value.version);
					return false;
				}
			}

			FSLogger.DebugC("VERSION MATCH");
			return true;
		}


		internal bool IsEmpty()
		{
			// A null dic counts as empty, because null?.Count > 0 is false.
			bool b = !(dic?.Count > 0);
			FSLogger.DebugC("IsEmpty:%s1", b ? "TRUE" : "FALSE");

			return b;
		}

	}
}
