/*
 * Caches image dimensions by URL and persists them as one line in a file under DB.PATH_DATA.
 * GetInstance lazily builds a single shared instance whose constructor loads the file and creates
 * a 60-second save timer. GetImageSize answers from the dictionary, or measures the image through
 * ImageInfo and records the result with SetSize. Each SetSize restarts the timer, so saving waits
 * until a full minute passes with no new writes. Entries are tagged with a group number so that,
 * once 1600 entries exist, up to 100 entries of the next group are evicted in rotation.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Tizen.NUI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ViewPlugin.Common
{
    public class SizeManager
    {
        /// <summary>
        /// Cached entry holding the group that was current when the URL was first added. Negative
        /// sizes mark failed analysis: -2 when ImageInfo could not read a size, -1 when the file or
        /// directory was missing.
        /// </summary>
        private class Size
        {
            public int width;
            public int height;
            public int group;

            public Size(int w, int h, int g)
            {
                group = g;
                width = w;
                height = h;
            }
        }

        private static readonly string filename = ".imageSize";
        private static readonly int maxItemIndex = 100;
        private static readonly int maxGruopIndex = 16;
        /// <summary>
        /// Capacity of the cache: 100 items per group times 16 groups gives 1600 entries.
        /// </summary>
        private static readonly int totalCount = maxItemIndex * maxGruopIndex;
        private Timer saveTimer = null;
        /// <summary>
        /// Group stamped on new entries; it is also stored as the first two characters of the save
        /// file.
        /// </summary>
        private int currentGroup = 0;

        /// <summary>
        /// Once a save hits an IOException, SetSize stops restarting the timer, leaving only the
        /// finalizer's save.
        /// </summary>
        private bool ioError = false;

        private Dictionary<string, Size> dictionary = new Dictionary<string, Size>();
        private static SizeManager instance = null;

        private SizeManager()
        {
            LoadData();

            if (saveTimer == null)
            {
                // Interval in milliseconds; the timer is not started here, so the first SetSize
                // starts it.
                saveTimer = new Timer(60 * 1000);
                saveTimer.Tick += SaveTimerTick;
            }
        }

        /// <summary>
        /// Stops the timer first so no tick fires during the final save.
        /// </summary>
        ~SizeManager()
        {
            if (saveTimer != null)
            {
                saveTimer.Stop();
                saveTimer.Tick -= SaveTimerTick;
                saveTimer.Dispose();
            }
            SaveData();
        }

        /// <summary>
        /// Expected format is a two-digit group followed directly by the JSON dictionary. Any
        /// failure, such as a missing file, a short line or bad JSON, resets the group to 0 and
        /// keeps the dictionary as it was.
        /// </summary>
        private void LoadData()
        {
            FSLogger.DebugC("LoadData");

            FileInfo fileInfo = new FileInfo(DB.PATH_DATA + filename);

            try
            {
                using (FileStream fs = fileInfo.Open(FileMode.Open))
                {
                    using (StreamReader sr = new StreamReader(fs))
                    {
                        string line = sr.ReadLine();
                        // For a line "03{...}", group becomes 3 and the JSON starts at index 2.
                        string groupStr = line.Substring(0, 2);
                        currentGroup = int.Parse(groupStr, NumberStyles.Any, CultureInfo.InvariantCulture);

                        string data = line.Substring(2);
                        Dictionary<string, Size> list = JsonConvert.DeserializeObject<Dictionary<string, Size>>(data);
                        // Deserializing the JSON literal null yields null; the existing empty
                        // dictionary is kept instead.
                        if (list != null)
                        {
                            dictionary = list;
                        }

                        FSLogger.DebugC("CurrentGroup : %d1w, dictionary.count : %d2", currentGroup, dictionary.Count);
                    }
                }
            }
            catch (Exception e)
            {
                currentGroup = 0;
                FSLogger.DebugC("File not found : %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, e.Message);
            }
        }

        private void SaveData()
        {
            FileInfo fileInfo = new FileInfo(DB.PATH_DATA + filename);
            // The old file is removed first because OpenOrCreate does not truncate, so a shorter
            // line would otherwise leave stale trailing bytes.
            fileInfo.Delete();

            try
            {
                using (FileStream fs = fileInfo.Open(FileMode.OpenOrCreate))
                {
                    using (StreamWriter sw = new StreamWriter(fs))
                    {
                        // D2 pads to two digits, e.g. group 5 becomes "05"; groups stay below 16,
                        // so the prefix is always two characters and LoadData can split it.
                        string line = currentGroup.ToString("D2") + JsonConvert.SerializeObject(dictionary);
                        FSLogger.DebugC("currentGroup.ToString() : %d1, dictionary.count %d2", currentGroup, dictionary.Count);

                        sw.WriteLine(line);
                    }
                }
            }
            catch (global::System.IO.IOException e)
            {
                ioError = true;
                FSLogger.Error(e);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        private bool GetSize(string url, out int width, out int height)
        {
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

        private void SetSize(string url, int width, int height)
        {
            // Stopping here and starting again at the end pushes the save back a full interval
            // after each change.
            if (saveTimer != null)
            {
                if (saveTimer.IsRunning())
                {
                    saveTimer.Stop();
                }
            }

            if (!dictionary.ContainsKey(url))
            {
                int count = dictionary.Count;

                // Only new URLs count. When the count reaches a nonzero multiple of 100, the group
                // advances first, e.g. count 100 moves group 0 to 1 and count 1600 with group 15
                // wraps to 0.
                if (count % maxItemIndex == 0 && count != 0)
                {
                    currentGroup = (currentGroup + 1) % maxGruopIndex;

                    // At full capacity, the group just wrapped into is reused, so up to 100 of its
                    // existing entries are dropped to make room.
                    if (count == totalCount)
                    {
                        int itemCount = 0;
                        // Keys are collected first, because removing from the dictionary while
                        // enumerating it would throw.
                        List<string> removeKeys = new List<string>();
                        // Remove currentGroup
                        foreach (KeyValuePair<string, Size> entry in dictionary)
                        {
                            if (entry.Value.group == currentGroup)
                            {
                                removeKeys.Add(entry.Key);
                                itemCount++;
                                if (itemCount == maxItemIndex)
                                    break;
                            }
                        }
                        if (removeKeys.Count > 0)
                        {
                            foreach (var removeKey in removeKeys)
                            {
                                dictionary.Remove(removeKey);
                            }
                        }
                        FSLogger.DebugC("Remove (Gruop(%d1), Item(%d2))", currentGroup, itemCount);
                    }
                }

                // Fallback when eviction freed nothing, for example when the target group held no
                // entries. The whole cache is cleared and grouping restarts at 0.
                if (dictionary.Count >= totalCount)
                {
                    FSLogger.DebugC("Dictionary OverFlow !!!");
                    dictionary.Clear();
                    currentGroup = 0;
                }

                Size size = new Size(width, height, currentGroup);
                dictionary[url] = size;
                FSLogger.DebugC("Add (group : %d1)%s1", currentGroup, 9999999L, 9999999L, 9999999L, 9999999L, url);
            }
            else
            {
                // An existing entry keeps its original group; only its size changes.
                dictionary[url].width = width;
                dictionary[url].height = height;
                FSLogger.DebugC("Update (group : %d1)%s1", currentGroup, 9999999L, 9999999L, 9999999L, 9999999L, url);
            }

            if (saveTimer != null && !ioError)
            {
                saveTimer.Start();
            }
        }

        /// <summary>
        /// Returns true only when a size was measured. Read failures and missing files still store
        /// a negative marker, so GetImageSize does not retry them. Other exceptions store nothing.
        /// </summary>
        private bool AnalyzeImageSize(string url)
        {
            int w = 0;
            int h = 0;

            try
            {
                bool isimageSize = ImageInfo.GetImageSize(url, out w, out h);
                if (isimageSize == true)
                {
                    SetSize(url, w, h);
                    return true;
                }
                else
                {
                    SetSize(url, -2, -2);
                    FSLogger.ErrorC("Failed to analyze image size for %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, url);
                }
            }
            catch (DirectoryNotFoundException e)
            {
                SetSize(url, -1, -1);
                FSLogger.ErrorC("Failed to analyze image size for %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, url);
                FSLogger.Error(e);
            }
            catch (FileNotFoundException e)
            {
                SetSize(url, -1, -1);
                FSLogger.ErrorC("Failed to analyze image size for %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, url);
                FSLogger.Error(e);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }

            return false;
        }

        /// <summary>
        /// Returns true whenever an entry exists, including negative failure markers. Returns false
        /// with 0x0 only when analysis threw an exception other than a missing file or directory.
        /// </summary>
        public bool GetImageSize(string url, out int width, out int height)
        {
            if (!dictionary.ContainsKey(url))
            {
                AnalyzeImageSize(url);
            }

            if (dictionary.ContainsKey(url))
            {
                width = dictionary[url].width;
                height = dictionary[url].height;
                FSLogger.DebugC("GetImageSize %s1 : %d1X%d2", width, height, 9999999L, 9999999L, 9999999L, url);
                return true;
            }

            width = height = 0;
            return false;
        }

        /// <summary>
        /// Returning false ends the timer's repetition, so it fires once per SetSize burst.
        /// </summary>
        private bool SaveTimerTick(object source, Timer.TickEventArgs e)
        {
            FSLogger.DebugC("saveData");
            SaveData();
            //Stop
            return false;
        }

        /// <summary>
        /// The instance is created on the first call, which also triggers the file load.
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
