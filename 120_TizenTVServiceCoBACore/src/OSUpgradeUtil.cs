using System;
using System.IO;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    /// <summary>
    /// Tells whether this start follows an OS upgrade whose app restore is not done yet. The upgrade
    /// leaves the marker file ".os_upgrade" in the app's data folder; FinishRestore removes it, so
    /// later starts are ordinary ones.
    /// </summary>
    public class OSUpgradeUtil
    {
        private const string MARKER = ".os_upgrade";

        private static string MarkerPath()
        {
            string data = Tizen.Applications.Application.Current?.DirectoryInfo?.Data;
            return string.IsNullOrEmpty(data) ? null : Path.Combine(data, MARKER);
        }

        public bool IsOSUpgrade()
        {
            string path = MarkerPath();
            return path != null && File.Exists(path);
        }

        public void StartRestore()
        {
            FSLogger.DebugC("StartRestore");
        }

        public void FinishRestore()
        {
            FSLogger.DebugC("FinishRestore");
            try
            {
                string path = MarkerPath();
                if (path != null && File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }
    }
}
