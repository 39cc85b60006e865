/*
 * Polls for a file's existence every 100 ms until it appears or the timeout, in milliseconds, is
 * used up, and reports whether it appeared.
 */
using System;
using System.IO;
using System.Threading;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ContentSharing.Common {
 internal static class
 ServiceReadyChecker
 {
   private static readonly int
SERVICE_READY_CHECK_DELAY = 100;

   public static bool
WaitServiceReady(string serviceReadyPath, long timeout = 0)
   {
      long wait = 0;
      bool lastLoop = false;
      bool ready = false;

      do
      {
         // With timeout 0 the file is checked once without sleeping; with 300 it is checked at
         // waits 0, 100, 200 and 300, sleeping 300 ms in all.
         lastLoop = (wait < timeout);
         try
         {
             ready = File.Exists(serviceReadyPath);
         }
         catch(Exception e)
         {
            FSLogger.Info("Exception: " + e.Message);
            ready = false;
         }

         if (ready) break;

         if (lastLoop)
         {
            Thread.Sleep(SERVICE_READY_CHECK_DELAY);
            wait += SERVICE_READY_CHECK_DELAY;
            lastLoop = wait <= timeout;
         }
      } while(lastLoop);

      FSLogger.Debug(
         $"wait for [{serviceReadyPath}] : [{ready}|{wait}]");

      return ready;
   }
 }
}
