/*
 * Caches image dimensions per path key in a shared singleton and measures files through ImageInfo
 * on a miss. GetImageSize analyzes an unknown key once and then returns the stored entry. Missing
 * files and unknown formats are cached as negative sentinel sizes, so they are not analyzed again.
 * SetSize limits growth by dropping old entries, and LoadData and SaveData persist the whole
 * dictionary as one JSON line under DB.PATH_DATA.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Diagnostics;

namespace Tizen.Tv.App.FirstScreen.Common.Manager
{
    public class SizeManager
    {
        private Dictionary<string, Size> dictionary = new Dictionary<string, Size>();
        protected SizeManager() { }
        private static readonly string filename = ".imageSize";

        // json load and save
        protected void LoadData()
        {
            FileInfo f = new FileInfo(DB.PATH_DATA + filename);
            try
            {
                using (FileStream fileStream = f.Open(FileMode.Open))
                using (StreamReader streamoder = new StreamReader(fileStream))
                {
                    var one = streamoder.ReadLine();
                    dictionary = JsonConvert.DeserializeObject<Dictionary<string, Size>>(one);
                }
            }
            catch(Exception ex)
            {
                Logger.Debug("File not found : " + ex.Message);
            }
        }

        protected void SaveData()
        {
            FileInfo f = new FileInfo(DB.PATH_DATA + filename);
            // Deleting first makes OpenOrCreate start from an empty file, so a shorter JSON text
            // leaves no old bytes behind.
            f.Delete();

            using (FileStream fileStream = f.Open(FileMode.OpenOrCreate))
            using (StreamWriter streamWriter = new StreamWriter(fileStream))
            {
                var json = JsonConvert.SerializeObject(dictionary);
                streamWriter.WriteLine(json);
            }
        }

        public class Size
        {
            public int width;
            public int height;
            /// <summary>
            /// Creation time from Logger.CurrentTime, which SetSize uses to choose entries to
            /// evict; updating an existing entry keeps the original tick.
            /// </summary>
            public long tick = 0;
            public Size(int w, int h)
            {
                tick = Logger.CurrentTime();
                width = w;
                height = h;
            }
        }

        public bool GetSize(string url, out int width, out int height)
        {
            // Plain lookup; unlike GetImageSize, it never analyzes a missing key.
            if (!dictionary.ContainsKey(url))
            {
                width = -1;
                height = -1;
                return false;
            }
            Size size = dictionary[url];
            width = size.width;
            height = size.height;
            return true;
        }

        public void SetSize(string url, int width, int height)
        {
            if (!dictionary.ContainsKey(url))
            {
                // Eviction runs only when a new key is added while more than 150 entries exist. It
                // removes entries whose tick is older than now minus 60000, or if none, minus
                // 40000, then minus 20000. If every entry is newer than that, nothing is removed
                // and the new entry is still added.
                if (dictionary.Count > 150)
                {
                    int second = 60;
                    List<string> removeList = new List<string>();
                    do
                    {
                        foreach (var i in dictionary)
                        {
                            if (i.Value.tick < Logger.CurrentTime() - 1000 * second)
                            {
                                removeList.Add(i.Key);
                            }
                        }
                        second -= 20;
                    }
                    while (removeList.Count == 0 && second > 0);

                    if (removeList.Count > 0)
                    {
                        foreach (var target in removeList)
                        {
                            dictionary.Remove(target);
                        }
                    }
                }

                Size size = new Size(width, height);
                dictionary[url] = size;
            }
            else
            {
                dictionary[url].width = width;
                dictionary[url].height = height;
            }
        }

        public bool AnalyzeImageSize(string url)
        {
            int width = 0, height = 0;
            try
            {
                if (ImageInfo.GetImageSize(url, out width, out height))
                {
                    SetSize(url, width, height);
                    return true;
                }
                else
                {
                    // -2 by -2 marks a readable file of unknown format, and -1 by -1 below marks a
                    // missing file or directory; both are cached, so GetImageSize returns these
                    // values without analyzing again.
                    SetSize(url, -2, -2);
                    Logger.Error("Failed to analyze image size for " + url);
                    return false;
                }
            }
            catch(DirectoryNotFoundException e)
            {
                SetSize(url, -1, -1);
                Logger.Error("Failed to analyze image size for " + url + ": " + e);
            }
            catch (FileNotFoundException e)
            {
                SetSize(url, -1, -1);
                Logger.Error("Failed to analyze image size for " + url + ": " + e);
            }
            catch (Exception e)
            {
                // Other errors store nothing, so the next GetImageSize call analyzes the file
                // again.
                Logger.Exception(e);
            }

            return false;
        }

        public bool GetImageSize(string url, out int width, out int height)
        {
            if (!dictionary.ContainsKey(url))
            {
                AnalyzeImageSize(url);
            }

            // Returns true whenever an entry exists, including the negative sentinel sizes, so
            // callers must check width and height.
            if (dictionary.ContainsKey(url))
            {
                width = dictionary[url].width;
                height = dictionary[url].height;
                Logger.Debug($"GetImageSize {url} : {width}X{height}");
                return true;
            }
            else
            {
                width = height = 0;
                return false;
            }
        }

        static SizeManager instance = null;
        /// <summary>
        /// Created lazily on the first call; the constructor is protected, so outside code gets the
        /// instance here.
        /// </summary>
        public static SizeManager GetInstance()
        {
            if (instance == null)
            {
                instance = new SizeManager();
            }

            return instance;
        }
    }
}
