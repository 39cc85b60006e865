/*
 * Sweeps the image cache. Under tsLock it splits hashs into unreferenced keys and the file paths
 * of referenced entries. It then lets every subscribed ICheckRemoveHandler vote on each
 * unreferenced key, between one Begin call and one End call. Keys that no handler refuses go to
 * RemoveImage, which drops the file and the entry, while refused keys keep their file path. Any
 * file left in IMAGE_PATH whose path was not kept is then deleted.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Tizen.Tv.App.FirstScreen.Common.Manager
{
    public partial class DownloadManagerST
    {
        /// <summary>
        /// Consulted only by RemoveUnnecessaryImage. Duplicates are allowed, so a handler
        /// subscribed twice is asked twice.
        /// </summary>
        private List<ICheckRemoveHandler> listCheckRemove = new List<ICheckRemoveHandler>();

        /// <summary>
        /// Removes every entry with no references that all ICheckRemoveHandlers allow. It then
        /// deletes any file in IMAGE_PATH that no referenced entry, nor any entry that a handler
        /// kept, points to.
        /// </summary>
        public void RemoveUnnecessaryImage()
        {
            Logger.Debug("");
            List<string>  removeList = new List<string>();
            // Used as a set of file paths to keep; the values are never read.
            Dictionary<string, string>  existUriMapping = new Dictionary<string, string>();
            try
            {
                string[] files;
                // The lock is released before the handlers run. RemoveImage and the kept-entry
                // lookup below take it again themselves.
                lock (tsLock)
                {
                    foreach (KeyValuePair<string, ImageObject> kv in hashs)
                    {
                        Logger.Debug(string.Format(" {0} / {1}", kv.Key, kv.Value.referenceCount));
                        if (kv.Value.referenceCount == 0)
                        {
                            removeList.Add(kv.Key);
                        }
                        else
                        {
                            // Two keys may carry the same path, and this check keeps Add from
                            // throwing on the duplicate.
                            if (!existUriMapping.ContainsKey(kv.Value.uri))
                            {
                                existUriMapping.Add(kv.Value.uri, "");
                            }
                        }
                    }
                }

                if (removeList.Count > 0)
                {
                    foreach ( ICheckRemoveHandler handler in listCheckRemove)
                    {
                        handler.Begin();
                    }
                    foreach (string removeKey in removeList)
                    {
                        bool flagRemove = true;
                        foreach ( ICheckRemoveHandler handler in listCheckRemove)
                        {
                            // One refusal is enough to keep the key, yet every handler is still
                            // asked.
                            if ( ! handler.CheckRemove(removeKey) )
                            {
                                flagRemove = false;
                            }
                        }
                        if ( flagRemove )
                        {
                            RemoveImage(removeKey);
                        }
                        else
                        {
                            lock (tsLock)
                            {
                                ImageObject kept;
                                // The entry may have gone while the lock was released, hence
                                // TryGetValue. The indexer also accepts a path that is already in
                                // the set.
                                if (hashs.TryGetValue(removeKey, out kept))
                                {
                                    existUriMapping[kept.uri] = "";
                                }
                            }
                        }
                    }
                    foreach (ICheckRemoveHandler handler in listCheckRemove)
                    {
                        handler.End();
                    }
                }

                // Matching is by exact string. A uri built as IMAGE_PATH plus a name equals the
                // path GetFiles returns, so a kept file is found; files outside IMAGE_PATH are
                // never touched here.
                files = Directory.GetFiles(IMAGE_PATH, "*");
                foreach (string s in files)
                {
                    if (!existUriMapping.ContainsKey(s))
                    {
                        FileInfo finfo = new FileInfo(s);
                        if (finfo.Exists)
                        {
                            Logger.Debug("Remove file : " + s);
                            finfo.Delete();
                        } 
                    }
                }
                foreach (string rmUrl in removeList)
                {
                    if ( !File.Exists(rmUrl) )
                    {
                        FilesValidation = false;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception ends the sweep where it stands; it is logged, not rethrown.
                Logger.Exception(e);
            }
        }

        public void SubscribeHandler(ICheckRemoveHandler handler)
        {
            listCheckRemove.Add(handler);
        }

        public void UnsubscribeHandler(ICheckRemoveHandler handler)
        {
            listCheckRemove.Remove(handler);
        }
    }
}
