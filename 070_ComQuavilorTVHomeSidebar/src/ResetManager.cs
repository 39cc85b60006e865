/*
 * Detects whether a factory or service reset has happened since the last check, and wipes the
 * sidebar's data directories when asked. IsReset compares the two reset counters from
 * FSConfigAdapter with the pair cached in a flag file, and rewrites the file when they differ or
 * cannot be read. DoReset deletes files and subdirectories but keeps the flag file, two component
 * caches and any names registered through the service command. That command fills the keep list,
 * so registrations must arrive before DoReset for the files to survive.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Com.Quavilor.TV.Home.Sidebar
{
    internal class ResetManager : Singleton<ResetManager>, IHandleService
    {
        /// <summary>
        /// Flag file under DB.PATH_DATA that holds the factory and service reset counts, one per
        /// line, as written by SaveResetFlag.
        /// </summary>
        private static readonly String RESET_FLAG = ".resetflag";
        private static readonly String SERVICE_CMD_NO_DELETE = "no_delete_on_smarthub_reset";
        private static readonly String SERVICE_CMD_DOXYGEN = "Key:[index], Value:[name of cache file]";

        private object serviceCommand = null;

        private List<string> noResetFiles = new List<string>();

        private ResetManager()
        {
            // Registers this instance as the handler of the keep-files command; the finalizer
            // unregisters the returned handle.
            serviceCommand = Singleton<ServiceManager>.GetInstance().RegisterCommand(SERVICE_CMD_NO_DELETE, SERVICE_CMD_DOXYGEN, this);
        }

        ~ResetManager()
        {
            Singleton<ServiceManager>.GetInstance().UnregisterCommand(serviceCommand);
        }

        /// <summary>
        /// Returns true only when the flag file exists, both lines parse and at least one count
        /// differs. Example: a file holding 3 and 1 with counters 4 and 1 returns true and is
        /// rewritten as 4 and 1. A missing or unreadable file returns false but is still rewritten.
        /// </summary>
        internal bool IsReset()
        {
            bool ret = false;
            int factoryReset = 0;
            int serviceReset = 0;

            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.INT_KEY_SERVICE_RESET_COUNT_D, out factoryReset);
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.INT_KEY_SERVICE_RESET_COUNT_S, out serviceReset);

            if (File.Exists(DB.PATH_DATA + RESET_FLAG))
            {
                using (StreamReader reader = new StreamReader(DB.PATH_DATA + RESET_FLAG))
                {
                    try
                    {
                        int cacheValueOfFR = int.Parse(reader.ReadLine(), NumberStyles.Any, CultureInfo.InvariantCulture);
                        int cacheValueOfSR = int.Parse(reader.ReadLine(), NumberStyles.Any, CultureInfo.InvariantCulture);

                        FSLogger.ErrorC("cacheFR: %d1, count: %d2", cacheValueOfFR, factoryReset);
                        FSLogger.ErrorC("cacheSR: %d1, count: %d2", cacheValueOfSR, serviceReset);

                        // Matching counts return at once and leave the file unchanged.
                        if (cacheValueOfFR == factoryReset && cacheValueOfSR == serviceReset)
                        {
                            return false;
                        }
                        else
                        {
                            ret = true;
                        }
                    }
                    catch (Exception e)
                    {
                        FSLogger.ErrorC("Exception: %s1", e.Message);
                    }
                }
            }

            SaveResetFlag(factoryReset, serviceReset);
            return ret;
        }

        private void SaveResetFlag(int factoryReset, int serviceReset)
        {
            FSLogger.DebugC("%s1%s2", DB.PATH_DATA, RESET_FLAG);
            System.IO.FileInfo fileInfo = new System.IO.FileInfo(DB.PATH_DATA + RESET_FLAG);
            // FileMode.Create truncates any previous content before the two counts are written.
            using (System.IO.FileStream fs = fileInfo.Open(System.IO.FileMode.Create))
            {
                using (StreamWriter writer = new StreamWriter(fs))
                {
                    writer.WriteLine(factoryReset.ToString());
                    writer.WriteLine(serviceReset.ToString());
                }
            }
        }

        internal void DoReset(bool shReset = false)
        {
            Tizen.TV.System.Vconf.SetString("db/quicksetting/list", "none");
            DeleteAllFiles(DB.PATH_DATA);
            DeleteAllFiles(DB.PATH_SHARED_TRUSTED);
        }

        /// <summary>
        /// Only top-level files are filtered, and every subdirectory is deleted recursively
        /// whatever it contains. An exception ends the loop, so the remaining entries stay and the
        /// error is only logged.
        /// </summary>
        private void DeleteAllFiles(string path)
        {
            try
            {
                FSLogger.InfoC("DeleteAllFiles");
                DirectoryInfo info = new DirectoryInfo(path);
                List<string> reserveFiles = new List<string>() { "components.cache.1", "components.cache.2" };
                foreach (FileInfo file in info.GetFiles())
                {
                    if (RESET_FLAG.Equals(file.Name) == true
                        || reserveFiles.Contains(file.Name) == true)
                    {
                        continue;
                    }
                    if (noResetFiles.Contains(file.Name))
                    {
                        continue;
                    }
                    FSLogger.InfoC("Delete %s1", file.Name);
                    file.Delete();
                }

                foreach (DirectoryInfo dir in info.GetDirectories())
                {
                    FSLogger.InfoC("Delete %s1", dir.FullName);
                    dir.Delete(true);
                }
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("Can't delete file or directory. %s1", e.Message);
            }
        }

        /// <summary>
        /// Collects filenames from the values of the command, ignoring keys and skipping
        /// duplicates. DeleteAllFiles matches these against bare file names, not paths.
        /// </summary>
        public void OnCommand(string command, Dictionary<string, string> values, ServiceManager.ReplyCallback callback)
        {
            FSLogger.DebugC("%s1 : %d1", command, values.Count);
            if (command == SERVICE_CMD_NO_DELETE)
            {
                foreach (KeyValuePair<string, string> pair in values)
                {
                    string filename = pair.Value;
                    if (noResetFiles.Contains(filename))
                    {
                        FSLogger.DebugC("[Skip] %s1 is already added in noResetFiles", filename);
                    }
                    else
                    {
                        noResetFiles.Add(filename);
                        FSLogger.DebugC("[Add] %s1 is added in noResetFiles", filename);
                    }
                }
            }
        }
    }
}
