/*
 * Answers whether an application is in the foreground, running or installed, using the Tizen
 * ApplicationManager. IsForeground caches the recent-application list for a time window and
 * remembers in foregroundApp the last app it confirmed as foreground. Within the window, a
 * remembered name answers by direct comparison; otherwise the app must be in the recent list, and
 * then its running-context state is queried. The static fields are shared by all callers: autolock
 * guards refreshing and searching the list, while foregroundApp is also written outside it. Each
 * public method runs the privilege check first and turns failures into false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.Applications;
using Tizen.Network.Connection;

namespace Tizen.TV.Service.CoBA.Common
{
    public sealed class CommonApp
    {
        /// <summary>
        /// An empty string means no app is currently remembered as foreground, so step 1 falls
        /// through to the slower checks.
        /// </summary>
        private static string foregroundApp = "";
        private static long checkTime = 0;
        /// <summary>
        /// Stays null until the first successful fetch; if a later fetch throws, the previous list
        /// is kept.
        /// </summary>
        private static IEnumerable<RecentApplicationInfo> recentApplicationsInfo = null;
        private static object autolock = new object();

        /// <summary>
        /// checkTime is stamped when the list is refreshed, so the recent-application list is
        /// refetched once the window has passed since the last refresh.
        /// </summary>
        public static bool IsForeground(string appId)
        {
            FSPrivilegeUtil.PrivilegeChecker();
            return _IsForeground(appId);
        }

        private static bool _IsForeground(string appId)
        {
            // The window is 100 * 1000 in FSLogger.CurrentTime units; the list is refetched only
            // when the last refresh is older than that.
            if (FSLogger.CurrentTime() - checkTime > 100 * 1000)
            {
                using (new CheckTime("GetRecentApplication"))
                {
                    lock (autolock)
                    {
                        try
                        {
                            recentApplicationsInfo = ApplicationManager.GetRecentApplications();

                            // Returning here leaves checkTime old, so the next call tries the
                            // fetch again.
                            if (recentApplicationsInfo == null)
                            {
                                FSLogger.DebugC("GetRecentApplications is null");
                                return false;
                            }

                            // Clearing the remembered app on each refresh makes step 3 confirm the
                            // state again instead of trusting a name from the previous window.
                            checkTime = FSLogger.CurrentTime();
                            foregroundApp = "";

                            // debug
                            foreach (RecentApplicationInfo data in recentApplicationsInfo)
                            {
                                FSLogger.DebugC("   Check Foreground : %s1", data.ApplicationId);
                            }
                        }
                        catch (Exception e)
                        {
                            FSLogger.Error(e);
                        }
                    }
                }
            }

            // 1. Check foreground App
            if (FSLogger.CurrentTime() - checkTime < 100 * 1000)
            { 
                // Within the window, a remembered app decides the result directly: with
                // foregroundApp "A", a call for "B" returns false without querying B's state.
                if (!string.IsNullOrEmpty(foregroundApp))
                {
                    bool ret = foregroundApp == appId;
                    FSLogger.DebugC(" IsForeground App:%s1, currentApp:%s2, ret:%s3", foregroundApp, appId, ret ? "T" : "F");
                    return ret;
                }
            }
            else
            {
                // Reached when the refresh threw and checkTime was not renewed, so a remembered
                // name from an expired window is dropped.
                foregroundApp = "";
            }


            // 2. Check RecentApp
            lock (autolock)
            {
                // If no list has ever been fetched, ?. yields null and the app counts as not
                // recent. The string Equals comparison is ordinal and case-sensitive.
                RecentApplicationInfo RecentApp = recentApplicationsInfo?.FirstOrDefault(data => data.ApplicationId.Equals(appId));
                if (RecentApp == null)
                {
                    FSLogger.DebugC(" App /%s1/ is not found in RecentApp", appId);
                    return false;
                }
            }

            // 3. Check App's State
            try
            {
                using (new CheckTime("IsForeground", true))
                {
                    // A failure while creating or reading the context is logged by the catch below
                    // as "not running", and the method returns false.
                    using (ApplicationRunningContext appRunningContext = new ApplicationRunningContext(appId))
                    {
                        FSLogger.DebugC("##IsForeground : %s1 %s2", appId, FSLogger.GetEnumName(appRunningContext.State));
                        if (appRunningContext.State == ApplicationRunningContext.AppState.Foreground)
                        {
                            // Only a foreground result is remembered. While nothing is remembered,
                            // each call within the window for a non-foreground app repeats this
                            // query.
                            foregroundApp = appId;
                            return true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.DebugC("##IsForeground : %s1 is not running : %s2", appId, e.Message);
            }

            return false;
        }

        /// <summary>
        /// An ArgumentException is logged at debug level and any other exception as an exception;
        /// both paths return false.
        /// </summary>
        public static bool IsRunning(string appId)
        {
            FSPrivilegeUtil.PrivilegeChecker();
            try
            {
                using (new CheckDeadlock("IsRunning"))
                {
                    FSLogger.DebugC("appId: %s1", appId);
                    if (ApplicationManager.IsRunning(appId))
                    {
                        FSLogger.DebugC("[%s1] is already running!", appId);
                        return true;
                    }
                }

            }
            catch (ArgumentException e)
            {
                FSLogger.DebugC("ArgumentException: %s1", e.Message);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }

            return false;
        }

        public static bool IsInstalled(string appId)
        {
            FSPrivilegeUtil.PrivilegeChecker();
            bool ret = false;
            try
            {
                using (new CheckDeadlock("IsInstalled"))
                {
                    // The info object is needed only to prove the app exists, so it is disposed as
                    // soon as it is found.
                    ApplicationInfo info = ApplicationManager.GetInstalledApplication(appId);
                    if (info != null)
                    {
                        ret = true;
                        info.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }

            // Logged on every path, including a failed lookup, which reports F.
            FSLogger.InfoC("  [%s1] - Installed:%s2", appId, ret ? "T" : "F");
            return ret;
        }
    }
}
