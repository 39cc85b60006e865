/*
 * Waits for the source-list service to report readiness and then forwards source-list changes to
 * providers registered for the source-list event. It is started from the job the constructor
 * registers with FSLazyThread.
 */
using System;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ContentSharing.Common;
using Tizen.TV.Service.SourceList;

namespace Tizen.TV.Service.ContentSharing.Event 
{
 internal partial class
EventManager : Singleton<EventManager>
{
   private
void 
InitializeSource()
   {
      // Get the readiness state of the source list
      IsSourceServiceReady();

      // Register Callback to monitor the readiness state of the source list
      sourceListEventCallback =
        new SourceListChanged(DelegateSourceListChanged);
      // The callback is registered whether or not the readiness wait succeeded.
      SourceList.SourceList.NotifySourceListChanged(sourceListEventCallback);
   }


   private bool
IsSourceServiceReady()
   {
      if (SourceServiceReady == false)
      {
         // Wait for SourceList initialization
         if (Common.ServiceReadyChecker.WaitServiceReady("/run/user/5001/source_service_ready", 30000))
         {
            FSLogger.Info("[CoSS] Ready to use SourceList");
            SourceServiceReady = true;
         }
         else
         {
            FSLogger.Info("[CoSS] SourceList is not ready yet!!!");
         }
      }

      return SourceServiceReady;
   }

   private static void
DelegateSourceListChanged(SourceChangedEventType eventType, IntPtr userData)
   {
      FSLogger.Info("[CoSS] SourceChangedEventType : " + eventType);
      // Destroyed events are dropped; every other type is sent as the source-list event with no
      // parameters.
      switch (eventType)
      {
         case SourceChangedEventType.Destroyed:
           // ignore source destroyed event
           break;
         default:
           EventManager.GetInstance().Notify(EVENT_SOURCE_LIST_CHANGED);
           break;
      }
   }
}
}
