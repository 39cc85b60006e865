using System.IO;
using System.Threading;

namespace Tizen.TV.Service.CoBA.Common
{
    /// <summary>
    /// A platform service marks itself ready by creating a file (e.g.
    /// "/run/user/5001/source_service_ready").
    /// </summary>
    public static class ServiceReadyChecker
    {
        private const int POLL_MS = 100;

        /// <summary>
        /// Waits up to timeoutMs for the ready file; 0 checks once. True when the file is there.
        /// </summary>
        public static bool WaitServiceReady(string readyFile, int timeoutMs = 10 * 1000)
        {
            int waited = 0;
            while (!File.Exists(readyFile))
            {
                if (waited >= timeoutMs)
                {
                    FSLogger.ErrorC("Service is not ready: %s1", s1: readyFile);
                    return false;
                }
                Thread.Sleep(POLL_MS);
                waited += POLL_MS;
            }
            return true;
        }
    }
}
