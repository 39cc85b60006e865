/*
 * Queries and manages installed downloadable apps by store id through one static AppDB, and builds
 * icon paths for home-screen shortcuts. Most lookups fetch the app record, log it and return one
 * field. A DownLoadableAppException or any other exception becomes a default of false, an empty
 * string or null. AddToHome combines the record lookup with GetWasIcon, preferring square icons
 * and falling back to launcher-sized ones when the square file is absent.
 */
using System;
using Tizen.TV.DownloadableApplications;
using Tizen.Applications;

namespace Tizen.Tv.App.FirstScreen.Common.Util
{
    public sealed class WebApp
    {
        /// <summary>
        /// Created once when the class is first used and shared by every method here.
        /// </summary>
        static AppDB appDB = new AppDB();
        /// <summary>
        /// Each value selects a fixed, size-named PNG file under the app's first-screen icon
        /// directory in GetWasIcon.
        /// </summary>
        public enum EWasIconType
        {
            WasLauncherNormalSize = 0,
            WasLauncherFocusedSize = 1,
            WasAcceleratorNormalSize = 2,
            SquareIconNormalSize = 3,
            SquareIconFocusedSize = 4
        }

        public static bool IsUSBApp(string storedId)
        {
            using (new CheckTime("IsUSBApp[" + storedId + "]"))
            {
                try
                {
                    // A DownLoadableAppException is logged at debug level only, and other
                    // exceptions are logged in full; both cases yield false.
                    DownloadableApp downloadableApp = appDB.GetDownloadableApp(storedId);
                    Logger.Debug("storedId:" + storedId + ", IsUSBApp: " + downloadableApp.IsUSBApp.ToString());
                    return downloadableApp.IsUSBApp;
                }
                catch (DownLoadableAppException dae)
                {
                    Logger.Debug("MESSAGE:" + dae.Message);
                    return false;
                }
                catch( Exception e )
                {
                    Logger.Exception(e);
                }

                return false;
            }
        }

        /// <summary>
        /// Same pattern as IsUSBApp, returning the record's IsLocked flag, or false when the lookup
        /// fails.
        /// </summary>
        public static bool IsLocked(string storedId)
        {
            using (new CheckTime("IsLocked[" + storedId + "]"))
            {
                try
                {
                    DownloadableApp downloadableApp = appDB.GetDownloadableApp(storedId);
                    Logger.Debug("storedId:" + storedId + ", IsLocked: " + downloadableApp.IsLocked.ToString());
                    return downloadableApp.IsLocked;
                }
                catch (DownLoadableAppException dae)
                {
                    Logger.Debug("MESSAGE:" + dae.Message);
                    return false;
                }
                catch (Exception e)
                {
                    Logger.Exception(e);
                }

                return false;
            }
        }

        /// <summary>
        /// Same lookup pattern as IsLocked, but without the CheckTime wrapper.
        /// </summary>
        public static bool IsNeedToUninstall(string storedId)
        {
            try
            {
                DownloadableApp downloadableApp = appDB.GetDownloadableApp(storedId);
                Logger.Debug("storedId:" + storedId + ", IsNeedUninstall: " + downloadableApp.IsNeedUninstall.ToString());
                return (downloadableApp.IsNeedUninstall);
            }
            catch (DownLoadableAppException dae)
            {
                Logger.Debug("MESSAGE:" + dae.Message);
                return false;
            }
            catch (Exception e)
            {
                Logger.Exception(e);
            }
            return false;
        }

        /// <summary>
        /// Both catch paths return an empty string rather than null; on success the record's Title
        /// is returned unchanged.
        /// </summary>
        public static string Title(string storedId)
        {
            try
            {
                DownloadableApp downloadableApp = appDB.GetDownloadableApp(storedId);
                Logger.Debug("storedId:" + storedId + ", Title:" + downloadableApp.Title);
                return downloadableApp.Title;
            }
            catch (DownLoadableAppException dae)
            {
                Logger.Debug("MESSAGE:" + dae.Message);
                return "";
            }
            catch (Exception e)
            {
                Logger.Exception(e);
            }

            return "";
        }

        /// <summary>
        /// Uninstall is started with installNotify, which ignores every event, so this method
        /// reports neither progress nor the outcome to its caller.
        /// </summary>
        public static void Uninstall(string storedId)
        {
            try
            {
                Logger.Debug("storedId: " + storedId);
                AppManager appManager = new AppManager();
                InstallControl installControl = new InstallControl(storedId);
                appManager.Uninstall(installControl, installNotify);
            }
            catch (DownLoadableAppException dae)
            {
                Logger.Debug("MESSAGE:" + dae.Message);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
            }
        }

        /// <summary>
        /// An app counts as existing when AppDB maps the store id to a non-empty app id; any
        /// exception counts as not existing.
        /// </summary>
        public static bool CheckExistApp(string storedId)
        {
            try
            {
                string appId = appDB.GetAppId(storedId);
                Logger.Debug("storedId: " + storedId + "/appId: " + appId);

                if (string.IsNullOrEmpty(appId))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (DownLoadableAppException dae)
            {
                Logger.Debug("Exception:" + dae.Message);
                return false;
            }
            catch (Exception e)
            {
                Logger.Exception(e);
            }
            return false;
        }

        private static void installNotify(string storeId, AppManager.CallBackEventType type,
            int progress, AppManager.ErrorCodeEnum errorcode, IntPtr userData)
        {
        }

        /// <summary>
        /// Passes the given id to GetDownloadableApp and returns null on any failure, which
        /// AddToHome checks for.
        /// </summary>
        public static DownloadableApp GetAppInfoByStoreIdOrAppId(string storeId)
        {
            try
            {
                DownloadableApp downloadableApp = appDB.GetDownloadableApp(storeId);
                Logger.Debug("AppId:" + downloadableApp.AppId + ", storedId:" + storeId);
                return downloadableApp;
            }
            catch (DownLoadableAppException dae)
            {
                Logger.Debug("Exception:" + dae.Message);
                return null;
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return null;
            }
        }

        /// <summary>
        /// Paths are built by plain concatenation, so FirstscreenIconDir must already end with a
        /// separator. For example, a directory ending in '/' with SquareIconNormalSize gives that
        /// directory plus 94x94.png. A null app or an empty directory yields an empty string.
        /// </summary>
        public static string GetWasIcon(DownloadableApp wasAppInfo, EWasIconType type)
        {
            string path = "";

            Logger.Debug("GetWasIcon 1");

            if (wasAppInfo != null)
            {
                Logger.Debug("GetWasIcon 2");
                if ( (wasAppInfo.FirstscreenIconDir != null) && ( wasAppInfo.FirstscreenIconDir.Length > 0) )
                {
                    Logger.Debug(string.Format("GetWasIcon:{0}", type));

                    switch ( type )
                    {
                        case EWasIconType.WasLauncherNormalSize:
                            path = wasAppInfo.FirstscreenIconDir + "167x94.png";
                            break;
                        case EWasIconType.WasLauncherFocusedSize:
                            path = wasAppInfo.FirstscreenIconDir + "245x138.png";
                            break;
                        case EWasIconType.WasAcceleratorNormalSize:
                            path = wasAppInfo.FirstscreenIconDir + "250x250.png";
                            break;
                        case EWasIconType.SquareIconNormalSize:
                            path = wasAppInfo.FirstscreenIconDir + "94x94.png";
                            break;
                        case EWasIconType.SquareIconFocusedSize:
                            path = wasAppInfo.FirstscreenIconDir + "138x138.png";
                            break;
                        default:
                            // Reached only for values outside the five named members, where the
                            // app's single FirstscreenIconPath is used instead.
                            path = (wasAppInfo != null && wasAppInfo.FirstscreenIconPath != null ) ? wasAppInfo.FirstscreenIconPath : "";
                            break;
                    }
                }
            }

            Logger.Debug("GetWasIcon : Path:" + path);
            return path;
        }

        /// <summary>
        /// All four out values are assigned on every path; when the app is missing or anything
        /// throws, they are empty strings and the result is false.
        /// </summary>
        public static bool AddToHome(string storeId, out string title, out string iconPathFocus, out string iconPathUnFocus, out string type)
        {
            try
            {
                DownloadableApp downloadableApp = GetAppInfoByStoreIdOrAppId(storeId);

                Logger.Debug("AddToHome 1");
                if (downloadableApp == null)
                {
                    title = "";
                    iconPathFocus = "";
                    iconPathUnFocus = "";
                    type = "";

                    Logger.Debug("downloadableApp is null! return");
                    return false;
                }

                // UnFocus
                iconPathUnFocus = GetWasIcon(downloadableApp, EWasIconType.SquareIconNormalSize);
                // File.Exists returns false for an empty path, so an app without an icon directory
                // falls through to the launcher lookup, which also yields an empty string.
                if (!System.IO.File.Exists(iconPathUnFocus))
                {
                    Logger.Debug("iconPathUnFocus -> WasLauncherNormalSize");
                    // The fallback path is not checked for existence, so it may name a file that
                    // is absent.
                    iconPathUnFocus = GetWasIcon(downloadableApp, EWasIconType.WasLauncherNormalSize);
                }

                // Focus
                iconPathFocus = GetWasIcon(downloadableApp, EWasIconType.SquareIconFocusedSize);
                if (!System.IO.File.Exists(iconPathFocus))
                {
                    Logger.Debug("iconPathFocus -> WasLauncherFocusedSize");
                    iconPathFocus = GetWasIcon(downloadableApp, EWasIconType.WasLauncherFocusedSize);
                }
                
                // Title
                title = downloadableApp.Title;
                
                // Type
                type = downloadableApp.Type;
            }
            catch (Exception e)
            {
                title = "";
                iconPathFocus = "";
                iconPathUnFocus = "";
                type = "";

                Logger.Debug("MESSAGE:" + e.Message);
                return false;
            }

            // Reached only after both icon paths, the title and the type have been set from a
            // non-null record.
            Logger.Debug("AddToHome " + iconPathFocus + "," + iconPathUnFocus + "," + title + "," + type);
            return true;
        }
    }
}
