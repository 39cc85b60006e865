/*
 * Queues component events and sends them to IPCManager on one background thread, so callers of
 * SetCompEvent never wait on the IPC send. SetCompEvent appends under a lock and releases the
 * static semaphore once. The worker thread, started by the private constructor, waits on that
 * semaphore and then drains the whole list in order. Clear drops pending events for a stub app
 * before they are sent, and Finish stops the worker by setting the escape flag and releasing the
 * semaphore.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.TV.NUI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using static Tizen.TV.Service.CoBA.Common.FSDownloadManager;

namespace Tizen.TV.Service.ViewPlugin.Common
{
    class CompEventHandler : Singleton<CompEventHandler>
    {
        /// <summary>
        /// Counts pending events starting at zero; more than 500 outstanding releases makes Release
        /// throw SemaphoreFullException.
        /// </summary>
        private static readonly Semaphore sem = new Semaphore(0, 500);

        private Thread thread = null;
        private List<CompEvent> eventList = new List<CompEvent>();
        private object autolock = new object();
        bool escape = false;

        private CompEventHandler()
        {
            if (thread == null)
            {
                thread = new Thread(unused => EventThread());
                thread.IsBackground = true;
                thread.Start();
            }
        }

        ~CompEventHandler()
        {
            Finish();
        }

        /// <summary>
        /// Ends the thread; the singleton is never collected, so besides the finalizer the view
        /// plugins' Finish calls it when the host quits.
        /// </summary>
        internal void Finish()
        {
            escape = true;
            sem.Release();
        }

        /// <summary>
        /// True only for the four show and hide events; every other event is reported as not to be
        /// stored.
        /// </summary>
        internal bool NeedToStore(IPCEvent ipcEvent)
        {
            switch (ipcEvent)
            {
                case IPCEvent.OnShow:
                case IPCEvent.OnBeginShow:
                case IPCEvent.OnHide:
                case IPCEvent.OnBeginHide:
                    return true;
            }
            return false;
        }

        internal void SetCompEvent(String UID, String type, String stubAppId)
        {
            lock (autolock)
            {
                eventList.Add(new CompEvent(UID, type, stubAppId));
            }
            sem.Release();
        }

        internal void Clear(String stubAppID)
        {
            lock (autolock)
            {
                eventList.RemoveAll(item => item.stubAppId == stubAppID);
            }
        }

        private void EventThread()
        {
            while (escape == false)
            {
                sem.WaitOne();
                // Finish releases the semaphore only to wake this thread, and this check keeps
                // that wake from being taken as an event.
                if (escape == true)
                {
                    break;
                }
                while (true)
                {
                    String UID = "";
                    String type = "";
                    String stubAppId = "";
                    lock (autolock)
                    {
                        if (eventList != null && eventList.Count > 0)
                        {
                            CompEvent item = eventList[0];
                            eventList.RemoveAt(0);
                            if (eventList.Count > 0)
                            {
                                // Takes back one count for each extra event drained in this pass,
                                // so the semaphore stays in step with the list. With three queued
                                // events the count is 3, the outer wait leaves 2, and the
                                // non-blocking waits after the first and second items leave 0 once
                                // the third is taken.
                                sem.WaitOne(0);
                            }
                            UID = item.UID;
                            type = item.type;
                            stubAppId = item.stubAppId;
                        }
                        else
                        {
                            break;
                        }
                    }
                    // Sent outside the lock so SetCompEvent and Clear are not blocked while the
                    // IPC call runs.
                    IPCManager.GetInstance().SendCompEvent(UID, type, stubAppId);
                }
            }
        }
        internal class CompEvent
        {
            public String type = "";
            public String UID = "";
            public String stubAppId = "";
            public CompEvent(String UID, String type, String stubAppId)
            {
                this.type = type;
                this.UID = UID;
                this.stubAppId = stubAppId;
            }
        }
    }
}
