// README's example content provider for 121_TizenTVServiceContentSharing: the provider "example.folder" answers a
// query with the files of the folder its Uri names (a file: Uri), one row per file with the asked content info keys.
using System;
using System.Collections.Generic;
using System.IO;
using Tizen.TV.Service.ContentSharing.Provider;
using Tizen.TV.Service.ContentSharing.Resolver;

namespace Tizen.TV.Service.ContentSharing.ContentProvider
{
    public class Factory : IContentProviderFactory
    {
        public bool GetContentProvider(ref IContentProviderVersionManager cpvm)
        {
            var info = new ContentProviderInfo { ID = "example.folder", Name = "Folder", Description = "The files of a folder", Shareable = true };
            // The key given to cpvm.Add is the same ID that is stored in info. The agent gets a
            // creator that wraps whatever ProviderHelper it passes in a new FolderProvider, and
            // this method returns what Add returns.
            return cpvm.Add(info.ID, new ContentProviderAgent(helper => new FolderProvider(helper), 1, info));
        }
    }

    internal sealed class FolderProvider : IContentProvider
    {
        private readonly ProviderHelper helper;

        public FolderProvider(ProviderHelper helper)
        {
            this.helper = helper;
        }

        public void SetListener(IContentProviderListener listener) { }

        public void SetUserConfigurationInfo(UserConfigurationInfo configurationInfo) { }

        /// <summary>
        /// The callback runs once, synchronously, before Query returns. A missing folder still gets
        /// an answer, with Result false and no rows, but an I/O error or an unknown key name throws
        /// out of Query and the callback is never called.
        /// </summary>
        public void Query(SqlQuery sql, IRequestCallback cb, object userData)
        {
            var done = new RequestDoneEventArgs
            {
                RequestID = helper.Request.RequestID(userData),
                EventType = RequestType.Query,
                ContentInfoKeyList = sql.ContentInfoKeyList,
                ContentInfoList = new Dictionary<string, List<string>>(),
            };
            string folder = sql.Uri.LocalPath;
            done.Result = Directory.Exists(folder);
            if (done.Result)
            {
                // GetFiles lists only the folder's own files, not those in its subfolders, and
                // each file's full path becomes its key in ContentInfoList.
                foreach (string file in Directory.GetFiles(folder))
                {
                    var row = new List<string>();
                    foreach (string key in sql.ContentInfoKeyList)
                    {
                        // A row holds one value per key, in the order of ContentInfoKeyList, so
                        // the i-th value answers the i-th key. Enum.Parse here is case-sensitive.
                        row.Add(Value(Enum.Parse<ContentInfoKey>(key), new FileInfo(file)));
                    }
                    done.ContentInfoList.Add(file, row);
                }
            }
            cb.OnRequestDone(done, userData);
        }

        /// <summary>
        /// ID and FullPath both give the full path, and Filename and Title both give the bare name,
        /// e.g. a.jpg for /opt/media/a.jpg. Length is in bytes, and Date is the UTC last-write time
        /// in round-trip form ending in Z.
        /// </summary>
        private static string Value(ContentInfoKey key, FileInfo file)
        {
            switch (key)
            {
                case ContentInfoKey.ID:
                case ContentInfoKey.FullPath:
                    return file.FullName;
                case ContentInfoKey.Filename:
                case ContentInfoKey.Title:
                    return file.Name;
                case ContentInfoKey.FileType:
                    return FileType.File.ToString();
                case ContentInfoKey.Length:
                    return file.Length.ToString();
                case ContentInfoKey.Date:
                    return file.LastWriteTimeUtc.ToString("o");
                default:
                    return "";
            }
        }

        /// <summary>
        /// Only Query is served: the other requests throw at once and never call cb.
        /// </summary>
        public void Insert(SqlInsert sql, IRequestCallback cb, object userData) => throw new NotSupportedException();

        public void Update(SqlUpdate sql, IRequestCallback cb, object userData) => throw new NotSupportedException();

        public void Delete(SqlDelete sql, IRequestCallback cb, object userData) => throw new NotSupportedException();

        public void Refresh(SqlRefresh sql, IRequestCallback cb, object userData) => throw new NotSupportedException();

        public void CopyTo(SqlCopyTo sql, IRequestCallback cb, object userData) => throw new NotSupportedException();

        public void NotifyEvent(string eventType, params object[] param) { }

        public void Dispose() { }
    }
}
