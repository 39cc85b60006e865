using System.Collections.Generic;
using Tizen.TV.DownloadableApplications;

namespace Tizen.TV.Service.CoBA.Common
{
    using System = global::System;
    /// <summary>
    /// The FSPackageInstaller class provides interface to install an application.
    /// </summary>
    /// <since_tizen> 4 </since_tizen>
    public sealed class FSPackageInstaller
    {
        /// <summary>
        /// The event types provided when the Notify method is called.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public enum EventType
        {
            /// <summary>
            /// It is called when the application package is installed successfully.
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            Success = 0,
            /// <summary>
            /// It will be called during package installation.
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            InProgress = 1,
            /// <summary>
            /// It is called whenever the application package installation fails.
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            Failed = 2,
            /// <summary>
            /// The application is being downloaded.
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            Downloading = 3
        }

        /// <summary>
        /// This is an interface used by FSPackageInstaller to implement the OnInstallEvent method.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public interface IListener
        {
            /// <summary>
            /// The Notify method is used to provide the notification.
            /// </summary>
            /// <param name="e">It is type of installation event</param>
            /// <param name="progress">It is the progress status of downloading or installing the package</param>
            /// <param name="storeId">It is storeId of the package</param>
            /// <since_tizen> 4 </since_tizen>
            void OnInstallEvent(EventType e, int progress, string storeId);
        }

        /// <summary>
        /// Every FSPackageInstaller shares this one FSPackageInstallerST. stCnt counts the live
        /// wrappers, so the shared instance is created by the first constructor and dropped when
        /// the last finalizer runs.
        /// </summary>
        static FSPackageInstallerST st = null;
        static int stCnt = 0;
        static readonly object stLock = new object();

        /// <summary>
        /// It is used to add the listener to Notify which is called when there is any change in the status.
        /// </summary>
        /// <param name="listener">It is a listener to call Notify method.</param>
        /// <since_tizen> 4 </since_tizen>
        public void AddListener(IListener listener)
        {
            st.AddListener(listener);
        }

        /// <summary>
        /// It will remove the listener which was previously added by using the AddListener method.
        /// </summary>
        /// <param name="listener">It is a listener which was previously added to call Notify method.</param>
        /// <since_tizen> 4 </since_tizen>
        public void RemoveListener(IListener listener)
        {
            st.RemoveListener(listener);
        }

        /// <summary>
        /// It is used to check if the application is already installed or not.
        /// </summary>
        /// <param name="storeId">It is the store id of application</param>
        /// <returns>"true" if the application is already installed else "false"</returns>
        /// <since_tizen> 4 </since_tizen>
        public bool IsInstalled(string storeId)
        {
            FSLogger.DebugC("IsInstalled : %s1", s1: storeId);
            return st.IsInstalled(storeId);
        }

        /// <summary>
        /// It is used to install the application.
        /// </summary>
        /// <param name="storeId">It is the store id of the application.</param>
        /// <since_tizen> 4 </since_tizen>
        public void Install(string storeId)
        {
            FSLogger.DebugC("Install : %s1", s1: storeId);
            st.Install(storeId);
        }

        /// <summary>
        /// FSPackageInstaller Constructor
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public FSPackageInstaller()
        {
            FSPrivilegeUtil.PrivilegeChecker();
            // The lock is taken on a static object, so constructors and finalizers running on
            // different threads exclude each other when they read and change stCnt and st.
            lock (stLock)
            {
                // Only the first wrapper creates the shared state. Later wrappers reuse it, so
                // listeners added through one wrapper are notified for installs started through
                // another.
                if (stCnt == 0)
                    st = new FSPackageInstallerST();
                stCnt++;
            }
        }

        /// <summary>
        /// FSPackageInstaller Destructor
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        ~FSPackageInstaller()
        {
            lock (stLock)
            {
                // This runs in the finalizer, on the finalizer thread. After the count reaches
                // zero st is null, and the next constructor creates a new FSPackageInstallerST
                // with empty listener and in-progress lists.
                stCnt--;
                if (stCnt == 0)
                    st = null;
            }
        }

        /// <summary>
        /// This is the shared state: the listeners and the set of store ids with an install request
        /// still outstanding.
        /// </summary>
        internal class FSPackageInstallerST
        {
            private List<IListener> listListener = new List<IListener>();
            private AppManager appManager = null;
            private AppDB appDB = null;
            /// <summary>
            /// This holds each store id from the time Install accepts it until a COMPLETED,
            /// EXCEPTION or INSTALLATION_COMPLETED_FAILURE callback arrives. It is guarded by
            /// locking on itself.
            /// </summary>
            private List<string> progressList = new List<string>();
            public FSPackageInstallerST()
            {
                appManager = new AppManager();
                appDB = new AppDB();
            }

            ~FSPackageInstallerST()
            {
                appManager = null;
                appDB = null;
                listListener.Clear();
                lock (progressList)
                {
                    progressList.Clear();
                }
            }

            public void AddListener(IListener listener)
            {
                FSLogger.DebugC("AddListener");
                // The list is locked here and while notification copies it. A listener added twice is
                // notified twice, and Remove takes out only one of its entries.
                lock (listListener) { listListener.Add(listener); }
            }

            public void RemoveListener(IListener listener)
            {
                FSLogger.DebugC("RemoveListener");
                lock (listListener) { listListener.Remove(listener); }
            }

            public bool IsInstalled(string storeId)
            {
                try
                {
                    // A null app or any exception is reported as not installed. The two failure
                    // paths differ only in how they are logged.
                    DownloadableApp app = appDB.GetDownloadableApp(storeId);
                    FSLogger.DebugC("AppId:%s1, storedId:%s2", s1: app?.AppId, s2: storeId);
                    return app != null;
                }
                catch (DownLoadableAppException e)
                {
                    FSLogger.DebugC("Exception:%s1", s1: e.Message);
                }
                catch (System.Exception e)
                {
                    FSLogger.Exception(e);
                }
                return false;
            }

            public void Install(string storeId)
            {
                FSLogger.DebugC("Install: %s1", s1: storeId);
                // Checking for the id and adding it under one lock means that concurrent calls for
                // the same store id start only one install. Later calls return without any
                // notification until the first one finishes.
                lock (progressList)
                {
                    if (progressList.Contains(storeId))
                    {
                        FSLogger.DebugC("Install Request for %s1 in progress !!!", s1: storeId);
                        return;
                    }
                    progressList.Add(storeId);
                }

                InstallControl control = new InstallControl(storeId);
                // Notifications for this request arrive through InstallNotify. If no terminal
                // callback is ever delivered, the id stays in progressList and later installs of
                // the same app are ignored.
                appManager.Install(control, InstallNotify);
            }

            private void InstallNotify(string storeId, AppManager.CallBackEventType type, int progress, AppManager.ErrorCodeEnum errorcode, System.IntPtr userData)
            {
                FSLogger.DebugC("%s1 / %s2 / %d1 / %s3", progress, s1: storeId, s2: type.GetEnumName(), s3: errorcode.GetEnumName());

                // Success, failure and exception callbacks each remove the id, so the app can be
                // installed again. INSTALLATION_STARTED and DOWNLOADING only forward progress.
                EventType eventType = EventType.Failed;
                switch (type)
                {
                    case AppManager.CallBackEventType.COMPLETED:
                        eventType = EventType.Success;
                        lock (progressList)
                        {
                            progressList.Remove(storeId);
                        }
                        break;

                    case AppManager.CallBackEventType.INSTALLATION_STARTED:
                        eventType = EventType.InProgress;
                        break;

                    case AppManager.CallBackEventType.EXCEPTION:
                    case AppManager.CallBackEventType.INSTALLATION_COMPLETED_FAILURE:
                        eventType = EventType.Failed;
                        lock (progressList)
                        {
                            progressList.Remove(storeId);
                        }
                        break;

                    case AppManager.CallBackEventType.DOWNLOADING:
                        eventType = EventType.Downloading;
                        break;

                    default:
                        FSLogger.DebugC("Unhanded Event : %s1", s1: type.GetEnumName());
                        // Unknown callback types return before the loop, so listeners never see
                        // them.
                        return;
                }

                // Listeners are called in the order they were added, on the callback thread. A
                // listener that throws stops the rest from being notified.
                IListener[] listeners;
                lock (listListener) { listeners = listListener.ToArray(); }
                foreach (IListener obj in listeners)
                {
                    FSLogger.ErrorC("listener:BEGIN:%s1", s1: obj.GetType().Name);
                    obj.OnInstallEvent(eventType, progress, storeId);
                    FSLogger.ErrorC("listener:END:%s1", s1: obj.GetType().Name);
                }
            }
        }
    }
}
