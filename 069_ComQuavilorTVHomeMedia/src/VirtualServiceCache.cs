using System;
using System.Globalization;
using Tizen.TV.Service.CoBA.Common;

namespace Com.Quavilor.TV.Home.Media
{

    /// <summary>
    /// This class is used for caching the last virtual service count in Tiger.
    /// When Tiger is started all services are queried and caused by device type with many tuners this is really slow.
    /// Services do not change very often. So this cache can be used to get the count quickly.
    /// </summary>
    class VirtualServiceCache : Singleton<VirtualServiceCache>
    {

        /**
         * @brief The name of the cache file which holds the last virtual service count.
         */
        private const string VIRTUARL_SERVICE_CACHE = ".virtualCountCache";

        /// <summary>
        /// Stays 0 until the cache file is read successfully or UpdateCache is called.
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
                using (FSStreamReader reader = new FSStreamReader(DB.PATH_DATA + VIRTUARL_SERVICE_CACHE))
                {
                    string value = reader.ReadLine();
                    // A failed parse sets lastCount to 0 through the out parameter, so an empty or
                    // unreadable line resets the count rather than keeping an older value.
                    if (!int.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out lastCount))
                    {
                        FSLogger.Error("Cannot parse Count");
                    }
                }
            }
            catch (Exception e)
            {
                // A missing or unreadable file is only logged; the count stays 0 and construction
                // still succeeds.
                FSLogger.Error("Can't read CacheFile. %s1", e.Message);
            }
        }

        public int GetLastCount()
        {
            return this.lastCount;
        }

        public void UpdateCache(int changedValue)
        {
            FSLogger.Debug("lastCount %d1, changedValue %d2", this.lastCount, changedValue);
            // The field changes before the background write, so GetLastCount returns the new value
            // at once, even if saving later fails.
            this.lastCount = changedValue;

            FSParallelThread.Task((object o) =>
            {
                try
                {
                    using (CheckTime check = new CheckTime("Update Virtual Service Cache"))
                    {
                        // A failed write is logged here and leaves the file with its previous
                        // value or in whatever state the writer reached.
                        try
                        {
                            using (FSStreamWriter writer = new FSStreamWriter(DB.PATH_DATA + VIRTUARL_SERVICE_CACHE))
                            {
                                writer.WriteLine(changedValue.ToString());
                            }
                        }
                        catch (Exception e)
                        {
                            FSLogger.Error("Can't save virtual service count cache. Exception %s1", e.Message);
                        }
                    }

                } catch (Exception e) {
                    FSLogger.Exception(e);
                }

                // Exceptions are handled inside the task, so none escape it.
                return null;
            }, null, false, 5000);
        }
    }
}
