/*
 * Detects whether a factory or service reset has happened since the last check, and wipes the
 * app's data folders when asked. IsReset compares the two reset counters from the configuration
 * with the pair stored in a flag file under the data folder, then rewrites that file with the
 * current counters. DoReset deletes the contents of the data and shared trusted folders. It keeps
 * the flag file, two component cache files and any names registered through the service command.
 * Those names arrive through OnCommand, so they are spared only if they are registered before
 * DoReset runs.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Com.Quavilor.TV.Home.Work
{
    class ResetManager : Singleton<ResetManager>, IHandleService
    {

        /// <summary>
        /// Handle returned by RegisterCommand, kept so the same command can be unregistered in the
        /// finalizer.
        /// </summary>
        private object serviceCommand = null;

        private static readonly string RESET_FLAG = ".resetflag";

        private static readonly string SERVICE_CMD_NO_DELETE = "no_delete_on_smarthub_reset";
        private static readonly string SERVICE_CMD_DOXYGEN = "Key:[index], Value:[name of cache file]";

        /// <summary>
        /// File names gathered by OnCommand; DeleteAllFiles skips any top-level file whose name
        /// matches one exactly, in either folder.
        /// </summary>
        private List<string> noResetFiles = new List<string>();


        private ResetManager() {
            // Registers this instance as the handler of the no-delete command, so OnCommand
            // receives it from construction on.
            serviceCommand = ServiceManager.GetInstance().RegisterCommand(SERVICE_CMD_NO_DELETE, SERVICE_CMD_DOXYGEN, this);
        }

        ~ResetManager() {
            ServiceManager.GetInstance().UnregisterCommand(serviceCommand);
        }


        internal bool IsReset()
        {
            bool result = false;

            int factoryReset = 0;
            int serviceReset = 0;
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.CONFIG_COBA_RESET, out factoryReset);
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.CONFIG_COBA_SERVICE_RESET, out serviceReset);

            // When no flag file exists, result stays false; the file is then created below, so
            // only a later call can report a reset.
            if (File.Exists(DB.PATH_DATA + RESET_FLAG))
            {
                using (StreamReader sr = new StreamReader(DB.PATH_DATA + RESET_FLAG))
                {
                    try
                    {
                        // Reads two lines in the order SaveResetFlag writes them: factory count
                        // first, then service count.
                        int cacheFR = int.Parse(sr.ReadLine(), NumberStyles.Any, CultureInfo.InvariantCulture);
                        int cacheSR = int.Parse(sr.ReadLine(), NumberStyles.Any, CultureInfo.InvariantCulture);
                        FSLogger.ErrorC(@"cacheFR: %d1, count: %d2", cacheFR, factoryReset);
                        FSLogger.ErrorC(@"cacheSR: %d1, count: %d2", cacheSR, serviceReset);
                        // Example: stored 3 and 1 against current 4 and 1 gives true. Equal pairs
                        // return false at once and skip the rewrite.
                        if (cacheFR == factoryReset && cacheSR == serviceReset)
                        {
                            return false;
                        }
                        else
                        {
                            result = true;
                        }
                    }
                    catch (Exception e)
                    {
                        // A short or unparsable file is only logged and result stays false; the
                        // flag is then overwritten with valid counts.
                        FSLogger.ErrorC(@"Exception: %s1", e.Message);
                    }
                }
            }

            // Saving after the comparison means a detected reset is reported once, because the
            // next call sees matching counts.
            SaveResetFlag(factoryReset, serviceReset);

            return result;
        }

        /// <summary>
        /// make the reset flag file, contains count number.
        /// </summary>
        private void SaveResetFlag(int factoryReset, int serviceReset)
        {
            FSLogger.DebugC(@"%s1%s2", DB.PATH_DATA, RESET_FLAG);
            FileInfo fi = new FileInfo(DB.PATH_DATA + RESET_FLAG);

            // FileMode.Create truncates any existing file, so it holds only the latest pair.
            using (FileStream fs = fi.Open(FileMode.Create))
            using (StreamWriter sw = new StreamWriter(fs))
            {
                sw.WriteLine(factoryReset.ToString());
                sw.WriteLine(serviceReset.ToString());
            }
        }

        /// <summary>
        /// delete database folder.
        /// </summary>
        internal void DoReset(bool shReset = false)
        {
            // reset the database folder.
            DeleteAllFiles(DB.PATH_DATA);
            // DeleteAllFiles catches its own errors, so a failure in the data folder does not
            // prevent this second folder from being cleared.
            DeleteAllFiles(DB.PATH_SHARED_TRUSTED);
        }

        private void DeleteAllFiles(string path)
        {
            try
            {
                FSLogger.InfoC(@"DeleteAllFiles");
                DirectoryInfo di = new DirectoryInfo(path);
                List<string> skipList = new List<string>(
                new string[] {
                    "components.cache.1",
                    "components.cache.2"
                });
                foreach (FileInfo file in di.GetFiles())
                {
                    // The flag file is kept so that the next IsReset still has stored counts to
                    // compare.
                    if (RESET_FLAG.Equals(file.Name)
                          || skipList.Contains(file.Name))
                        continue;

                    if (noResetFiles.Contains(file.Name))
                        continue;

                    FSLogger.InfoC(@"Delete %s1", file.Name);
                    file.Delete();
                }
                // Subdirectories are removed recursively with no skip check, so the protected
                // names apply only to files at the top level.
                foreach (DirectoryInfo dir in di.GetDirectories())
                {
                    FSLogger.InfoC(@"Delete %s1", dir.FullName);
                    dir.Delete(true);
                }
            }
            catch (Exception e)
            {
                // An error ends the pass for this folder, leaving any entries not yet reached in
                // place; it is logged, not thrown.
                FSLogger.InfoC(@"Can't delete file or directory. %s1", e.Message);
            }
        }

        public void OnCommand(string command, Dictionary<string, string> values, ServiceManager.ReplyCallback callback)
        {
            FSLogger.DebugC("%s1 : %d1", command, values.Count);
            if (command == SERVICE_CMD_NO_DELETE) 
            {
                // Only the values are stored; the keys are indexes, as the command description
                // states, and are ignored.
                foreach (KeyValuePair<string, string> entry in values)
                {
                    string value = entry.Value;
                    if(noResetFiles.Contains(value))
                    {
                        FSLogger.DebugC("[Skip] %s1 is already added in noResetFiles", value);
                        continue;
                    }
                    else
                    {
                        noResetFiles.Add(value);
                        FSLogger.DebugC("[Add] %s1 is added in noResetFiles", value);
                    }
                }
            }
        }
    }
}
