/*
 * Restores the app layer after an OS upgrade once the user answers the disclaimer. An agree change
 * starts a restore that looks up a store id for each listed app with a run title. Each answer is
 * handled on the event queue, where that app's entry is renamed, replaced or removed. The shared
 * counter numOfCall holds the number of lookups still open, and the answer that brings it to zero
 * finishes the restore and requests the icons. When the disclaimer ends up not agreed, the saved
 * list copies are deleted and the list is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.TV.DownloadableApplications;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Util;

namespace Tizen.TV.Service.CoBA.Core
{
    internal partial class AppLayerCache : IConfigIntListener
    {
        /// <summary>
        /// Called for the two disclaimer keys the constructor registers during an OS upgrade; any
        /// other key throws.
        /// </summary>
        public void OnChange(FSConfigAdapter.IntKey key, int changedValue)
        {

            FSLogger.ErrorC("key: %s1, changedValue : %d1",  FSLogger.GetEnumName(key), changedValue);
            switch (key)
            {
                // Only a change to 1 starts the restore; other values are ignored.
                case FSConfigAdapter.IntKey.DISCLAIMER_IS_AGREE:
                    if (changedValue == 1)
                    {
                        FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.KEY_MAKE_YOUR_SMARTHUB, "finish");

                        RestoreWebAppforOSU();
                    }
                    break;
                // DISCLAIMER_IS_DEFAULT turning 0 stops listening to both keys, so neither branch
                // runs again afterwards.
                case FSConfigAdapter.IntKey.DISCLAIMER_IS_DEFAULT:
                    if (changedValue == 0)
                    {
                        FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(
                            FSConfigAdapter.IntKey.DISCLAIMER_IS_AGREE, this);
                        FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(
                            FSConfigAdapter.IntKey.DISCLAIMER_IS_DEFAULT, this);
                        // If the disclaimer is not agreed by default, the ".1" and ".2" copies of
                        // the list file are deleted, CheckFile builds a fresh list if the file is
                        // missing, and the parent reloads its children.
                        if (!Singleton<Disclaimer>.GetInstance().IsDisclaimerAgreeDefault())
                        {
                            FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.KEY_MAKE_YOUR_SMARTHUB,
                                "NotAgree");
                            global::System.IO.File.Delete(DB.PATH_DATA + FILENAME + ".1");
                            global::System.IO.File.Delete(DB.PATH_DATA + FILENAME + ".2");
                            CheckFile();
                            parent.ReloadChild();
                        }
                    }
                    break;
                default:
                    throw new Exception(String.Format("Unknown key:{0}", key));
            }
        }

        /// <summary>
        /// Run title for each app id, read at the start of a restore and used by
        /// GetStoreIdByRunTitle to build each request.
        /// </summary>
        private Dictionary<string, string> runTitles = null;
        /// <summary>
        /// StartRestore here is matched by FinishRestore in the callbacks, once numOfCall returns
        /// to zero. With no run titles at all, icons are requested straight away.
        /// </summary>
        private void RestoreWebAppforOSU()
        {
            FSLogger.ErrorC("");

            Singleton<OSUpgradeUtil>.GetInstance().StartRestore();
            try
            {
                runTitles = Singleton<RunTitleCache>.GetInstance().GetRunTitles();

                // A snapshot, so changes made to applist while answers come in don't disturb the
                // loop.
                List<string> copiedApplist = new List<string>(applist);
                if (runTitles == null || runTitles.Count == 0)
                {
                    DownloadRestoredIcon downloadIcon = new DownloadRestoredIcon();
                    downloadIcon.RequestDownloadRestoredIcon(this.applist);
                }
                else
                {
                    foreach (var oldId in copiedApplist)
                    {
                        FSLogger.ErrorC("ITEM %s1", oldId);
                        if (runTitles.ContainsKey(oldId))
                        {
                            // Incremented before the call, so the count already includes this id
                            // when its answer decrements it; with three matching ids numOfCall
                            // reaches 3, and the third answer finishes the restore.
                            numOfCall++;
                            FSLogger.DebugC("numOfCall: %d1", numOfCall);
                            GetStoreIdByRunTitle(oldId);
                        }
                    }
                }

            }
            catch (Exception e)
            {
                FSLogger.DebugC("Exception: %s1", e.Message);
            }
        }

        /// <summary>
        /// ask is false only when called back for an invalid run title.
        /// </summary>
        private void GetStoreIdByRunTitle(String oldId, bool ask = true)
        {
            FSLogger.DebugC("Call API: %s1, %s2", oldId, runTitles[oldId]);
            // When offline, or after an invalid run title, no request goes out: the id keeps its
            // app and counts as answered, so the last answer still finishes the restore and
            // downloads the icons.
            if (!ask || !FSNetworkUtil.FlagNetworkConnected())
            {
                FSEventManager.Send<FSEventManager.Object>(
                    obj =>
                    {
                        if (--numOfCall == 0)
                        {
                            Singleton<OSUpgradeUtil>.GetInstance().FinishRestore();
                            new DownloadRestoredIcon().RequestDownloadRestoredIcon(applist);
                        }
                    }, null);
                return;
            }


            AppManager appMgr = new AppManager();
            var cb = new AppManager.RequestStoreidHandler(RequestStoreIdNotify);
            // The old id travels to the callback as an unmanaged ANSI string; RequestStoreIdNotify
            // reads it back and is the only place it is freed.
            var userData = global::System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(oldId);
            appMgr.RequestStoreidByRuntitle(runTitles[oldId], String.Empty, cb, userData);
        }

        private void RequestStoreIdNotify(String storeId, AppManager.AppStatus appStatus, String eTag, IntPtr userData)
        {
            // Freed right after reading, so each request's buffer is released when its answer
            // arrives.
            string oldId = global::System.Runtime.InteropServices.Marshal.PtrToStringAnsi(userData);
            global::System.Runtime.InteropServices.Marshal.FreeHGlobal(userData);

            FSLogger.ErrorC("oldId: %s1, newId: %s2, %s3", oldId, storeId, FSLogger.GetEnumName(appStatus));
            // An invalid run title is not asked again without end: its app stays as it is.
            if (appStatus == AppManager.AppStatus.APP_STATUS_INVALID_RUNTITLE)
            {
                GetStoreIdByRunTitle(oldId, false);
                return;
            }
            else
            {
                // RestoreComponent runs on the event queue, so list changes and the numOfCall
                // countdown happen there rather than in this callback.
                FSEventManager.Send<FSEventManager.Object>(
                    obj =>
                    {
                        RestoreComponent(oldId, storeId);
                    }, null);
                return;
            }
        }

        /// <summary>
        /// An empty storeId means no store app was found, so the old entry is removed.
        /// </summary>
        private void RestoreComponent(string oldId, string storeId)
        {
            AppListManager man = new AppListManager(null);
            if (!String.IsNullOrEmpty(storeId))
            {
                var id = Component.ComponentID("d/webapp", storeId);
                // The browser entry is replaced by a web app entry at the same spot: with applist
                // [A, org.tizen.browser, B] index is 1 and previous is A, so the new id goes after
                // A before the browser is removed. If the browser is first, previous stays "".
                if (oldId.Equals("org.tizen.browser"))
                {
                    int index = applist.FindIndex(n => n == oldId);
                    string previous = "";
                    if (index > 0)
                    {
                        previous = applist[index - 1];
                    }
                    man.InsertComponent(previous, id, true, null);
                    man.RemoveComponent(oldId);
                }
                else
                {
                    // Renamed only when the store id gives a different component id.
                    if (!id.Equals(oldId))
                    {
                        man.RenameComponent(oldId, id);
                    }
                }

            }
            else
            {
                man.RemoveComponent(oldId);
            }

            // Same countdown as the offline path in GetStoreIdByRunTitle; the last answer finishes
            // the restore and requests icons for the whole list.
            numOfCall--;
            if (numOfCall == 0)
            {
                Singleton<OSUpgradeUtil>.GetInstance().FinishRestore();

                DownloadRestoredIcon downloadIcon = new DownloadRestoredIcon();
                downloadIcon.RequestDownloadRestoredIcon(applist);
            }
        }

        /// <summary>
        /// Collects the two icon downloads that LoadSmartHub sends to one shared instance: file
        /// names containing 104X104.png or 208X208.png become the unfocused icon, any other the
        /// focused one.
        /// </summary>
        private class IconResult : FSFileDownloader.FSResult
        {
            private int resultCount = 0;
            string storeId = "";
            string focused = "";
            string unfocused = "";
            public IconResult(string storeId)
            {
                this.storeId = storeId;
            }
            public override void OnFSResult(FSDLResult result, FSDownloadManager.FSUrl url)
            {
                resultCount++;
                FSLogger.DebugC("OnFSResult %s1, %s2, %s3, %d1", url.srcUrl, url.fullfilename,
                    FSLogger.GetEnumName(result), resultCount);
                if (url.fullfilename.Contains("104X104.png") || url.fullfilename.Contains("208X208.png"))
                {
                    unfocused = url.fullfilename;
                }
                else
                {
                    focused = url.fullfilename;
                }
                // Only the second result, not later ones, writes both paths into the preview data
                // for each matching component on the event queue, then makes it visible and
                // updates it.
                if (resultCount == 2)
                {
                    FSEventManager.Send<FSEventManager.Object>(obj =>
                    {
                        var man = new AppListManager(null);
                        List<Component> comps = new List<Component>();
                        var id = Component.ComponentID("d/webapp", storeId);
                        man.GetComponents(id, ref comps);
                        FSLogger.DebugC("Update %s1", id);
                        foreach (var comp in comps)
                        {
                            FSLogger.DebugC(comp.ID);
                            var pm = new PreviewManager();
                            pm.Set(storeId, "focused_icon", focused, false);
                            pm.Set(storeId, "unfocused_icon", unfocused, false);
                            comp.Visible = true;
                            comp.UpdateAll();
                        }
                    }, null);
                }
                base.OnFSResult(result, url);
            }
        }
    }
}
