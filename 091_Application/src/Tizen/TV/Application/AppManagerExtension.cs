using System;

namespace Tizen.TV.Application
{
    using static Interop.AppManagerExtension;
    /// <summary>
    /// Event Args for appStateChanged event
    /// </summary>
    /// <since_tizen>6</since_tizen>
    public class AppStateChangeEventArgs : System.EventArgs
    {
        /// <summary>
        /// Gets the process id of changed state application.
        /// </summary>
        /// <first_minor_version>6</first_minor_version>
        /// <since_tizen>6</since_tizen>
        public int Pid { get; internal set; }

        /// <summary>
        /// Gets number of changed state.
        /// </summary>
        /// <first_minor_version>6</first_minor_version>
        /// <since_tizen>6</since_tizen>
        public int State { get; internal set; }
    }

   ///<summary>
    /// Class for app manager extended functionalities
    /// </summary>
    public class AppManagerExtension
    {
        private static object thisLock = new object();
        /// <summary>
        /// -1 marks that no native listener is active.
        /// </summary>
        private static int appCallbackSid = -1;
        private static AppStateChangedCallback appStateChangedCallback;


        /// <summary>
        /// Constructor.
        /// This performs privilege check.
        /// </summary>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <exception cref="MethodAccessException">Privilege is needed : http://tizen.org/privilege/internal/default/platform</exception>
        /// <since_tizen>6</since_tizen>
        static AppManagerExtension()
        {
            PrivilegeUtil.CheckPrivilege(PrivilegeUtil.PLATFORM_PRIVILEGE);
        }

        /// <summary>
        /// To check whether the application is installed.
        /// </summary>
        /// <param name="applicationId">This is the application id.</param>
        /// <returns>True on installed, otherwise false.</returns>
        /// <exception cref="ArgumentException">The approach taken by the method is not allowed.</exception>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <exception cref="MethodAccessException">Only allowed for platform level privileged app.</exception>
        /// <since_tizen>6</since_tizen>
        public static bool IsApplicationInstalled(string applicationId)
        {
            // Native failure is reported as not installed, so callers cannot tell an error from a
            // missing app.
            bool installed = false;

            int ret = AulExtensionApplicationIsInstalled(applicationId, out installed);
            if (ret < 0)
            {
                return false;
            }
            else
            {
                return installed;
            }
        }

        /// <summary>
        /// To Get pid of another process that started the current process
        /// </summary>
        /// <param name="processId">The process Identity</param>
        /// <returns>pid of another process that started the current process</returns>
        /// <exception cref="ArgumentException">The approach taken by the method cannot be accepted.</exception>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <exception cref="MethodAccessException">Only allowed for platform level privileged app.</exception>
        /// <since_tizen>6</since_tizen>
        public static int GetLastCallerPid(int processId)
        {
            // The native value is returned unchecked; it may be a negative error code rather than
            // a pid.
            int retPid = AulAppGetLastCallerPid(processId);
            return retPid;
        }

        static event EventHandler<AppStateChangeEventArgs> appStateChangedHandlers;
        /// <summary>
        /// Event to get app status when app status has been changed
        /// </summary>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <exception cref="MethodAccessException">Only allowed for platform level privileged app.</exception>
        /// <since_tizen>6</since_tizen>
        public static event EventHandler<AppStateChangeEventArgs> appStateChanged
        {
            // The native listener starts with the first subscriber and stops after the last; the
            // lock keeps the registration and handler list consistent.
            add
            {
                lock (thisLock)
                {
                    if (appStateChangedHandlers == null)
                    {
                        ListenAppStatus();
                    }
                    appStateChangedHandlers += value;
                }
            }
            remove
            {
                lock (thisLock)
                {
                    appStateChangedHandlers -= value;
                    if (appStateChangedHandlers == null)
                    {
                        StopListeningAppStatus();
                    }
                }
            }
        }

        static void ListenAppStatus()
        {
            appStateChangedCallback = (int pid, int state, IntPtr userData) =>
            {
                AppStateChangeEventArgs args = new AppStateChangeEventArgs
                {
                    Pid = pid,
                    State = state,
                };
                lock (thisLock)
                {
                    appStateChangedHandlers?.Invoke(null, args);
                }
            };
            // The returned id is needed later to stop this listener.
            appCallbackSid = AppManagerExtensionListenAppStatus(appStateChangedCallback, IntPtr.Zero);
        }

        static void StopListeningAppStatus()
        {
            // The delegate reference is cleared before the native stop; if the native side still
            // fires in between, it calls a delegate that is no longer rooted here.
            appStateChangedCallback = null;
            AppManagerExtensionStopListeningAppStatus(appCallbackSid);
            appCallbackSid = -1;
        }

        /// <summary>
        /// The process geometry of SetVirtualGeometry/UnsetVirtualGeometry api.
        /// </summary>
        /// <param name="applicationId">The app id.</param>
        /// <returns>Geometry tuple.</returns>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <exception cref="MethodAccessException">Only allowed for platform level privileged app.</exception>
        /// <since_tizen>6</since_tizen>
        public static (int w, int x, int y, int h) GetGeometry(string applicationId)
        {
            // Null and empty ids both throw ArgumentNullException.
            if (string.IsNullOrEmpty(applicationId))
            {
                throw new ArgumentNullException(nameof(applicationId));
            }
            int width, x, y, height;
            int ret = AppManagerExtensionGetGeometry(applicationId, out x, out y, out width, out height);
            if (ret < 0)
            {
                throw new InvalidOperationException("failed to get geometry of " + applicationId);
            }

            // Tuple order is width, x, y, height as named in the signature, not x, y, w, h.
            return (width, x, y, height);
        }

        /// <summary>
        ///To get focused app id
        /// </summary>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <exception cref="MethodAccessException">Only allowed for platform level privileged app.</exception>
        /// <since_tizen>6</since_tizen>
        public static string GetFocusedAppId()
        {
            string applicationId = AppManagerExtensionGetFocusedAppId();
            // An empty or missing focused id is reported as ArgumentNullException even though the
            // caller passed no argument.
            if (string.IsNullOrEmpty(applicationId))
            {
                throw new ArgumentNullException(nameof(applicationId));
            }
            return applicationId;
        }

        /// <summary>
        ///To Relocate this activity window layer below one of other activity
        /// </summary>
        /// <param name="baseApplicationId">Application to move below</param>
        /// <param name="belowApplicationId">Application to move</param>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <exception cref="MethodAccessException">Only allowed for platform level privileged app.</exception>
        /// <since_tizen>6</since_tizen>
        public static void RelocateBelow(string baseApplicationId, string belowApplicationId)
        {
            if (string.IsNullOrEmpty(baseApplicationId))
            {
                throw new ArgumentNullException(nameof(baseApplicationId));
            }
            if (string.IsNullOrEmpty(belowApplicationId))
            {
                throw new ArgumentNullException(nameof(belowApplicationId));
            }
            int ret = Interop.AppManagerExtension.RelocateBelow(baseApplicationId, belowApplicationId);
            if (ret < 0)
            {
                // The message names the moved app first, then the base app.
                throw new InvalidOperationException(String.Format("[err {0}] failed to relocate {1} below {2}", ret, belowApplicationId, baseApplicationId));
            }
        }

        /// <summary>
        ///To Get the caller appplicationId of this application
        /// </summary>
        ///<param name="applicationId">The application id</param>
        ///<returns>original application id</returns>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <exception cref="MethodAccessException">Only allowed for platform level privileged app.</exception>
        /// <since_tizen>6</since_tizen>
        public static string GetOriginalCallerAppId(string applicationId)
        {
            // No argument check; the native result is returned as is.
            return AulExtensionAppGetOriginalCallerAppId(applicationId);
        }


        /// <summary>
        /// To pause app.
        /// </summary>
        /// <param name="applicationId">The app id.</param>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <exception cref="MethodAccessException">Only allowed for platform level privileged app.</exception>
        /// <since_tizen>6</since_tizen>
        public static void PauseApp(string applicationId)
        {
            if (string.IsNullOrEmpty(applicationId))
            {
                throw new ArgumentNullException(nameof(applicationId));
            }
            int ret = AulPauseApp(applicationId);
            if (ret < 0)
            {
                throw new InvalidOperationException(String.Format("[err {0}] failed to pause {1}", ret, applicationId));
            }
        }

        /// <summary>
        /// To set process group among of ownerPid's child.
        /// </summary>
        /// <param name="ownerPid">Owner pid of the representative process.</param>
        /// <param name="childPid">Child pid of the representative process.</param>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <exception cref="MethodAccessException">Only allowed for platform level privileged app.</exception>
        /// <since_tizen>6</since_tizen>
        public static void SetProcessGroup(int ownerPid, int childPid)
        {
            int ret = AulSetProcessGroup(ownerPid, childPid);
            if (ret < 0)
            {
                throw new InvalidOperationException(String.Format("[err {0}] failed to set process group. ownerPid({1}), childPid({2})", ret, ownerPid, childPid));
            }
        }
    }
}
