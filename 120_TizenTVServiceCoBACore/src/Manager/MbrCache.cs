/*
 * Keeps a per-source table of MBR activities in memory and in a JSON file under the data path. The
 * constructor starts a background thread. On a device that supports MBR, that thread loads the
 * file and then rebuilds from the MBR service if its ready marker is seen, so Get may return
 * nothing until that work finishes. A rebuild queries the service with a five-second limit, groups
 * each activity unit by source type, swaps the whole table under autolock and then writes it out
 * with Save. A load that fails or finds no data also triggers a rebuild.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Threading;
using Newtonsoft.Json;
using Tizen.TV.Service.CoBA.Common;
using B = Tizen.TV.Service.CoBA.BPI;
using LibMbr = Tizen.TV.System.Mbr;

namespace Tizen.TV.Service.CoBA.Core.Manager
{
    class MbrCache
    {
        /// <summary>
        /// File name appended to DB.PATH_DATA; Load reads this file and Save writes it.
        /// </summary>
        private const string MBR_CACHE_FILE = ".mbrCache";
        /// <summary>
        /// Guards the cache reference: Get reads through it, while Load and Build replace the whole
        /// dictionary under it instead of editing it in place.
        /// </summary>
        private readonly object autolock = new object();
        /// <summary>
        /// Makes concurrent callers of the public Build run one at a time.
        /// </summary>
        private readonly object buildlock = new object();

        /// <summary>
        /// Shape of the JSON file: one data field holding the table, so a document without that
        /// field deserializes with data left null and Load treats it as invalid.
        /// </summary>
        private class MbrCacheFile
        {
            public Dictionary<SourceType, List<MbrCacheEntry>> data = null;
        }

        /// <summary>
        /// Starts empty, so Get returns null for every source until Load or a rebuild replaces it.
        /// </summary>
        private Dictionary<SourceType, List<MbrCacheEntry>> cache = new Dictionary<SourceType, List<MbrCacheEntry>>();

        public MbrCache()
        {
            // Init runs off the caller's thread because it reads the file and may wait on the MBR
            // service; the constructor returns before any data is present.
            Thread initThread = new Thread((unused) => m_Init());
            initThread.Start();
        }
        /// <summary>
        /// Returns the list stored for the source, or null when the source has no key or the lookup
        /// throws; the list is the one held in the table.
        /// </summary>
        public List<MbrCacheEntry> Get(SourceType source)
        {
            List<MbrCacheEntry> result = null;
            using (var timer = new CheckTime("MbrCache.Get"))
            {
                try
                {
                    lock (autolock)
                    {
                        if (cache.ContainsKey(source))
                        {
                            result = cache[source];
                        }
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
            }
            return result;
        }

        private void m_Init()
        {
            FSThread.SetName("FSMbrCache");

            bool isSupported = LibMbr.Mbr.IsSupported();
            FSLogger.DebugC("Mbr.IsSupported %s1", isSupported ? "T" : "F");

            // Without MBR support the table stays empty and no file is read or written.
            if (isSupported == false)
            {
                return;
            }

            FSLogger.DebugC("Init.Load");
            // Loading first makes the saved table available before the service is reached; Load
            // rebuilds by itself when the file can't be read or holds no data.
            sm_Load();

            //workaround : MBR Service doesn't support MessageServiceReady event.
            if (ServiceReadyChecker.WaitServiceReady("/run/user/5001/mbr_service_ready", 0))
            {
                FSLogger.DebugC("Init.Build");
                // Called directly rather than through Build, so it does not take buildlock.
                m_Build();
            }
            else
            {
                FSLogger.DebugC("MBR Service isn't ready. Cache will be updated by MessageServiceReady event later.");
            }

            FSLogger.DebugC("Init.Done");
        }
        /// <summary>
        /// Public rebuild entry; buildlock makes overlapping calls wait, so each one queries and
        /// swaps in turn.
        /// </summary>
        public void Build()
        {
            lock (buildlock)
            {
                m_Build();
            }
        }

        private void m_Build()
        {
            using (var timer = new CheckTime("MbrCache.Build"))
            {
                try
                {
                    // Filled separately and swapped in only when complete, so Get never sees a
                    // half-built table.
                    Dictionary<SourceType, List<MbrCacheEntry>> newdata = new Dictionary<SourceType, List<MbrCacheEntry>>();
                    LibMbr.ActivityInfo info = GetMbrActivityInfo();
                    // A null result, from a timeout or a failure, keeps the previous cache and
                    // skips Save.
                    if (info != null)
                    {
                        foreach (LibMbr.ActivityInfoUnit infoUnit in info.activityInfoUnit)
                        {
                            if (infoUnit == null)
                            {
                                FSLogger.DebugC("no activity info");
                                continue;
                            }

                            MbrCacheEntry entry = new MbrCacheEntry();

                            SourceType source = SourceType.Undefined;
                            // Source -5 in game mode maps to UrlSource; any other value, including
                            // -5 in another mode, is cast straight to SourceType, so a number with
                            // no named member still becomes a key.
                            if (infoUnit.videoSource == -5 && infoUnit.activityMode == LibMbr.MbrActivityMode.GameMode) // URI Hidden Source
                            {
                                source = SourceType.UrlSource;
                            }
                            else
                            {
                                source = (SourceType)infoUnit.videoSource;
                            }

                            FSLogger.InfoC("Add MBR Activity: %s1", FSLogger.GetEnumName(source));
                            FSLogger.InfoC("  - %s1 / %s2 / %s3", infoUnit.activityName, FSLogger.GetEnumName(infoUnit.activityIndex), FSLogger.GetEnumName(infoUnit.activityMode));
                            FSLogger.InfoC("  - %s1 / %s2, %s3 / %s4", FSLogger.GetEnumName(infoUnit.firstDeviceType), infoUnit.firstBrand, FSLogger.GetEnumName(infoUnit.secondDeviceType), infoUnit.secondBrand);

                            // Stores the raw numeric value of the activity index enum.
                            entry.ActivityIndex = (int)infoUnit.activityIndex;
                            entry.ActivityName = infoUnit.activityName;

                            // supportedKeyMap is used for Second device.
                            // It's to bypass key command event from Source device to STB
                            if (infoUnit.activityMode == LibMbr.MbrActivityMode.DirectTuneMode || infoUnit.activityMode == (LibMbr.MbrActivityMode)7 || infoUnit.activityMode == LibMbr.MbrActivityMode.IntegratedOSDMode)
                            {
                                // Direct-tune mode, integrated-OSD mode and mode value 7 store the
                                // second device's key map; every other mode stores the first
                                // device's map.
                                FSLogger.InfoC("Use supportedKeyMapForSecond");
                                entry.SupportedKeyMap = infoUnit.supportedKeyMapForSecond;
                            }
                            else
                            {
                                FSLogger.InfoC("Use supportedKeyMapForFirst");
                                entry.SupportedKeyMap = infoUnit.supportedKeyMapForFirst;
                            }

                            // Units that share a source go into one list in the order the service
                            // returned them, e.g. two units with videoSource 3 give one key
                            // holding a two-entry list.
                            if (newdata.ContainsKey(source) == false)
                            {
                                newdata.Add(source, new List<MbrCacheEntry>());
                            }
                            newdata[source].Add(entry);

                            FSLogger.ErrorC("Add MBR Activity: %s1/%s2 - %s3 - %s4", FSLogger.GetEnumName(source), FSLogger.GetEnumName(infoUnit.activityIndex), FSLogger.GetEnumName(infoUnit.activityMode), entry.ActivityName);

                            FSLogger.ErrorC("Add MBR Activity: => %s1, %s2", FSLogger.GetEnumName(infoUnit.firstDeviceType), FSLogger.GetEnumName(infoUnit.secondDeviceType));
                        }
                    }
                    else
                    {
                        return;
                    }

                    lock (autolock)
                    {
                        // Only the reference changes, so a list handed out earlier by Get keeps
                        // its old contents.
                        cache = newdata;
                    }
                    // Runs after autolock is released; Save takes autolock again only to read the
                    // reference.
                    Save();
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
            }
        }
        /// <summary>
        /// Static, so every MbrCache instance in the process shares one lock around the file.
        /// </summary>
        private static readonly object filelock = new object();

        private void sm_Load()
        {
            using (var timer = new CheckTime("MbrCache.Load"))
            {
                // Set when the document is null or has no data field, and when reading or parsing
                // throws.
                bool needRebuild = false;
                try
                {
                    string result;
                    lock (filelock)
                    {
                        using (FSStreamReader sr = new FSStreamReader(DB.PATH_DATA + MBR_CACHE_FILE))
                        {
                            result = sr.ReadToEnd();
                        }
                    }
                    // Dictionary keys are stored in the JSON as text and parsed back into
                    // SourceType.
                    MbrCacheFile mbrCache = JsonConvert.DeserializeObject<MbrCacheFile>(result);
                    if (mbrCache == null || mbrCache.data == null)
                    {
                        FSLogger.ErrorC("Invalid cache data. => rebuild cache.");
                        needRebuild = true;
                    }
                    else
                    {
                        foreach (KeyValuePair<SourceType, List<MbrCacheEntry>> one in mbrCache.data)
                        {
                            FSLogger.DebugC("Loaded Entry : %s1", FSLogger.GetEnumName(one.Key));
                        }
                        lock (autolock)
                        {
                            cache = mbrCache.data;
                        }
                    }
                }
                catch (Exception e)
                {
                    FSLogger.ErrorC("Can't read mbr cache file. Exception:%s1", e.Message);
                    needRebuild = true;
                }

                // The rebuild runs after filelock is released; if it gets no activity info, the
                // table Load left in place stays as it is.
                if (needRebuild)
                {
                    m_Build();
                }
            }
        }
        /// <summary>
        /// Errors are only logged, so callers don't learn whether the write happened.
        /// </summary>
        public void Save()
        {
            using (var timer = new CheckTime("MbrCache.Save"))
            {
                try
                {
                    MbrCacheFile newFile = new MbrCacheFile();
                    lock (autolock)
                    {
                        // Only the reference is read under autolock; serialization and writing
                        // happen under filelock alone.
                        newFile.data = cache;
                    }
                    lock (filelock)
                    {
                        using (FSStreamWriter sw = new FSStreamWriter(DB.PATH_DATA + MBR_CACHE_FILE))
                        {
                            sw.WriteLine(JsonConvert.SerializeObject(newFile));
                        }
                    }
                }
                catch (Exception e)
                {
                    FSLogger.ErrorC("Can't Save mbr cache file. Exception:%s1", e.Message);
                }
            }
        }

        /// <summary>
        /// Runs the MBR query through FSTimeoutCall with a 5000 ms limit and returns null when it
        /// times out or throws; otherwise it returns what the service filled in.
        /// </summary>
        LibMbr.ActivityInfo GetMbrActivityInfo()
        {
            LibMbr.ActivityInfo infoUnit = null;
            try
            {
                bool result = FSTimeoutCall.Run<object>((object o) => { LibMbr.Mbr.GetActivityInfo(out infoUnit); }, null, 5000);
                if (false == result)
                {
                    FSLogger.ErrorC("Timeout MBR GetActivityInfo");
                    infoUnit = null;
                }
            }
            catch (Exception)
            {
                FSLogger.DebugC("FAILED to get MBR Activity Info");
            }
            return infoUnit;
        }
    }
}
