/*
 * Keeps a persisted map from package ID to the MD5 hash of a file, stored as a JSON object in
 * /tmp. Initialize loads the saved map once. AddCandidate and RemoveCandidate change the in-memory
 * object and rewrite the whole file after each change. IsInBlacklist reports a match only when the
 * stored hash equals the file's current hash.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Security.Cryptography;
using Tizen.Tv.App.FirstScreen.Common;
using Newtonsoft.Json.Linq;

namespace PreviewUpdater
{
	internal class BlacklistManager
	{
		private static BlacklistManager instance = null;
		private const string blacklistFile = "/tmp/preview-updater-blacklist.json";

		public static BlacklistManager Instance
		{
			get
			{
				if(instance == null)
				{
					instance = new BlacklistManager();
				}
				return instance;
			}
		}
		private BlacklistManager(){
		}

		/// <summary>
		/// Starts empty, so a lookup made before Initialize, or with no saved file, finds nothing.
		/// </summary>
		private JObject blacklistObj = new JObject();

		private void LoadBlacklist()
		{
			Logger.Debug("LoadBlacklist");
			Logger.Debug("Blacklist File : " + blacklistFile);

			var file = new FileInfo(blacklistFile);
			if(file.Exists)
			{
				try{
					// A missing file leaves the current object as it is; a parse failure is logged
					// and also keeps the object that was there before.
					blacklistObj = JObject.Parse(File.ReadAllText(blacklistFile));
				} catch(Exception e)
				{
					Logger.Error("Exception while parsing " + blacklistFile + ": " + e.ToString());
				}
				if(blacklistObj == null)
				{
					blacklistObj = new JObject();
				}
			}
		}

		private string CalculateMD5(string filepath)
		{
			using (var md5 = MD5.Create())
			{
				using (var stream = File.OpenRead(filepath))
				{
					var hash = md5.ComputeHash(stream);
					// For example, hash bytes AB 01 become "AB-01", then "ab01", which is the same
					// lowercase format that AddCandidate stores.
					return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
				}
			}
		}

		private void SyncToFile()
		{
			// Overwrites the file with the full object on every change, not just the changed
			// entry.
			File.WriteAllText(blacklistFile, blacklistObj.ToString());
		}

		public void Initialize()
		{
			Logger.Debug("Initialize");
			LoadBlacklist();
		}

		public bool IsInBlacklist(string packageId, string filepath)
		{
			Logger.Debug("CheckBlacklist " + packageId + " / " + filepath);
			string md5 = (string)blacklistObj[packageId];
			if(String.IsNullOrEmpty(md5))
			{
				Logger.Error("CheckBlacklist : " + packageId + " not in blacklist");
				return false;
			}
			// A changed file gives a different hash, so an entry only counts for the exact file
			// content that was recorded.
			if(md5 != CalculateMD5(filepath))
			{
				Logger.Error("CheckBlacklist : " + packageId + " was in blacklist but different dll");
				return false;
			}
			Logger.Error("CheckBlacklist : " + packageId + " in blacklist");
			return true;
		}

		public void AddCandidate(string packageId, string filepath)
		{
			Logger.Debug("AddCandidate " + packageId + " / " + filepath);

			var md5 = CalculateMD5(filepath);
			blacklistObj[packageId] = md5;
			Logger.Debug("md5 : " + md5);
			SyncToFile();
		}

		public void RemoveCandidate(string packageId)
		{
			Logger.Debug("RemoveCandidate " + packageId);
			blacklistObj.Remove(packageId);
			SyncToFile();
		}
	}
}
