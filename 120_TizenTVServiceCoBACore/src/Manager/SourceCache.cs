/*
 * Keeps the map of SourceInfo records in memory and mirrors it to a JSON file under the data path.
 * The constructor loads the file once. After that, each assignment to SourceInfoList replaces the
 * map and starts a new thread that rewrites the file with the assigned map, and a lock makes those
 * writes happen one at a time. Files that cannot be accessed or written are deleted, so a later
 * load starts empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Tizen.TV.Service.CoBA.Core.Util;

using Newtonsoft.Json;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core.Manager
{
    class SourceCache
    {
        private static readonly string SOURCE_DB_PATH = DB.PATH_DATA + ".sourceCache";

        public Dictionary<string, SourceInfo> SourceInfoList
        {
            get
            {
                FSLogger.DebugC( "SourceInfoList");
                // Returns the live map, so changes made through it are not written to disk until
                // the property is assigned again.
                return sourceInfoList;
            }

            set
            {
                sourceInfoList = value;
                // Saving runs off the caller's thread, and the lambda captures value, which is the
                // dictionary passed to this assignment.
                new Thread(new ThreadStart(() => Save(value))).Start();
            }
        }
        private Dictionary<string, SourceInfo> sourceInfoList = new Dictionary<string, SourceInfo>();

        private object cacheSaveLock = new object();

        public SourceCache()
        {
            Load();
        }

        private void Load()
        {
            FSLogger.DebugC("Load Begin");
            // Starts from an empty map, so any failure below leaves the cache empty.
            sourceInfoList.Clear();

            try
            {
                string cacheDataString = null;
                FileInfo fi = new FileInfo(SOURCE_DB_PATH);

                using (FileStream fs = fi.Open(FileMode.Open)) {
                    using (StreamReader sr = new StreamReader(fs)) {
                        cacheDataString = sr.ReadToEnd();
                    }
                }
                // An empty file or a null deserialization result keeps the empty map.
                if (cacheDataString?.Length > 0) {
                    FSLogger.DebugC("Cache Data : %s1", cacheDataString);
                    var sourceInfoListTemp = JsonConvert.DeserializeObject<Dictionary<string, SourceInfo>>(cacheDataString);
                    if (sourceInfoListTemp != null) {
                        sourceInfoList = sourceInfoListTemp;
                    }
                }
            }
            catch (global::System.Security.SecurityException se)
            {
                FSLogger.Exception( se);
                // Access errors delete the file, so a later load finds no file instead of failing
                // the same way.
                TryToDelete(SOURCE_DB_PATH);
            }
            catch (UnauthorizedAccessException oe)
            {
                FSLogger.Exception( oe);
                TryToDelete(SOURCE_DB_PATH);
            }
            catch (FileNotFoundException dnfe)
            {
                // A missing file is only logged at debug level, and the map stays empty.
                FSLogger.DebugC("MESSAGE:%s1", dnfe.Message);
            }
            catch (Exception e)
            {
                // Any other failure, such as malformed JSON, is logged and the file is kept.
                FSLogger.Error(e);
            }

            FSLogger.DebugC("Load End");
        }

        private void Save(Dictionary<string, SourceInfo> cacheData)
        {
            FSThread.SetName("SourceCache");
            long now_utc = FSLogger.CurrentUTCLong();
            using (new CheckTime(string.Format("SourceCache Save - [{0}]", now_utc)))
            {
                // Saves from this instance's threads write the file one at a time.
                lock (cacheSaveLock)
                {
                    FSLogger.DebugC("Enter SourceCache Save - [%d1]", now_utc);
                    try
                    {
                        FileInfo fi = new FileInfo(SOURCE_DB_PATH);
                        // FileMode.Create truncates any existing file, so the file holds only the
                        // latest write.
                        using (FileStream fs = fi.Open(FileMode.Create)) {
                            using (StreamWriter sw = new StreamWriter(fs)) {
                                var cacheDataString = JsonConvert.SerializeObject(cacheData);
                                sw.Write(cacheDataString);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        FSLogger.Error(e);
                        // Deleting after a failed write means the next Load takes the missing-file
                        // path instead of parsing a partly written file.
                        TryToDelete(SOURCE_DB_PATH);
                    }
                }
            }

        }

        private void TryToDelete(string filepath)
        {
            try
            {
                FSLogger.DebugC("Try to Delete : [%s1]", filepath);
                FileInfo fi = new FileInfo(filepath);
                fi.Delete();
            }
            catch (Exception e)
            {
                // Delete failures are logged and swallowed, so the catch blocks that call this do
                // not throw again.
                FSLogger.Exception( e);
            }
        }
    }
}
