/*
 * Keeps a denylist mapping each package id to the lowercase hex MD5 of a file, stored as JSON in a
 * fixed file under /tmp. Callers use the single lazily created instance, call Initialize to load
 * any saved list, then query with IsInDenyList and edit with AddCandidate or RemoveCandidate, each
 * of which rewrites the whole file. A package is denied only while its file still hashes to the
 * stored value.
 */
using System;
using Tizen.Tv.App.FirstScreen.Common;

using System.IO;

using Newtonsoft.Json.Linq;
using System.Security.Cryptography;

namespace PreviewUpdater
{
    class DenylistManager{
        private static DenylistManager instance = null;
        private const string denyListFile = "/tmp/preview-updater-denylist.json";
        private JObject denylistObj = new JObject();
        public static DenylistManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new DenylistManager();
                }
                return instance;
            }
        }

        private DenylistManager (){
        }

        /// <summary>
        /// If the file is missing, or parsing throws, the current object (empty on first load) is
        /// kept, so lookups simply find nothing.
        /// </summary>
        private void LoadDenyList()
        {
            Logger.Debug("Denylist File : " + denyListFile);
            FileInfo fileInfo = new FileInfo(denyListFile);
            if(fileInfo.Exists)
            {
                try
                {
                    denylistObj = JObject.Parse(File.ReadAllText(denyListFile));
                }
                catch(Exception ex)
                {
                    Logger.Error("Exception while parsing " + denyListFile + ": " + ex);
                }

                if(denylistObj == null)
                {
                    denylistObj = new JObject();
                }
            }
        }

        private string CalculateMD5(string filepath){
            using (MD5 md5 = MD5.Create())
            {
                using (var stream = File.OpenRead(filepath))
                {
                    byte[] hash = md5.ComputeHash(stream);
                    // BitConverter gives dash-separated uppercase pairs such as "0A-1B"; this
                    // turns them into "0a1b", the form stored and compared.
                    return BitConverter.ToString(hash).Replace("-","").ToLowerInvariant();
                }
            }
        }

        private void SyncToFile()
        {
            File.WriteAllText(denyListFile, denylistObj.ToString());
        }

        public void Initialize()
        {
            Logger.Debug("Initialize");
            LoadDenyList();
        }

        public bool IsInDenyList(string packageId, string filepath)
        {
            Logger.Debug(packageId + " / " + filepath);
            // A missing key yields a null token, which casts to a null string and so counts as not
            // denied.
            var md5 = (string)denylistObj[packageId];
            if(string.IsNullOrEmpty(md5))
            {
                Logger.Error(packageId + " not in denylist");
                return false;
            }

            // A changed file no longer matches, so the entry is ignored here but left in the list.
            if(md5 != CalculateMD5(filepath))
            {
                Logger.Error(packageId + " was in denylist but different dll");
                return false;   
            }
            
            Logger.Error(packageId + " in denylist");
            return true;
        }

        public void AddCandidate(string packageId, string filepath)
        {
            Logger.Debug("AddCandidate " + packageId + " / " + filepath);
            string md5 = CalculateMD5(filepath);
            // Overwrites any earlier hash stored for the same package.
            denylistObj[packageId] = md5;
            Logger.Debug("md5 : " + md5);
            SyncToFile();
            
        }

        public void RemoveCandidate(string packageId)
        {
            Logger.Debug("RemoveCandidate " + packageId);
            // Removing an absent id changes nothing, yet the file is still rewritten.
            denylistObj.Remove(packageId);
            SyncToFile();
        }
    }
}
