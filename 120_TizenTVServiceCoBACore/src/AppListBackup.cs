/*
 * Collects apps by store ID, looks up each one's contentId and title through PreviewManager when
 * it is added, and on request serializes the whole list to JSON and hands it to the Bnr backup
 * service on a background task. Callers reset the list with Init, add entries with AddApp, then
 * call Backup. Backup goes ahead only when the preview wizard mode config reads "OFF". It skips
 * the Bnr call when the JSON matches the last string that was backed up successfully.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Tizen.TV.Service.Bnr;

namespace Tizen.TV.Service.CoBA.Core
{
    internal class BackupAppList
    {
        /// <summary>
        /// Json.NET writes this as the top-level "apps" array; only the public fields of Apps are
        /// written, so the private pm field is left out.
        /// </summary>
        public List<Apps> apps = new List<Apps>();

        public class Apps
        {
            public string store_id;
            public string contentId;
            public string title;

            PreviewManager pm = new PreviewManager();


            public Apps(string _store_id)
            {
                store_id = _store_id;
                pm.Get(store_id, "contentId", ref contentId);
                if (string.IsNullOrEmpty(contentId))
                {
                    // If PreviewManager gives no contentId (null or empty), this fixed fallback is
                    // stored so the entry still has one; title has no fallback and may stay null.
                    contentId = "LAUNCHER_APPS2";
                }
                pm.Get(store_id, "title", ref title);
            }
        }

    }

    public class CloudAppList : Service.CoBA.Common.Singleton<CloudAppList>
    {
        private BackupAppList backupAppList;
        private readonly string OOBE_FIRSTSCREEN_ID = "BNR_APP_ID_PLACEHOLDER";
        /// <summary>
        /// Starts empty, so the first serialized list never matches it and the first backup is not
        /// skipped.
        /// </summary>
        private string currentJsonSchema = "";

        private CloudAppList()
        {
            Service.CoBA.Common.FSLogger.DebugC("CloudAppList");
            backupAppList = new BackupAppList();
        }

        ~CloudAppList()
        {
            Service.CoBA.Common.FSLogger.DebugC("~CloudAppList");
        }

        public void Init()
        {
            // Call this before a new round of AddApp, or the previous round's entries stay in the
            // list and are backed up again.
            backupAppList.apps.Clear();
        }

        public void AddApp(string storeId)
        {
            Service.CoBA.Common.FSLogger.DebugC("AddApp : %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, storeId);
            backupAppList.apps.Add(new BackupAppList.Apps(storeId));
        }

        public void Backup()
        {
            Service.CoBA.Common.FSConfigAdapter.GetInstance().GetConfigStr(Service.CoBA.Common.FSConfigAdapter.StrKey.PREVIEW_WIZARD_MODE, out string wizardMode);
            Service.CoBA.Common.FSLogger.DebugC("wizardMode:%s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, wizardMode);
            // Any value other than exactly "OFF", null included, returns here without a backup.
            if (wizardMode != "OFF")
                return;

            // The list is read inside the task, so Init or AddApp calls made in the meantime can
            // change what gets serialized.
            Task.Run(() =>
            {
                Service.CoBA.Common.FSLogger.DebugC("Backup :%d1", backupAppList.apps.Count);
                var stringJson = JsonConvert.SerializeObject(backupAppList);
                Service.CoBA.Common.FSLogger.DebugC("CloudAppList : %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, stringJson);

                if (stringJson.Equals(currentJsonSchema))
                {
                    Service.CoBA.Common.FSLogger.DebugC("This schema is same.");
                    return;
                }

                try
                {
                    Bnr.Bnr.Initialize(OOBE_FIRSTSCREEN_ID, "OOBEFirstScreen");
                    var error = Bnr.Bnr.ErrorCode.BNR_ERROR_SUCCESS;
                    error = Bnr.Bnr.Backup(OOBE_FIRSTSCREEN_ID, stringJson, null);
                    if (error == Bnr.Bnr.ErrorCode.BNR_ERROR_SUCCESS)
                    {
                        Service.CoBA.Common.FSLogger.DebugC("Backup requested successfully");
                        // The cache is updated only on success, so a failed attempt with the same
                        // JSON is tried again on the next Backup.
                        currentJsonSchema = stringJson;
                    }
                    else
                    {
                        Service.CoBA.Common.FSLogger.DebugC("bnr backup error :%s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, Service.CoBA.Common.FSLogger.GetEnumName(error));
                    }
                    // This is reached only if nothing above threw; an exception goes straight to
                    // the catch and skips Finalize.
                    Bnr.Bnr.Finalize(OOBE_FIRSTSCREEN_ID);
                }
                catch (Exception e)
                {
                    Service.CoBA.Common.FSLogger.Error(e);
                }
            });
        }
    }
}
