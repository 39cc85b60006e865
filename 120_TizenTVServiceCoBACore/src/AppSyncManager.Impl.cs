/*
 * Handles the AppManager callbacks for the AppSyncManager singleton and decides whether a
 * single-app install may start. Sync results and sync lists arrive in CbSyncResult and CbSyncList.
 * Both call m_UpdateAppSync to create or update the AppSyncData entry for a storeId in appSyncDic,
 * then notify that entry's listeners. For installs, IsAvailableToInstallByStoredId checks the
 * installed-app state and appInstallState before an install starts. InstallNotify records each
 * install callback in appInstallState, so the next check sees it.
 */
using System;
using FSConfigAdapter = Tizen.TV.Service.CoBA.Common.FSConfigAdapter;
using FSEventManager = Tizen.TV.Service.CoBA.Common.FSEventManager;
using FSLogger = Tizen.TV.Service.CoBA.Common.FSLogger;
using FSParallelThread = Tizen.TV.Service.CoBA.Common.FSParallelThread;
using FSWebApp = Tizen.TV.Service.CoBA.Common.FSWebApp;
using BPIFactory = Tizen.TV.Service.CoBA.BPI.BPIFactory;
using ITimer = Tizen.TV.Service.CoBA.BPI.Library.ITimer;
using CSTimer = Tizen.TV.Service.CoBA.BPI.Library.CSTimer;
using WorkerTask = Tizen.TV.Service.CoBA.Common.WorkerTask;
using IConfigIntListener = Tizen.TV.Service.CoBA.Common.IConfigIntListener;
using AppManager = Tizen.TV.DownloadableApplications.AppManager;
using InstallControl = Tizen.TV.DownloadableApplications.InstallControl;
using MgrAppInfo = Tizen.TV.DownloadableApplications.MgrAppInfo;

namespace Tizen.TV.Service.CoBA.Core
{
    public sealed partial class AppSyncManager
    {

        /// <summary>
        /// This method post notification to AppSync listener
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void CbSyncResult(object sender, AppManager.SyncResultEventArgs eventArgs)
        {
            // This is cleared on every result, so GetAppSyncState reports true only while the
            // latest result was OK_Complete.
            appSyncState = false;

            switch (eventArgs.Result)
            {
                // OK_Notify shows the entry dimmed with the reported progress, and OK_Progress
                // undims it. DownloadOK_InstallFail undims it and resets progress to 0, which
                // gives image ...00.png.
                case AppManager.SyncResult.OK_Notify:
                    m_UpdateAppSync(eventArgs.StoreId, true, eventArgs.Progress).InvokeListener();
                    break;

                case AppManager.SyncResult.OK_Progress:
                    m_UpdateAppSync(eventArgs.StoreId, false, eventArgs.Progress).InvokeListener();
                    break;

                case AppManager.SyncResult.DownloadOK_InstallFail:
                    m_UpdateAppSync(eventArgs.StoreId, false, 0).InvokeListener();
                    break;

                // Only a completed sync sets the state, and it raises the install-complete
                // notification instead of the progress listener.
                case AppManager.SyncResult.OK_Complete:
                    appSyncState = true;
                    m_UpdateAppSync(eventArgs.StoreId, false, eventArgs.Progress).InvokeInstallcomplete();
                    break;

                // A full failure leaves the entry untouched and notifies nobody. Result values not
                // listed here are ignored the same way.
                case AppManager.SyncResult.DownloadFail_InstallFail:
                    break;
            }
        }

        private void CbSyncList(object sender, AppManager.MgrListEventArgs eventArgs)
        {
            // Each listed app is marked dimmed with zero progress, and an entry is created if none
            // exists. Listeners can then show the app as pending before progress results arrive.
            foreach (MgrAppInfo info in eventArgs.AppsList)
            {
                FSLogger.DebugC("StoreId%s1 / Title:%s2", info.StoreId, info.Title);
                m_UpdateAppSync(info.StoreId, true, 0).InvokeListener();
            }
        }


        /// <summary>
        /// update appsyncdata(dictionary)
        /// </summary>
        /// <param name="storeId"></param>
        /// <param name="dim"></param>
        private AppSyncData m_UpdateAppSync(string storeId, bool dim = false, int progress = 0)
        {
            // appSyncDic is also the lock for listener registration and install-complete handling.
            // Callers use the returned entry after this lock is released.
            lock (appSyncDic)
            {
                if (!appSyncDic.ContainsKey(storeId))
                {
                    string progressImg = "";
                    ProgressImg(progress, out progressImg);
                    appSyncDic.Add(storeId, new AppSyncData(dim, progress, progressImg, appSyncDic));
                }
                else
                {
                    // An existing entry keeps its listener list, and only the dim flag, progress
                    // and image are overwritten. For example, progress 37 gives image ...37.png.
                    appSyncDic[storeId].dim = dim;
                    appSyncDic[storeId].progress = progress;
                    ProgressImg(progress, out appSyncDic[storeId].progress_img);
                }
                return appSyncDic[storeId];
            }
        }

        private bool IsAvailableToInstallByStoredId(string storedId)
        {
            // An app already present on the device is refused, whatever appInstallState holds.
            if (FSWebApp.CheckExistApp(storedId))
            {
                return false;
            }
            else if (appInstallState.ContainsKey(storedId))
            {
                FSLogger.DebugC("appInstallState[storedId]:%s1", FSLogger.GetEnumName(appInstallState[storedId]));
                // A recorded state allows a new attempt only if IsFailStatus accepts it.
                // InstallStart, the progress states and DownLoadSuccess block a repeat request.
                return IsFailStatus(appInstallState[storedId]);
            }

            return true;

        }
        
        /// <summary>
        /// Groups the states after which an attempt is over: the download failure, cancel and
        /// install failure states, and also InstallSuccess. Every other state counts as still
        /// running.
        /// </summary>
        private bool IsFailStatus(AppManager.CallBackEventType callBackEventType)
        {
            switch (callBackEventType)
            {
                case AppManager.CallBackEventType.DownLoadFailed:
                case AppManager.CallBackEventType.DownLoadCanceled:
                case AppManager.CallBackEventType.InstallSuccess:
                case AppManager.CallBackEventType.InstallFailed:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Keeps only the latest callback type per storeId.
        /// </summary>
        private void SetAppInstallState(string storedID, AppManager.CallBackEventType eventType)
        {
            if (appInstallState.ContainsKey(storedID))
            {
                appInstallState[storedID] = eventType;
            }
            else
            {
                appInstallState.Add(storedID, eventType);
            }
        }

        /// <summary>
        /// Callback passed to AppManager.Install. Apart from logging, its only effect is the state
        /// update below, and errorcode is only logged.
        /// </summary>
        private void InstallNotify(string storeId, AppManager.CallBackEventType type, int progress, AppManager.ErrorCodeEnum errorcode, IntPtr userData)
        {
            var callbackType = "Install";
            var _storeId = storeId;
            var _type = type;
            var _progress = progress;
            var _errorcode = errorcode;
            var _userdata = userData;

            // The state is recorded for every type, including types the switch does not list.
            SetAppInstallState(storeId, type);

            switch (_type)
            {
                case AppManager.CallBackEventType.InstallStart:
                    FSLogger.DebugC("Case [%s1]: %s2 install start", callbackType, _storeId);
                    break;
                case AppManager.CallBackEventType.DownLoadProgress:
                    FSLogger.DebugC("Case [%s1]: %s2 download progress = %d1", _progress, callbackType, _storeId);
                    break;
                case AppManager.CallBackEventType.DownLoadSuccess:
                    FSLogger.DebugC("Case [%s1]: %s2 download success", callbackType, _storeId);
                    break;
                case AppManager.CallBackEventType.DownLoadFailed:
                    FSLogger.DebugC("Case [%s1]: %s2 download failed, errorcode %s3", callbackType, _storeId, FSLogger.GetEnumName(_errorcode));
                    break;
                case AppManager.CallBackEventType.DownLoadCanceled:
                    FSLogger.DebugC("Case [%s1]: %s2 download canceled", callbackType, _storeId);
                    break;
                case AppManager.CallBackEventType.InstallProgress:
                    FSLogger.DebugC("Case [%s1]: %s2 install progress = %d1", _progress, callbackType, _storeId);
                    break;
                case AppManager.CallBackEventType.InstallSuccess:
                    FSLogger.DebugC("Case [%s1]: %s2 install success", callbackType, _storeId);
                    break;
                case AppManager.CallBackEventType.InstallFailed:
                    FSLogger.DebugC("Case [%s1]: %s2 install failed, errorcode %s3", callbackType, _storeId, FSLogger.GetEnumName(_errorcode));
                    break;
            }
        }
    }
}
