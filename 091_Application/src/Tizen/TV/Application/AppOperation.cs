using System;

namespace Tizen.TV.Application
{
    using static Interop.AppOperation;

    /// <summary>
    /// Operation names map to default or current apps; all members need the platform privilege,
    /// checked in the static constructor.
    /// </summary>
    public static class AppOperation
    {
        private static AppStateExtension convertAppStatusToAppStateExtension(int status)
        {
            // Any status not listed, including errors, maps to Undefined rather than throwing.
            switch(status)
            {
                case (int)Interop.AppOperation.AppStatus.APP_LAUNCH_ING:
                    return AppStateExtension.Launch;
                case (int)Interop.AppOperation.AppStatus.APP_VISUAL:
                    return AppStateExtension.Visible;
                case (int)Interop.AppOperation.AppStatus.APP_BACKGROUND:
                    return AppStateExtension.Backgroud;
                case (int)Interop.AppOperation.AppStatus.APP_FOCUS:
                    return AppStateExtension.Focus;
                default:
                    return AppStateExtension.Undefined;
            }
        }
        /// <summary>
        /// Constructor.
        /// This performs privilege check.
        /// </summary>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <exception cref="MethodAccessException">Privilege is needed : http://tizen.org/privilege/internal/default/platform</exception>
        /// <since_tizen>6</since_tizen>
        static AppOperation()
        {
            PrivilegeUtil.CheckPrivilege(PrivilegeUtil.PLATFORM_PRIVILEGE);
        }

        /// <summary>
        /// To check app is running
        /// </summary>
        /// <param name="operation">The operation</param>
        /// <returns>True if app is running, otherwise false.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="operation"/> is null.</exception>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <exception cref="MethodAccessException">Only allowed for platform level privileged app.</exception>
        public static bool IsRunning(string operation)
        {
            if (operation == null)
                throw new ArgumentNullException(nameof(operation));

            // Only a native result of exactly 1 means running; 0 and negative error codes both
            // give false.
            if (Interop.AppOperation.IsRunning(operation) == 1)
                return true;
            else
                return false;
        }

        /// <summary>
        /// To get status of the app with operation
        /// </summary>
        /// <param name="operation">The operation</param>
        /// <returns>The status of the app</returns>
        /// <exception cref="ArgumentNullException"><paramref name="operation"/> is null.</exception>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <exception cref="MethodAccessException">Only allowed for platform level privileged app.</exception>
        public static AppStateExtension GetStatus(string operation)
        {
            if (operation == null)
                throw new ArgumentNullException(nameof(operation));

            int status = Interop.AppOperation.GetStatus(operation);

            return convertAppStatusToAppStateExtension(status);
        }

        /// <summary>
        /// To get pid of the app with operation
        /// </summary>
        /// <param name="operation">The operation</param>
        /// <returns>The pid of the app</returns>
        /// <exception cref="ArgumentNullException"><paramref name="operation"/> is null.</exception>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <exception cref="MethodAccessException">Only allowed for platform level privileged app.</exception>
        public static int GetPid(string operation)
        {
            if (operation == null)
                throw new ArgumentNullException(nameof(operation));

            // The native value is returned unchecked, so an error code may come back in place of a
            // pid.
            return Interop.AppOperation.GetPid(operation);
        }

        /// <summary>
        /// To set the current app with operation and appId
        /// </summary>
        /// <param name="operation">The operation</param>
        /// <param name="appID">The app id</param>
        /// <exception cref="ArgumentNullException"><paramref name="operation"/> is null.</exception>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <exception cref="MethodAccessException">Only allowed for platform level privileged app.</exception>
        public static void SetCurrentApp(string operation, string appID)
        {
            // Changing the current app also needs the system settings privilege, checked before
            // the arguments.
            PrivilegeUtil.CheckPrivilege(PrivilegeUtil.SYSTEMSETTING_PRIVILEGE);
            if (operation == null)
                throw new ArgumentNullException(nameof(operation));

            if (appID == null)
                throw new ArgumentNullException(nameof(appID));
        
            int ret = Interop.AppOperation.SetCurrentApp(operation, appID);
        
            // Any nonzero result is a failure here, unlike the negative-only checks elsewhere.
            if (ret != 0)
                throw new InvalidOperationException(string.Format("Failed to set current app. operation({0}), appID({1}), err({2})", operation, appID, ret));
        }

        /// <summary>
        /// To reset the current app with operation
        /// </summary>
        /// <param name="operation">The operation</param>
        /// <exception cref="ArgumentNullException"><paramref name="operation"/> is null.</exception>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <exception cref="MethodAccessException">Only allowed for platform level privileged app.</exception>
        public static void ResetCurrentApp(string operation)
        {
            PrivilegeUtil.CheckPrivilege(PrivilegeUtil.SYSTEMSETTING_PRIVILEGE);
            if (operation == null)
                throw new ArgumentNullException(nameof(operation));

            int ret = Interop.AppOperation.ResetCurrentApp(operation);

            if (ret != 0)
                throw new InvalidOperationException($"Failed to reset current app. operation({operation}), err({ret})");
        }

        /// <summary>
        /// To get the current app id with operation.
        /// </summary>
        /// <param name="operation">The operation</param>
        /// <returns>The app id of the app with the operation</returns>
        /// <exception cref="ArgumentNullException"><paramref name="operation"/> is null.</exception>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <exception cref="MethodAccessException">Only allowed for platform level privileged app.</exception>
        public static string GetCurrentApp(string operation)
        {
            if (operation == null)
                throw new ArgumentNullException(nameof(operation));

            string appId;
            // The native return code is ignored; on failure appId holds whatever the native call
            // left, possibly null.
            Interop.AppOperation.GetCurrentApp(operation, out appId);

            return appId;
        }

        /// <summary>
        /// To get the default app id with operation.
        /// </summary>
        /// <param name="operation">The operation</param>
        /// <returns>The default app id of the app with the operation.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="operation"/> is null.</exception>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <exception cref="MethodAccessException">Only allowed for platform level privileged app.</exception>
        public static string GetDefaultApp(string operation)
        {
            if (operation == null)
                throw new ArgumentNullException(nameof(operation));

            int ret;
            string appId;

            ret = Interop.AppOperation.GetDefaultApp(operation, out appId);
            if (ret != 0)
                throw new InvalidOperationException($"Failed to get default app. operation({operation}), err({ret})");

            return appId;
        }


        /// <summary>
        /// To check the operation is valid
        /// </summary>
        /// <param name="operation">The operation</param>
        /// <returns>
        /// true if the given operation is valid, otherwise false.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="operation"/> is null.</exception>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <exception cref="MethodAccessException">Only allowed for platform level privileged app.</exception>
        public static bool IsValidOperation(string operation)
        {
            if (operation == null)
                throw new ArgumentNullException(nameof(operation));

            // Like IsRunning, only exactly 1 counts as valid.
            if (Interop.AppOperation.IsValidOperation(operation) == 1)
                return true;
            else
                return false;
        }
    }
}
