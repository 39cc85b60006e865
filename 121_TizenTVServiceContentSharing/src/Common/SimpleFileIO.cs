/*
 * Persists objects as JSON text in single files using Newtonsoft.Json. Read, Write and TryToDelete
 * each return a bool rather than throwing, and Read and Write delete the file after certain
 * failures.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ContentSharing.Common
{
    internal static class SimpleFileIO
    {
        /// <summary>
        /// obj stays null and the result false when the file is empty or deserializes to null.
        /// </summary>
        public static bool Read<T>(string filepath, out T obj) where T : class
        {
            bool result = false;
            obj = null;
            using (new CheckTime($"[CoSS] SimepleFileIO.Read({filepath})"))
            {
                try
                {
                    string jsonStr = null;
                    FileInfo jsonFileInfo = new FileInfo(filepath);
                    using (FileStream fileStream = jsonFileInfo.Open(FileMode.Open, FileAccess.Read))
                    {
                        using (StreamReader reader = new StreamReader(fileStream))
                        {
                            jsonStr = reader.ReadToEnd();
                        }
                    }

                    if (jsonStr?.Length > 0)
                    {
                        T tmp = JsonConvert.DeserializeObject<T>(jsonStr);
                        if (tmp != null)
                        {
                            obj = tmp;
                            result = true;
                        }
                    }
                }
                catch (global::System.Security.SecurityException e)
                {
                    // Permission failures delete the file. A missing file is only logged as info,
                    // and any other error, such as malformed JSON, leaves the file in place.
                    FSLogger.Exception(e);
                    TryToDelete(filepath);
                }
                catch (UnauthorizedAccessException e)
                {
                    FSLogger.Exception(e);
                    TryToDelete(filepath);
                }
                catch (FileNotFoundException e)
                {
                    FSLogger.Info($"[CoSS] MESSAGE:{e.Message}");
                }
                catch (Exception e)
                {
                    FSLogger.Error($"[CoSS] Exception : {e}");
                }
            }

            return result;
        }


        public static bool Write<T>(string filepath, T obj) where T : class
        {
            bool result = false;
            using (new CheckTime($"[CoSS] SimepleFileIO.Write({filepath})"))
            {
                try
                {
                    FileInfo jsonFileInfo = new FileInfo(filepath);
                    // FileInfo.Delete does not throw for a missing file, so a first write to a new
                    // path proceeds normally.
                    jsonFileInfo.Delete();
                    using (FileStream fileStream = jsonFileInfo.Open(FileMode.Create))
                    {
                        using (StreamWriter writer = new StreamWriter(fileStream))
                        {
                            // The whole object is serialized to one string before writing, so a
                            // serialization error happens before anything reaches the stream.
                            string jsonStr = JsonConvert.SerializeObject(obj);
                            writer.Write(jsonStr);
                        }
                    }
                    result = true;
                }
                catch (Exception e)
                {
                    FSLogger.Error($"[CoSS] Exception: {e}");
                    // Any failure removes whatever was written so far, leaving no partial JSON
                    // file behind.
                    TryToDelete(filepath);
                }
            }

            return result;
        }


        /// <summary>
        /// A missing file counts as success; only a failed delete returns false.
        /// </summary>
        public static bool TryToDelete(string filepath)
        {
            bool result = false;
            using (new CheckTime($"[CoSS] SimepleFileIO.TryToDelete({filepath})"))
            {
                try
                {
                    var jsonFileInfo = new FileInfo(filepath);
                    if (jsonFileInfo.Exists)
                    {
                        jsonFileInfo.Delete();
                    }
                    result = true;
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
            }
            return result;
        }

    }
}
