using System;
using System.Collections.Generic;
using System.Threading;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.SourceList;

namespace Tizen.TV.Service.CoBA.Core.Manager
{
    /// <summary>
    /// The source manager's instance and public face: the members its callers use, each handing
    /// on to the part that does the work.
    /// </summary>
    public sealed partial class SourceManager : IConfigStrListener, FSPowerManager.IListener
    {
        private static readonly object instanceLock = new object();

        // The platform's source-list callback, kept so that the same delegate is ignored again.
        private SourceListChanged sourceListEventCallback = null;

        // The last current source found, given while a new lookup is busy or fails.
        private string previousSourceID = null;
        private SourceServiceType previousSourceType = Manager.SourceServiceType.Unknown;

        public static SourceManager GetInstance()
        {
            lock (instanceLock)
            {
                if (instance == null)
                {
                    instance = new SourceManager();
                    IsCreated = true;
                }
                return instance;
            }
        }

        /// <summary>
        /// A change of the bus or of the source platform's readiness brings the list up to date.
        /// </summary>
        void IConfigStrListener.OnChange(FSConfigAdapter.StrKey key, string changedValue)
        {
            FSLogger.DebugC("OnChange [%s1] : %s2", FSLogger.GetEnumName(key), changedValue);
            if (key == FSConfigAdapter.StrKey.BUS_CONNECTED || key == FSConfigAdapter.StrKey.SOURCE_PLATFORM_SERVICE_READY)
            {
                _TryToUpdateSourceList(false);
            }
        }

        /// <summary>
        /// Sync handlers are called on the main thread as the change is sent; the others get it
        /// through the event queue. Handlers are held weakly, so the caller keeps the delegate.
        /// </summary>
        public void RegisterEventHandler(SourceListChangedEvent handler, bool sync = false)
        {
            lock (lockForSourceListChagnedEvent)
            {
                (sync ? sourceListChangedSyncEventHandler : sourceListChangedAsyncEventHandler).Add(new WeakReference<SourceListChangedEvent>(handler));
            }
        }

        public void UnregisterEventHandler(SourceListChangedEvent handler)
        {
            lock (lockForSourceListChagnedEvent)
            {
                sourceListChangedSyncEventHandler.RemoveAll(wr => !wr.TryGetTarget(out SourceListChangedEvent s) || s == handler);
                sourceListChangedAsyncEventHandler.RemoveAll(wr => !wr.TryGetTarget(out SourceListChangedEvent s) || s == handler);
            }
        }

        public void RegisterEventHandler(CurrentSourceEvent handler)
        {
            lock (lockForCurrentSourceEvent)
            {
                currentSourceEventHandler.Add(new WeakReference<CurrentSourceEvent>(handler));
            }
        }

        public void UnregisterEventHandler(CurrentSourceEvent handler)
        {
            lock (lockForCurrentSourceEvent)
            {
                currentSourceEventHandler.RemoveAll(wr => !wr.TryGetTarget(out CurrentSourceEvent s) || s == handler);
            }
        }

        public static void PrintSourceInfo(SourceInfo sourceInfo) => _PrintSourceInfo(sourceInfo);

        public static void PrintSourceInfoList(Dictionary<string, SourceInfo> sourceInfoList) => _PrintSourceInfoList(sourceInfoList);

        public void GetSourceInfo(string sourceID, out SourceInfo sourceInfo) => _GetSourceInfo(sourceID, out sourceInfo);

        public SourceMbrActivityMode MbrActivityMode(SourceInfo sourceInfo) => _MbrActivityMode(sourceInfo);

        public void GetCurrentList(out List<string> currentList) => _GetCurrentList(out currentList);

        public void GetCurrentSourceInfoList(out Dictionary<string, SourceInfo> currentSourceInfoList) => _GetCurrenstSourceInfoList(out currentSourceInfoList);

        public void GetAddedList(out List<string> addedList) => _GetAddedList(out addedList);

        public void GetRemovedList(out List<string> removedList) => _GetRemovedList(out removedList);

        public void GetModifiedList(out List<string> modifiedList) => _GetModifiedList(out modifiedList);

        public void GetMbrChangedList(out Dictionary<string, string> mbrChangedList) => _GetMbrChangedList(out mbrChangedList);

        public bool IsSourceServiceReady() => _IsSourceServiceReady();

        public bool IsMbrReady() => _IsMbrReady();

        public bool IsMbrSupported() => _IsMbrSupported();

        public bool IsCableBox(SourceInfo sourceInfo) => _IsCableBox(sourceInfo);

        public bool IsLiveTVCableBox(SourceInfo sourceInfo) => _IsLiveTVCableBox(sourceInfo);

        public bool IsValidHdmiSource(SourceType sourceType) => _IsValidHdmiSource(sourceType);

        public bool IsHdmiConnected(SourceType sourceType) => _IsHdmiConnected(sourceType);

        public bool IsHdmiDetected(SourceType sourceType) => _IsHdmiDetected(sourceType);

        public bool GetHdmiDetectionState(SourceType sourceType, out string detectionState) => _GetHdmiDetectionState(sourceType, out detectionState);

        public void GetBrandNameForSTB(SourceType sourceType, out List<string> brandName) => _GetBrandNameForSTB(sourceType, out brandName);

        public bool GetReceiverConnectionState(SourceType sourceType, out ReceiverConnectionState connectionState) => _GetReceiverConnectionState(sourceType, out connectionState);

        public bool HasProviderSetting() => _HasProviderSetting();

        public bool GetProviderSourceType(out SourceType sourceType) => _GetProviderSourceType(out sourceType);

        public bool SetEditInfoToSourceList(Dictionary<string, string> previousEditPayload, string resultJson) => _SetEditInfoToSourceList(previousEditPayload, resultJson);

        public string GenerateSourceID(SourceInfo sourceInfo) => _GenerateSourceID(sourceInfo);

        public bool IsCurrentSource(string sourceID) => _IsCurrentSource(sourceID);

        public bool IsCurrentSource(SourceInfo sourceInfo) => _IsCurrentSource(sourceInfo);

        public void ChangeSource(string sourceID, Tuple<string, string> resourceInfo = null) => _ChangeSource(sourceID, resourceInfo);

        public void TryToUpdateCurrentSource() => _TryToUpdateCurrentSource();

        public void TryToUpdateSourceList(bool force = false) => _TryToUpdateSourceList(force);

        public bool GetCurrentSourceID(out string sourceID) => _GetCurrentSourceID(out sourceID);

        public bool GetCurrentSourceIDForLauncher(out string sourceID, out string systemSourceType) => _GetCurrentSourceIDForLauncher(out sourceID, out systemSourceType);

        /// <summary>
        /// The service type of the current source; Unknown if it cannot be told.
        /// </summary>
        public SourceServiceType CurrentSourceServiceType()
        {
            GetCurrentSourceID(null, out _, out string systemSourceType);
            foreach (var pair in SourceServiceType)
            {
                if (pair.Value == systemSourceType)
                {
                    return pair.Key;
                }
            }
            return Manager.SourceServiceType.Unknown;
        }

        /// <summary>
        /// The TV service's current input (1 when it answers).
        /// </summary>
        private int _GetCurrentSource(out Source source)
        {
            source = Source.Undefined;
            using (ISourceControl sc = TVServiceAPI.Instance().CreateSourceControl(Profile.PIP, 0))
            {
                return sc.GetCurrentSourceInfo(ref source);
            }
        }

        /// <summary>
        /// Runs on the main thread: finds the current source and tells the current-source handlers
        /// of it. One runs at a time; a request that comes meanwhile runs once more afterwards.
        /// </summary>
        private static void OnCurrentSourceEventForMainThreadSwitching(FSEventManager.Object context)
        {
            if (CheckSourceManagerIsFinished())
            {
                FSLogger.ErrorC("Finished ==> Do not update CurrentSource!!!");
                return;
            }

            SourceManager thiz = (SourceManager)context.userdata;
            if (Monitor.TryEnter(lockForOnCurrentSourceEvent, TimeSpan.FromMilliseconds(500)))
            {
                try
                {
                    var eventType = (CurrentSourceEventType)context.param[0];
                    FSLogger.InfoC("CurrentSourceEvent from : %s1", FSLogger.GetEnumName(eventType));

                    thiz.GetCurrentSourceID(null, out string sourceID, out string systemSourceType);
                    if (sourceID != null)
                    {
                        thiz.SendCurrentSourceEvent(new CurrentSourceEventArgs { sourceID = sourceID, sourceServiceType = systemSourceType });
                    }

                    if (retryOnCurrentSourceEvent)
                    {
                        retryOnCurrentSourceEvent = false;
                        thiz._TryToUpdateCurrentSource();
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Error(e);
                }
                finally
                {
                    Monitor.Exit(lockForOnCurrentSourceEvent);
                }
            }
            else
            {
                FSLogger.ErrorC("Already processing... SKIP");
                retryOnCurrentSourceEvent = true;
            }
        }

        /// <summary>
        /// Runs after the current-source event a user request queued: takes that request's marker
        /// off the queue, so the next request is let through.
        /// </summary>
        private static void OnCurrentSourceUpdateEventForMainThreadSwitching(FSEventManager.Object context)
        {
            long time = (long)context.param[1];
            lock (retryOnCurrentSourceEventQueue)
            {
                if (retryOnCurrentSourceEventQueue.Count > 0 && retryOnCurrentSourceEventQueue.Peek() == time)
                {
                    retryOnCurrentSourceEventQueue.Dequeue();
                }
            }
        }
    }

    /// <summary>
    /// SourceType(id) and SourceCategory(info) of the source manager: inside the class these names
    /// are its enums, so the two calls stand here.
    /// </summary>
    public static class SourceManagerLookups
    {
        public static SourceType SourceType(this SourceManager sourceManager, string sourceID) => sourceManager._SourceType(sourceID);

        public static SourceCategory SourceCategory(this SourceManager sourceManager, SourceInfo sourceInfo) => sourceManager._SourceCategory(sourceInfo);
    }
}
