/*
 * Keeps the last virtual service count in memory and in a one-line data file. The constructor
 * reads the file once. UpdateCache sets the in-memory value at once and writes the file on a
 * background task, so GetLastCount shows the new value before it is saved.
 */
using Tizen.TV.Service.CoBA.Common;
using System;
using System.Globalization;

namespace Tizen.TV.Service.CoBA.Core
{
    internal class VirtualServiceCache : Tizen.TV.Service.CoBA.Common.Singleton<VirtualServiceCache>
    {
        private const string VIRTUARL_SERVICE_CACHE = ".virtualCountCache";
        /// <summary>
        /// Stays 0 when the file is missing. A line that fails to parse also leaves 0, because
        /// TryParse writes 0 to its out argument on failure.
        /// </summary>
        private int lastCount = 0;

        private VirtualServiceCache()
        {
            LoadCacheFile();
        }

        private void LoadCacheFile()
        {
            try
            {
                using (FSStreamReader sr = new FSStreamReader(Tizen.TV.Service.CoBA.Common.DB.PATH_DATA + VIRTUARL_SERVICE_CACHE))
                {
                    string countStr = sr.ReadLine();
                    // NumberStyles.Any with the invariant culture also accepts forms such as "
                    // 1,234 " or "(5)"; the second parses to -5. An empty file makes ReadLine
                    // return null, and that parse fails.
                    if (!int.TryParse(countStr, NumberStyles.Any, CultureInfo.InvariantCulture, out lastCount))
                    {
                        FSLogger.Error("Cannot parse Count");
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.Error("Can't read CacheFile. " + e.Message);
            }
        }

        public int GetLastCount()
        {
          return lastCount;
        }

        /// <summary>
        /// The write task captures changedValue rather than reading lastCount, so each task writes
        /// the value it was started with.
        /// </summary>
        public void UpdateCache(int changedValue)
        {
            FSLogger.Debug( "lastCount " + lastCount + ", changedValue " + changedValue);
            lastCount = changedValue;
            FSParallelThread.Task(delegate (object o)
            {
                using (new CheckTime("Update Virtual Service Cache"))
                {
                    try
                    {
                        using (Tizen.TV.Service.CoBA.Common.FSStreamWriter sw = new Tizen.TV.Service.CoBA.Common.FSStreamWriter(Tizen.TV.Service.CoBA.Common.DB.PATH_DATA + VIRTUARL_SERVICE_CACHE))
                        {
                            sw.WriteLine(changedValue.ToString());
                        }
                    }
                    catch (Exception e)
                    {
                        // A failed write leaves the in-memory value changed while the file keeps
                        // the previous count, which is read back on the next start.
                        FSLogger.Error("Can't save virtual service count cache. Exception " + e.Message);
                    }
                }
                return null;
            }, null, false, 5000);
        }
    }
}
