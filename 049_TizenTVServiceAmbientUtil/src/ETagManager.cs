/*
 * Keeps one cached copy of an HTTP response body per URL path on disk, with the ETag the server
 * sent for it, so a conditional request can be answered from the cache. GetETag supplies the
 * stored tag for an If-None-Match header. SaveContent writes the URL, tag, body and a SHA-1 of the
 * body as one JSON file. LoadContent returns the body only when the URL, tag and hash all still
 * match. All three locate the file through GetStoredDataPath, and a failed load deletes the file
 * so the next request goes out without a tag.
 */
using System;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using Tizen.Applications;

namespace Tizen.TV.Service.Ambient.Util
{
    internal sealed class ETagManager
    {
        /// <summary>
        /// There is one shared instance and the constructor is private, so the cache directory is
        /// prepared once, when this is first used.
        /// </summary>
        public static ETagManager Instance { get; } = new ETagManager();

        private readonly string eTagDataPath;

        private ETagManager()
        {
            if (Application.Current != null)
            {
                // When there is no current application this field stays null and no directory is
                // created.
                eTagDataPath = Application.Current.DirectoryInfo?.Data + "ETAG/";

                if (!Directory.Exists(eTagDataPath))
                {
                    Log.Error(DEFINE.COMMON.LOG_TAG, "create dir");
                    Directory.CreateDirectory(eTagDataPath);
                }
            }
            else
            {
                Log.Error(DEFINE.COMMON.LOG_TAG, "Application.Current return null");
            }
        }

        public string GetETag(string url)
        {
            try
            {
                var fPath = GetStoredDataPath(url);

                if (!File.Exists(fPath))
                {
                    Log.Info(DEFINE.COMMON.LOG_TAG, "no etag cache file for " + url);
                    return null;
                }

                var storedJson = File.ReadAllText(fPath);

                var storedData = JsonConvert.DeserializeObject<ETagManager.ContentInfo>(storedJson);

                // The file name comes from the URL path alone, so URLs that differ only in host or
                // query share one file. Comparing the stored URL stops one of them from getting
                // the other's tag.
                if (storedData.Url != url)
                {
                    throw new Exception("unmatched url " + storedData.Url);
                }

                return storedData.ETag;
            }
            catch (Exception e)
            {
                // Any failure, including malformed JSON, is treated as having no tag, and the file
                // is left where it is.
                Log.Error(DEFINE.COMMON.LOG_TAG, e.ToString());
                return null;
            }
        }

        public string LoadContent(string url, string etag)
        {
            try
            {
                var path = GetStoredDataPath(url);

                var diskJson = File.ReadAllText(path);

                var storedData = JsonConvert.DeserializeObject<ETagManager.ContentInfo>(diskJson);

                if (storedData.Url != url)
                {
                    throw new Exception("invalid url : " + storedData.Url);
                }

                if (storedData.ETag != etag)
                {
                    throw new Exception("invalid etag : " + storedData.ETag);
                }

                // Recomputing the hash catches a body that was changed or cut short on disk after
                // it was saved.
                if (GenerateHash(storedData.Content) != storedData.Hash)
                {
                    throw new Exception("diff hash : " + storedData.Content.GetHashCode() + " != " + storedData.Hash);
                }

                return storedData.Content;
            }
            catch (Exception e)
            {
                Log.Error(DEFINE.COMMON.LOG_TAG, e.ToString());
                // Deleting the entry before rethrowing makes the next GetETag return null, so the
                // following request is sent without a condition and refreshes the cache.
                RemoveContent(url);
                throw;
            }
        }

        public void SaveContent(string url, string etag, string content)
        {
            try
            {
                var path = GetStoredDataPath(url);

                // Null content makes the hash step throw. That lands in the catch below, which
                // removes any earlier entry for this URL.
                var ser = JsonConvert.SerializeObject(new ContentInfo { Url = url, ETag = etag, Content = content, Hash = GenerateHash(content) });

                Log.Error(DEFINE.COMMON.LOG_TAG, "ser : " + ser);

                File.WriteAllText(path, ser);
            }
            catch (Exception e)
            {
                Log.Error(DEFINE.COMMON.LOG_TAG, "failed to save " + e.ToString());
                RemoveContent(url);
            }
        }

        void RemoveContent(string url)
        {
            try
            {
                var path = GetStoredDataPath(url);

                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            catch (Exception e)
            {
                Log.Info(DEFINE.COMMON.LOG_TAG, e.ToString());
            }
        }

        string GetStoredDataPath(string url)
        {
            var uri = new Uri(url);


            // Every character that is not an ASCII letter or digit becomes an underscore, so the
            // path "/v1/items" is stored as "_v1_items" under the ETAG directory. Uri throws for a
            // relative or malformed URL.
            var res = this.eTagDataPath + Regex.Replace(uri.AbsolutePath, @"[^a-zA-Z0-9]", "_");

            Log.Error(DEFINE.COMMON.LOG_TAG, res);

            return res;
        }

        string GenerateHash(string cont)
        {
            string res = "";

            // Takes the SHA-1 digest of the UTF-8 bytes and writes it as uppercase hex, two digits
            // per byte, giving a 40-character string.
            using (var sha1 = new global::System.Security.Cryptography.SHA1CryptoServiceProvider())
            {
                var bytes = sha1.ComputeHash(global::System.Text.Encoding.UTF8.GetBytes(cont));

                foreach (byte b in bytes)
                    res += b.ToString("X2");
            }

            return res;
        }

        struct ContentInfo
        {
            public string Url { get; set; }

            public string ETag { get; set; }

            public string Content { get; set; }

            public string Hash { get; set; }
        }
    }
}
