/*
 * Wraps directory creation and deletion, reporting success as a bool or just logging, and catches
 * and logs exceptions instead of throwing them. Each call runs inside a CheckTime scope labelled
 * with its path.
 */
using System;
using System.IO;
using System.Security;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ContentSharing.Common
{
    internal static class SimpleDirectoryIO
    {
        /// <summary>
        /// File is 1 and Directory is 2 by implicit numbering. All therefore combines both, and the
        /// bit tests in TryToDeleteAllFiles can select either kind.
        /// </summary>
        [Flags]
        public enum FileType
        {
            None = 0,
            File,
            Directory,
            All = File | Directory
        };

        /// <summary>
        /// Returns true when the directory already exists or is created, including missing parent
        /// directories. Any exception is logged and gives false.
        /// </summary>
        public static bool Create(string path)
        {
            bool result = false;
            using (new CheckTime($"[CoSS] SimpleDirectoryIO.Create({path})"))
            {
                try
                {
                    var dirInfo = new DirectoryInfo(path);

                    if (!dirInfo.Exists)
                    {
                        dirInfo.Create();
                    }
                    result = true;
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
            }
            return result;
        }

        /// <summary>
        /// A missing directory counts as success. With recursive false, a non-empty directory makes
        /// Delete throw, which is logged and returns false.
        /// </summary>
        public static bool TryToDelete(string path, bool recursive = false)
        {
            bool result = false;
            using (new CheckTime($"[CoSS] SimpleDirectoryIO.TryToDelete({path})"))
            {
                try
                {
                    var dirInfo = new DirectoryInfo(path);
                    if (dirInfo.Exists)
                    {
                        dirInfo.Delete(recursive);
                    }
                    result = true;
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
            }
            return result;
        }

        /// <summary>
        /// Empties the directory but keeps it: top-level files and/or subdirectories are removed
        /// according to the type flags, subdirectories with all their contents. A failure on one
        /// entry is logged and the rest continue. A failure listing the directory, such as when it
        /// is missing, ends the call with a logged error.
        /// </summary>
        public static void TryToDeleteAllFiles(string path, FileType type = FileType.All)
        {
            using (new CheckTime($"[CoSS] SimpleDirectoryIO.TryToDeleteAllFiles({path})"))
            {
                try
                {
                    DirectoryInfo dirInfo = new DirectoryInfo(path);

                    // delete all files
                    if ((type & FileType.File) != 0)
                    {
                        foreach (var file in dirInfo.GetFiles())
                        {
                            try
                            {
                                FSLogger.Info("[CoSS] Delete " + file.FullName);
                                file.Delete();
                            }
                            catch (Exception e)
                            {
                                FSLogger.Error("[CoSS] Exception: " + e.Message);
                            }
                        }
                    }

                    // delete all directories
                    if ((type & FileType.Directory) != 0)
                    {
                        foreach (var dir in dirInfo.GetDirectories())
                        {
                            try
                            {
                                FSLogger.Info("[CoSS] Delete " + dir.FullName);
                                dir.Delete(true);
                            }
                            catch (Exception e)
                            {
                                FSLogger.Error("[CoSS] Exception: " + e.Message);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Error("[CoSS] Can't delete file or directory. " + e.Message);
                }
            }
        }
    }
}
