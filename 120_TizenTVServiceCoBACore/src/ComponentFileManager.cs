/*
 * Caches, per package id, the paths of the package's component assemblies (files matching
 * Comp*.dll, minus those ending in ni.dll) and persists them to a text file under DB.PATH_DATA.
 * The singleton loads that file when it is created. Files answers from the cache, scanning the
 * given directory only on a miss. Each call with a non-empty id also queues a background job that
 * rescans the package's shared/res directory and rewrites the file only when the set of paths
 * changed. Delete drops an entry and rewrites the file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    internal class ComponentFileManager : Singleton<ComponentFileManager>
    {
        /// <summary>
        /// Runs once, when the singleton is first created, so Files can answer from the saved cache
        /// without scanning.
        /// </summary>
        private ComponentFileManager()
        {
            FSLogger.DebugC("");
            m_Load();
        }

        ~ComponentFileManager()
        {
        }

        /// <summary>
        /// File layout per package: an id line, a count line, then that many path lines; m_Load and
        /// m_Save must keep this layout in step.
        /// </summary>
        private static readonly string FILENAME_CACHE = "componentfile.cache";
        private Dictionary<string, List<string>> dic = new Dictionary<string, List<string>>();
        private List<string> listCache = new List<string>();

        private object objectReq = new object();
        /// <summary>
        /// Number of check jobs queued by RequestCheck that have not yet started; read and written
        /// only under objectReq.
        /// </summary>
        private int indexReq = 0;

        public void Finish()
        {
        }

        /// <summary>
        /// Returns a new list each time, so callers cannot alter the cached one. A miss stores the
        /// scan without saving it; the job queued by RequestCheck persists it. A null id throws
        /// inside ContainsKey and, like a missing directory, yields an empty list.
        /// </summary>
        public List<string> Files(string packageId, string path)
        {
            RequestCheck(packageId);
            try
            {
                FSLogger.DebugC("Check Files %s1", packageId);
                lock (dic)
                {
                    if (dic.ContainsKey(packageId))
                    {
                        FSLogger.DebugC("Found cache %s1", packageId);
                        return new List<string>(dic[packageId]);
                    }

                    List<string> bufferList = new List<string>();
                    string[] files = Directory.GetFiles(path, "Comp*.dll");
                    foreach (string filePath in files)
                    {
                        // A plain suffix test on the whole path: CompFoo.ni.dll is dropped and
                        // CompFoo.dll is kept.
                        if (filePath.EndsWith("ni.dll"))
                            continue;
                        bufferList.Add(filePath);
                    }

                    dic.Add(packageId, bufferList);
                    return new List<string>(bufferList);
                }
            }
            catch (Exception exception)
            {
                FSLogger.Error(exception);
                return new List<string>();
            }
        }

        /// <summary>
        /// Rewrites the file only when an entry was actually removed; unknown ids change nothing.
        /// </summary>
        public void Delete(string packageId)
        {
            try
            {
                lock (dic)
                {
                    if (dic.ContainsKey(packageId))
                    {
                        dic.Remove(packageId);
                        m_Save();
                    }
                }
            }
            catch (Exception exception)
            {
                FSLogger.Exception(exception);
            }
        }

        /// <summary>
        /// Parses into a separate dictionary and swaps it in only after the whole file is read. A
        /// bad count line or a duplicate id therefore leaves the current cache untouched and is
        /// only logged. For example, lines pkgA, 2, /x/CompA.dll, /x/CompB.dll give pkgA two paths.
        /// </summary>
        void m_Load()
        {
            try
            {
                Dictionary<string, List<string>> bufferDic = new Dictionary<string, List<string>>();
                using (var check = new CheckTime("m_Load"))
                using (FSStreamReader fileReader = new FSStreamReader(DB.PATH_DATA + FILENAME_CACHE))
                {
                    while (!fileReader.EndOfStream())
                    {
                        List<string> bufferList = new List<string>();
                        string packageId = fileReader.ReadLine();
                        int count = int.Parse(fileReader.ReadLine(), NumberStyles.Any, CultureInfo.InvariantCulture);
                        while (count-- != 0)
                        {
                            bufferList.Add(fileReader.ReadLine());
                        }
                        bufferDic.Add(packageId, bufferList);
                    }
                }
                lock (dic)
                {
                    dic = new Dictionary<string, List<string>>(bufferDic);
                }
            }
            catch (Exception exception)
            {
                FSLogger.ErrorC("Can't read the ComponentFileManager cache, %s1%s2 : %s3", DB.PATH_DATA, FILENAME_CACHE, exception.Message);
            }
        }

        /// <summary>
        /// Overwrites the whole file from dic. Delete and CompareAndSave call it while already
        /// holding lock(dic), which is fine because Monitor locks are reentrant on the same thread.
        /// </summary>
        void m_Save()
        {
            using (var check = new CheckTime("ComponentFileManager Save"))
            {
                try
                {
                    using (FSStreamWriter fileReader = new FSStreamWriter(DB.PATH_DATA + FILENAME_CACHE))
                    {
                        lock (dic)
                        {
                            foreach (KeyValuePair<string, List<string>> kvp in dic)
                            {
                                fileReader.WriteLine(kvp.Key);

                                List<string> list = kvp.Value;
                                fileReader.WriteLine(list.Count.ToString());
                                foreach (string value in list)
                                {
                                    fileReader.WriteLine(value);
                                }
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    FSLogger.ErrorC("Can't write the ComponentFileManager cache, %s1%s2 : %s3", DB.PATH_DATA, FILENAME_CACHE, exception.Message);
                }
            }
        }

        /// <summary>
        /// Each call queues its own job, so every call still triggers one comparison. The counter
        /// only decides whether a job pauses 30 ms afterwards. With three quick calls, the jobs see
        /// 2, 1 and 0 left; the first two sleep and the last does not.
        /// </summary>
        private void RequestCheck(string packageId)
        {
            if (string.IsNullOrEmpty(packageId))
                return;

            lock (objectReq)
            {
                indexReq++;
            }

            //Schedule an update
            FSLazyThread.RegisterJob(new DelegateJob((o) =>
            {
                int count = 0;

                //Erase multiple calls
                lock (objectReq)
                {
                    indexReq--;
                    count = indexReq;
                }

                //Check the rest of the event again
                CompareAndSave(packageId);
                if (count != 0)
                {
                    Thread.Sleep(30);
                }
            }), "ComponentFileManager.RequestCheck");
        }

        /// <summary>
        /// The scan errors are only logged, leaving bufferList empty, so a missing shared/res
        /// directory is recorded as an empty list and saved if that differs from the cached one.
        /// </summary>
        private void CompareAndSave(string packageId)
        {
            List<string> bufferList = new List<string>();

            bool bIsDir = false;
            string bufferPath = PackageManagerAgent.GetInstance().Path(packageId, ref bIsDir) + "/shared/res/";

            try
            {
                string[] files = Directory.GetFiles(bufferPath, "Comp*.dll");
                foreach (string filePath in files)
                {
                    if (filePath.EndsWith("ni.dll"))
                        continue;
                    bufferList.Add(filePath);
                }

            }
            catch (Exception exception)
            {
                FSLogger.DebugC(exception.Message);
            }

            lock (dic)
            {
                if (!dic.ContainsKey(packageId))
                {
                    //Initialize
                    FSLogger.DebugC(" Init %s1 : %s2", packageId, bufferPath);
                    dic.Add(packageId, bufferList);
                    m_Save();
                }
                else
                {
                    // Equal sorts both lists in place, so the cached list is left sorted after
                    // this check.
                    if (!Equal(bufferList, dic[packageId]))
                    {
                        //Change
                        FSLogger.DebugC(" Change %s1", packageId);
                        dic[packageId] = bufferList;
                        m_Save();
                    }
                    else
                    {
                        //not change - Do nothing
                        FSLogger.DebugC(" Nochange %s1", packageId);
                    }
                }
            }
        }

        /// <summary>
        /// Compares the lists regardless of order: first the counts, then element by element with
        /// ordinal string equality after sorting. For example, [b, a] and [a, b] are equal, while
        /// [a, a] and [a, b] are not.
        /// </summary>
        private bool Equal(List<string> listA, List<string> listB)
        {
            if (listA.Count != listB.Count)
            {
                return false;
            }
            listA.Sort();
            listB.Sort();
            for (int i = 0; i < listA.Count; i++)
            {
                if (listA[i] != listB[i])
                {
                    return false;
                }
            }
            return true;
        }
    }
}
