/*
 * Tracks whether a reset is in progress through the IsProcessing config value, and clears the data
 * directory when a service reset is signalled. The constructor reads the flag once and clears it,
 * along with the FTE key, when both reset counters are zero. It then listens for ServiceResetCount
 * changes. When the value becomes 0, it deletes everything under the data path and writes 1.
 * FinishReset clears the flag when the caller is done.
 */
using System;
using System.IO;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    internal class ResetManager : Singleton<ResetManager>, IConfigIntListener
    {
        /// <summary>
        /// Cached flag (1 means resetting). It is read from config only in the constructor; after
        /// that, only FinishReset changes it.
        /// </summary>
        private int isReset = 0;

        private ResetManager() {
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.IsProcessing, out isReset);
            if (isReset == 1)
            {
                int factoryReset;
                FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.FactoryResetCount, out factoryReset);
                int serviceReset;
                FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.ServiceResetCount, out serviceReset);
                FSLogger.InfoC("isReset = %s1, FactoryResetCount = %d1, ServiceResetCount = %d2", 
                    factoryReset, serviceReset, s1: isReset == 1? "true" : "false");
                // Example: IsProcessing 1 with FactoryResetCount 0 and ServiceResetCount 0 gives a
                // cleared flag, FTE set to 0 and IsReset false. If either counter is non-zero, the
                // flag stays 1 until FinishReset.
                if (factoryReset == 0 && serviceReset == 0)
                {
                    FSConfigAdapter.GetInstance().SetConfigInt(FSConfigAdapter.IntKey.IsProcessing, 0);
                    Tizen.TV.System.Vconf.SetInt(GUIDef.FTE_KEY, 0);
                    isReset = 0;
                }
            }

            FSLogger.InfoC("isReset = %s1", s1: isReset == 1 ? "true" : "false");
            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.ServiceResetCount, this);
        }

        internal bool IsReset()
        {
            FSLogger.InfoC("isReset = %s1", s1: isReset == 1? "true" : "false");
            return isReset == 1;
        }

        /// <summary>
        /// Deletes the top-level files, then each subdirectory recursively. The first exception is
        /// logged and ends the remaining deletions.
        /// </summary>
        internal void DeleteAllFiles()
        {
            try
            {
                FSLogger.InfoC("DeleteAllFiles ");
                var dataDirectory = new DirectoryInfo(DB.PATH_DATA);
                foreach (var file in dataDirectory.GetFiles())
                {
                    file.Delete();
                }

                foreach (var directory in dataDirectory.GetDirectories())
                {
                    FSLogger.InfoC("Delete %s1", s1: directory.FullName);
                    directory.Delete(true);
                }
            }
            catch (Exception ex)
            {
                FSLogger.InfoC("Can't delete file or directory. %s1", s1: ex.Message);
            }
        }

        internal void FinishReset()
        {
            FSConfigAdapter.GetInstance().SetConfigInt(FSConfigAdapter.IntKey.IsProcessing, 0);
            isReset = 0;
        }

        public void OnChange(FSConfigAdapter.IntKey key, int changedValue)
        {
            if (key == FSConfigAdapter.IntKey.ServiceResetCount
                && changedValue == 0)
            {
                DeleteAllFiles();
                // Writing 1 means the delete runs again only when the counter goes back to 0.
                FSConfigAdapter.GetInstance().SetConfigInt(FSConfigAdapter.IntKey.ServiceResetCount, 1);
            }
        }
    }
}
