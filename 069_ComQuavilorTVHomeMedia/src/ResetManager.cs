/*
 * Detects whether this boot follows a media reset and wipes cached app data when a reset is
 * carried out. IsReset compares two config failure counters with the pair saved in a flag file by
 * its previous call, then rewrites that file. DoReset clears several data directories through
 * DeleteAllFiles and resets related config values. On a Smart Hub reset it also writes a flag file
 * and a vconf key, then exits the application. A registered service command lets other parties add
 * file names that a Smart Hub reset must keep.
 */
namespace Com.Quavilor.TV.Home.Media
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml.Serialization;
    using Tizen.TV.Service.CoBA.Common;
    using Tizen.TV.Service.CoBA.BPI;
    using Tizen.TV.Service.CoBA.Core;
    using Newtonsoft.Json.Linq;
    using Tizen.TV.Application;
    using Tizen.TV.System;
    using Tizen.Applications;
    using DirectoryInfo = System.IO.DirectoryInfo;

    internal class ResetManager : Singleton<ResetManager>, IHandleService
    {
        private static readonly string RESET_FLAG = ".resetflag";
        private static readonly string SH_RESET_FLAG = ".SHResetflag";
        private static readonly string NO_RECENT_FLAG = "no_recent";

        private static readonly string FN_SMARTHUB = "/home/owner/share/voltapps/firstscreen_data/FromSmarthubToFS.txt";
        private static readonly string FN_SMARTHUB2 = "/home/owner/share/voltapps/firstscreen_data/makeYourSmartDataAssist.txt";

        private static readonly string SERVICE_CMD_NO_DELETE = "no_delete_on_smarthub_reset";
        private static readonly string SERVICE_CMD_DOXYGEN = "Key:[index], Value:[name of cache file]";

        /// <summary>
        /// Handle returned by RegisterCommand, kept only so the finalizer can unregister it.
        /// </summary>
        private object serviceCommand = null;

        /// <summary>
        /// Bare file names collected by OnCommand; they are compared against FileInfo.Name, so
        /// entries holding paths never match.
        /// </summary>
        private List<string> noResetFiles = new List<string>();

        private ResetManager()
        {
            serviceCommand = Singleton<ServiceManager>.GetInstance().RegisterCommand(SERVICE_CMD_NO_DELETE, SERVICE_CMD_DOXYGEN, this);
        }

        ~ResetManager()
        {
            Singleton<ServiceManager>.GetInstance().UnregisterCommand(serviceCommand);
        }

        /// <summary>
        /// Returns true only when the flag file exists, parses, and differs from the current
        /// counters. For example, if the file holds 3 and 5 and the counters are now 3 and 6, it
        /// returns true. A missing or unreadable file gives false, so the first run never reports a
        /// reset.
        /// </summary>
        internal bool IsReset()
        {
            bool reset = false;

            int frCache = 0;
            int srCache = 0;

            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.EPG_ACCESS_FAIL_COUNT, out frCache);
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.EPG_SEARCH_FAIL_COUNT, out srCache);

            if (File.Exists(DB.PATH_DATA + RESET_FLAG))
            {
                using (StreamReader reader = new StreamReader(DB.PATH_DATA + RESET_FLAG))
                {
                    try
                    {
                        int tempFR = int.Parse(reader.ReadLine(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);
                        int tempSR = int.Parse(reader.ReadLine(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);

                        FSLogger.ErrorC("cacheFR: %d1, count: %d2", tempFR, frCache);
                        FSLogger.ErrorC("cacheSR: %d1, count: %d2", tempSR, srCache);

                        if (tempFR == frCache && tempSR == srCache)
                        {
                            // Returns before SaveResetFlag, because the file already holds these
                            // same values.
                            return false;   // because boot up was not caused by media reset
                        }
                        else
                        {
                            reset = true;   // this boot up was caused by media reset
                        }
                    }
                    catch (Exception e)
                    {
                        FSLogger.ErrorC("Exception: %s1", e.Message);
                    }
                }
            }

            // Reached on a mismatch, a missing file or a parse failure; the next call then
            // compares against the current counters.
            SaveResetFlag(frCache, srCache);

            return reset;
        }

        internal bool IsSmartHubReset()
        {
            if (File.Exists(DB.PATH_DATA + SH_RESET_FLAG))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// If DeleteAllFiles returns early during an OS upgrade, no files are removed, but the
        /// config writes below still run.
        /// </summary>
        internal void DoReset(bool shReset = false)
        {
            FSLogger.InfoC("Delete cache files in %s1 because of starting OOBE.", DB.PATH_DATA);

            DeleteAllFiles(DB.PATH_DATA, shReset);

            DeleteAllFiles(DB.PATH_SHARED_TRUSTED, shReset);

            bool supportB2B = Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/ep.eden_for_b2btv.support");
            if (supportB2B)
            {
                //For cleaning shared data path for ACR EDEN
                string shared_data_path = "/home/owner/apps_rw/" + DB.PACKAGE_NAME + "/shared/data/";

                DeleteAllFiles(shared_data_path, shReset);
            }

            // Notify host menu changed for resetting EDEN "Live TV <-> Software Update & Reset -> Reset" case
            // and make sure host is clear while booting on the SAT mode.
            FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.CHANNEL_LOCK_UNLOCK_BY_V5_CHANGED_INFO, "");
            FSConfigAdapter.GetInstance().SetConfigStr("db/eden/category/list", "none");

            // To make EDEN shutdown, set the Smart Hub reset flag and exit the application.
            if (shReset)
            {
                // The flag file lets IsSmartHubReset report true on the next start; Exit is the
                // last step, after every flag and config value is written.
                CreateSHResetFlag();
                Vconf.SetInt(SmartHubReset, 1);
                FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.APP_TERMINATION_REASON, "reset");
                // When Application.Current is null, the null-conditional skips Exit.
                Application.Current?.Exit();
            }
        }

        private void CreateSHResetFlag()
        {
            try
            {
                if (File.Exists(DB.PATH_DATA + SH_RESET_FLAG))
                {
                    // SH_RESET_FLAG exists already
                    return;
                }
                Stream streamDB = File.Open(DB.PATH_DATA + SH_RESET_FLAG, FileMode.Create);
                using (BinaryWriter sw = new BinaryWriter(streamDB))
                {
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
        }

        /// <summary>
        /// File.Delete does nothing when the file is absent; other failures are only logged.
        /// </summary>
        internal void DeleteSHResetFlag()
        {
            try
            {
                File.Delete(DB.PATH_DATA + SH_RESET_FLAG);
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
        }

        internal void CreateNoRecentFlag()
        {
            try
            {
                if (File.Exists(DB.PATH_DATA + NO_RECENT_FLAG))
                {
                    FSLogger.DebugC("%s1 is exist.", NO_RECENT_FLAG);
                    return;
                }
                // Dispose releases the handle and leaves an empty file behind.
                File.Create(DB.PATH_DATA + NO_RECENT_FLAG).Dispose();
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
        }

        /// <summary>
        /// Writes fr and then sr on separate lines, the order IsReset reads them in;
        /// FileMode.Create truncates any earlier content. I/O exceptions are not caught here and
        /// reach the caller of IsReset.
        /// </summary>
        private void SaveResetFlag(int fr, int sr)
        {
            FSLogger.DebugC("%s1%s2", DB.PATH_DATA, RESET_FLAG);
            FileInfo fileInfo = new FileInfo(DB.PATH_DATA + RESET_FLAG);
            using (FileStream fs = fileInfo.Open(FileMode.Create))
            using (StreamWriter writer = new StreamWriter(fs))
            {
                writer.WriteLine(fr.ToString());
                writer.WriteLine(sr.ToString());
            }
        }

        /// <summary>
        /// Keeps RESET_FLAG and both component cache files in every case, and additionally keeps
        /// names in noResetFiles when shReset is true. For example, with a.cache listed, the files
        /// a.cache, b.cache and .resetflag leave only b.cache deleted. Subdirectories are always
        /// removed recursively, and the two fixed files are removed on each call. An exception
        /// stops the remaining deletions for this path and is only logged.
        /// </summary>
        private void DeleteAllFiles(string path, bool shReset)
        {
            if (Singleton<OSUpgradeUtil>.GetInstance().IsOSUpgrade())
            {
                return;
            }

            try
            {
                FSLogger.InfoC("DeleteAllFiles %s1 %s2", path, shReset ? "TRUE" : "FALSE");
                DirectoryInfo di = new DirectoryInfo(path);
                // double cache file supports
                List<string> comp_cache_list = new List<string>() { "components.cache.1", "components.cache.2" };

                foreach (FileInfo file in di.GetFiles())
                {

                    if (RESET_FLAG.Equals(file.Name) || comp_cache_list.Contains(file.Name))
                    {
                        continue;
                    }

                    // Without shReset every file that reaches this check is deleted; with it, only
                    // names that are not in noResetFiles are deleted.
                    if (shReset == false || noResetFiles.Contains(file.Name) == false)
                    {
                        file.Delete();
                    }

                }

                foreach (DirectoryInfo subDi in di.GetDirectories())
                {
                    FSLogger.InfoC("Delete %s1", subDi.FullName);
                    subDi.Delete(true);
                }

                if (File.Exists(FN_SMARTHUB))
                {
                    File.Delete(FN_SMARTHUB);
                }

                if (File.Exists(FN_SMARTHUB2))
                {
                    File.Delete(FN_SMARTHUB2);
                }
            }
            catch (Exception e)
            {
                FSLogger.InfoC("Can't delete file or directory. %s1", e.Message);
            }
        }

        /// <summary>
        /// Handles only SERVICE_CMD_NO_DELETE: the keys are ignored, each value is taken as a file
        /// name and appended once, and other commands are dropped.
        /// </summary>
        public void OnCommand(string command, Dictionary<string, string> values, ServiceManager.ReplyCallback callback)
        {
            FSLogger.DebugC("%s1 : %d1", (long)values.Count, command);

            if (command == SERVICE_CMD_NO_DELETE)
            {
                foreach (KeyValuePair<string, string> value in values)
                {
                    string fileName = value.Value;

                    if (noResetFiles.Contains(fileName) == true)
                    {
                        FSLogger.DebugC("[Skip] %s1 is already added in noResetFiles", fileName);
                    }
                    else
                    {
                        noResetFiles.Add(fileName);
                        FSLogger.DebugC("[Add] %s1 is added in noResetFiles", fileName);
                    }

                }
            }
        }
        /// <summary>
        /// Vconf key that DoReset sets to 1 on a Smart Hub reset.
        /// </summary>
        internal static readonly string SmartHubReset = "memory/eden/smarthub_reset_media";
    }
}
