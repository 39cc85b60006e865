/*
 * Creates empty marker files that signal wizard stages, such as actual readiness, window
 * readiness, loading finish and a post-start flag, and polls for such a file to appear. Every Make
 * method passes through MakeFile, which logs and swallows failures, so callers never learn whether
 * a flag was written. WaitFlag is built on IsFileExist and blocks the calling thread while it
 * polls.
 */
using System;
using System.IO;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.Wizard.Core.Utils
{
    internal class WizardFileUtil
    {
        private static readonly string keyNeedSetupWizard = "db/boot/need_setup_wizard";
        private static readonly string keyFirstBootAfterOTM = "db/boot/firstboot_after_otm";

        /// <summary>
        /// Writes the same flag name under two directories, so both locations see it, and a failure
        /// on the first does not stop the second.
        /// </summary>
        public static void MakeWizardActualReadyFlag()
        {
            string path = "/tmp/.pnp_wizard_actual_ready";
            FSLogger.Info("Make File /tmp/.pnp_wizard_actual_ready");
            MakeFile(path);
            path = "/run/user/5001/.pnp_wizard_actual_ready";
            FSLogger.Info("Make File /run/user/5001/.pnp_wizard_actual_ready");
            MakeFile(path);
        }

        public static bool IsFileExist(string FilePath)
        {
            if (File.Exists(FilePath))
            {
                FSLogger.Info("File exit");
                return true;
            }

            return false;
        }

        public static void MakePNPAfterFlag()
        {
            string path = "/tmp/PNPAfterStart";
            FSLogger.Info("Make File /tmp/PNPAfterStart");
            MakeFile(path);
        }

        /// <summary>
        /// Returns true at once if the flag already exists. Otherwise it checks up to 100 times
        /// with a 100 ms sleep between checks, about ten seconds in all, and returns true as soon
        /// as the file appears: a file created 350 ms in is seen on the fifth check, at about 400
        /// ms.
        /// </summary>
        public static bool WaitFlag(string path, uint timeout)
        {
            bool isExist = IsFileExist(path);
            FSLogger.Error(path + " flag creation value");
            if (!isExist)
            {
                FSLogger.Error("start to wait " + path + " flag");
                int time = 0;

                while (time < 100)
                {
                    if (IsFileExist(path))
                    {
                        return true;
                    }
                    else
                    {
                        time += 1;
                        global::System.Threading.Thread.Sleep(100);
                        FSLogger.Info("Waiting for " + path + "...");
                    }
                }

                FSLogger.Error("failed to wait flag.");
            }
            // This is true only when the first check succeeded; after a timed-out loop it is still
            // false.
            return isExist;
        }

        public static void MakeUIReadyFlag()
        {
            string path = "/tmp/.pnp_wizard_window_ready";
            FSLogger.Info("Make File /tmp/.pnp_wizard_window_ready");
            MakeFile(path);
            path = "/run/user/5001/.pnp_wizard_window_ready";
            FSLogger.Info("Make File /run/user/5001/.pnp_wizard_window_ready");
            MakeFile(path);
        }

        public static void MakeLoadingFinishFlag()
        {
            /*make file*/
            string path = "/run/user/5001/.wizard_loading_finish";
            FSLogger.Error("Make File /run/user/5001/.wizard_loading_finish");
            MakeFile(path);
        }

        private static void MakeFile(string path)
        {
            FSLogger.Info("path :" + path);
            try
            {
                // File.Create creates or truncates the file, and disposing the returned stream at
                // once closes the handle, leaving an empty file whose presence is the signal.
                File.Create(path).Dispose();
                FileInfo file = new FileInfo(path);
                FSLogger.Info(string.Format("file exist? :{0}", file.Exists));
            }
            catch (Exception ex)
            {
                FSLogger.Exception(ex);
            }
        }
    }
}
