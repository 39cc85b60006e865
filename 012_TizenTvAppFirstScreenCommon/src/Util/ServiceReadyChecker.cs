/*
 * Polls for a marker file every 100 milliseconds until it appears or the timeout in milliseconds
 * runs out, and returns whether the file was found.
 */
using System;

namespace Tizen.Tv.App.FirstScreen.Common.Util
{
    static class ServiceReadyChecker
    {
        static private readonly int SERVICE_READY_CHECK_DELAY = 100;

        public static bool WaitServiceReady(string serviceReadyPath, long timeout = 0)
        {
            long elapsedTime = 0;
            bool isTimeUp = false;
            bool isServiceReady = false;
            do
            {
                // isTimeUp holds true while time remains. With timeout 0 the file is checked once
                // without sleeping. With timeout 200 it is checked at elapsed 0, 100 and 200, and
                // then the loop ends.
                isTimeUp = (elapsedTime < timeout);
                try
                {
                    isServiceReady = System.IO.File.Exists(serviceReadyPath);
                }
                catch ( Exception e )
                {
                    Logger.Info("Exception: " + e.Message);
                    // An exception from the existence check counts as not ready, and polling
                    // continues.
                    isServiceReady = false;
                }

                if (isServiceReady)
                {
                    break;
                }

                if (isTimeUp)
                {
                    System.Threading.Thread.Sleep(SERVICE_READY_CHECK_DELAY);
                    elapsedTime += SERVICE_READY_CHECK_DELAY;
                    isTimeUp = (elapsedTime <= timeout);
                }
            } while (isTimeUp);
            Logger.Debug(string.Format("wait for [{0}] : [{1}|{2}]", serviceReadyPath, isServiceReady, elapsedTime));

            return isServiceReady;
        }
    }
}
