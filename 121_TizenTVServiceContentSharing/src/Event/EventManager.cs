/*
 * Keeps, for each of two known event types, the list of content providers to notify, and fans each
 * event out to them. The source-list and SSO parts raise events through Notify, and the
 * constructor registers an FSLazyThread job that sets up both watchers. Every access to the
 * listener dictionary locks on it.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ContentSharing.Provider;
using Tizen.TV.Service.SourceList;

namespace Tizen.TV.Service.ContentSharing.Event 
{
 internal partial class
EventManager : Singleton<EventManager>
           , IAdditionalConfigIntListener
{
   /// <summary>
   /// Register and Unregister reject any event type not in this list with ArgumentException.
   /// </summary>
   private static readonly List<string> knownEventList =
      new List<string>(){
       EVENT_SOURCE_LIST_CHANGED
      ,EVENT_SSO_LOGIN_STATE_CHANGED
      };


   public bool
SourceServiceReady { get; private set; } = false;

   private const string
EVENT_SOURCE_LIST_CHANGED = "source_list_changed";

   private Tizen.TV.Service.SourceList.SourceListChanged
sourceListEventCallback;

   private Dictionary<string, List<IContentProvider>>
listeners = null;


   private EventManager()
   {
      listeners = new Dictionary<string, List<IContentProvider>>();

      FSLazyThread.RegisterJob(
dummy => {
        InitializeSource();
        InitializeSSO();
      }, null);
   }

   public static void
Register(string eventType, IContentProvider provider)
   {
      EventManager.GetInstance()._Register(eventType, provider);
   }

   public static void
Unregister(string eventType, IContentProvider provider)
   {
      EventManager.GetInstance()._Unregister(eventType, provider);
   }

   private void
_Register(string eventType, IContentProvider provider)
   {
      CheckEventType(eventType);

      lock(listeners)
      {
         if (listeners.ContainsKey(eventType))
         {
            // Registering the same provider twice for one type throws AlreadySetException; a new
            // type gets a fresh one-element list.
            if (listeners[eventType].Contains(provider) == false)
            {
               listeners[eventType].Add(provider);
            }
            else
            {
               throw new AlreadySetException();
            }
         }
         else
         {
            listeners.Add(eventType, new List<IContentProvider>(){provider});
         }
      }
   }

   private void
_Unregister(string eventType, IContentProvider provider)
   {
      CheckEventType(eventType);

      lock(listeners)
      {
         // Unregistering a provider that is not listed does nothing, and an emptied list stays in
         // the dictionary.
         if (listeners.ContainsKey(eventType))
         {
            if (listeners[eventType].Contains(provider) == true)
            {
               listeners[eventType].Remove(provider);
            }
         }
      }
   }

   private void
CheckEventType(string eventType)
   {
      if (knownEventList.Contains(eventType) == false)
      {
         throw new ArgumentException("[CoSS] Unkonwn EventType: [" + eventType + "]");
      }
   }

   private void
Notify(string eventType
 , params object[] param)
   {
      List<IContentProvider>
listenerList = new List<IContentProvider>();
      lock(listeners)
      {
         if (listeners.ContainsKey(eventType))
         {
            // The list is copied under the lock and the providers are called outside it, so a
            // provider that registers or unregisters during its callback does not change the list
            // being iterated.
            listenerList = new List<IContentProvider>(listeners[eventType]);
         }
      }

      FSParallelThread.Task(
o =>
      {
         foreach(IContentProvider l in listenerList)
         {
            // Every provider gets the same parameter array; for the SSO event that is the status
            // value, login ID and icon path.
            l.NotifyEvent(eventType, param);
         }
         return null;
      }, null);
   }
}
}
