/*
 * Reads and acts on downloadable web-app records kept in a shared AppDB and keyed by store id: the
 * USB, lock and needs-uninstall flags, the title, whether the app exists, and uninstalling it.
 * Every public method and constructor calls FSPrivilegeUtil.PrivilegeChecker first. Lookups turn
 * exceptions into logged default results (false, an empty string or null) and do not throw.
 * GetAppInfoByStoreIdOrAppId feeds AddToHome, which uses GetWasIcon to pick launcher icon files
 * for the screen resolution. RequestIcon fills a {w}/{h} URL template for each icon size and
 * starts background downloads into a per-store folder, reporting through each Icon's listener.
 */
using System.IO;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.DownloadableApplications;
using System;

namespace Tizen.TV.Service.CoBA.Common
{
    public sealed class FSWebApp
    {
        /// <summary>
        /// Returns the record's IsUSBApp flag. An unknown or unreadable store id gives false:
        /// DownLoadableAppException is logged at debug level, and any other exception is logged in
        /// full.
        /// </summary>
        public static bool IsUSBApp(string storedId)
        {
            FSPrivilegeUtil.PrivilegeChecker();
            using (CheckTime ct = new CheckTime(String.Format("IsUSBApp[{0}]", storedId)))
            {
                try
                {
                    DownloadableApp wasInfo = appDB.GetDownloadableApp(storedId);
                    FSLogger.DebugC("storedId:%s1, IsUSBApp: %s2", storedId, (wasInfo.IsUSBApp == true ? "T" : "F"));
                    return wasInfo.IsUSBApp;
                }
                catch (DownLoadableAppException e)
                {
                    FSLogger.DebugC("MESSAGE:%s1", e.Message);
                    return false;
                }
                catch (Exception ex)
                {
                    FSLogger.Exception(ex);
                }
                // Reached only after an exception other than DownLoadableAppException, since every
                // other path has already returned.
                return false;
            }
        }

        /// <summary>
        /// Reports a lock only when the ParentalLock setting is on; with it off, the method returns
        /// false without querying the database. Otherwise it returns the record's IsLocked flag, or
        /// false when the lookup fails.
        /// </summary>
        public static bool IsLocked(string storedId)
        {
            FSPrivilegeUtil.PrivilegeChecker();
            bool parentalLock;
            FSConfigAdapter.GetInstance().GetConfigBool(FSConfigAdapter.BoolKey.ParentalLock, out parentalLock);
            FSLogger.DebugC("parentalLock : %s1", (parentalLock == true ? "T" : "F"));
            if (!parentalLock)
            {
                return false;
            }
            using (CheckTime ct = new CheckTime(String.Format("IsLocked[{0}]", storedId)))
            {
                try
                {
                    DownloadableApp wasInfo = appDB.GetDownloadableApp(storedId);
                    FSLogger.DebugC("storedId:%s1, IsLocked: %s2", storedId, (wasInfo.IsLocked == true ? "T" : "F"));
                    return wasInfo.IsLocked;
                }
                catch (DownLoadableAppException)
                {
                    FSLogger.DebugC("%s1 occur exception", storedId);
                    return false;
                }
                catch (Exception ex)
                {
                    FSLogger.Exception(ex);
                }
                return false;
            }
        }

        /// <summary>
        /// Unlike IsUSBApp and IsLocked, this lookup is not wrapped in CheckTime. Any failure falls
        /// through to the false at the end.
        /// </summary>
        public static bool IsNeedToUninstall(string storedId)
        {
            FSPrivilegeUtil.PrivilegeChecker();
            try
            {
                DownloadableApp wasInfo = appDB.GetDownloadableApp(storedId);
                FSLogger.DebugC("storedId:%s1, IsNeedUninstall: %s2", storedId, (wasInfo.IsNeedUninstall == true ? "T" : "F"));
                return wasInfo.IsNeedUninstall;
            }
            catch (DownLoadableAppException e)
            {
                FSLogger.DebugC("MESSAGE:%s1", e.Message);
            }
            catch (Exception ex)
            {
                FSLogger.Exception(ex);
            }
            return false;
        }

        /// <summary>
        /// Returns an empty string when the lookup fails, so callers cannot tell a missing record
        /// from an app whose Title is empty.
        /// </summary>
        public static string Title(string storedId)
        {
            FSPrivilegeUtil.PrivilegeChecker();
            try
            {
                DownloadableApp wasInfo = appDB.GetDownloadableApp(storedId);
                FSLogger.DebugC("storedId:%s1, Title:%s2", storedId, wasInfo.Title);
                return wasInfo.Title;
            }
            catch (DownLoadableAppException e)
            {
                FSLogger.DebugC("MESSAGE:%s1", e.Message);
            }
            catch (Exception ex)
            {
                FSLogger.Exception(ex);
            }
            return "";
        }

        /// <summary>
        /// Asks AppManager to uninstall the app named by storedId and passes installNotify as the
        /// callback for progress events. Failures are logged and not rethrown, so the caller gets
        /// no sign that the request failed.
        /// </summary>
        public static void Uninstall(string storedId)
        {
            FSPrivilegeUtil.PrivilegeChecker();
            try
            {
                FSLogger.DebugC("storedId: %s1", storedId);
                AppManager dm = new AppManager();
                InstallControl uic = new InstallControl(storedId);
                dm.Uninstall(uic, installNotify);
            }
            catch (DownLoadableAppException e)
            {
                FSLogger.DebugC("MESSAGE:%s1", e.Message);
            }
            catch (Exception ex)
            {
                FSLogger.Exception(ex);
            }
        }

        /// <summary>
        /// An app counts as present when AppDB maps the store id to a non-null, non-empty app id.
        /// For example, a lookup that returns "" yields false, and so does any exception.
        /// </summary>
        public static bool CheckExistApp(string storedId)
        {
            FSPrivilegeUtil.PrivilegeChecker();
            try
            {
                string appId = appDB.GetAppId(storedId);
                FSLogger.DebugC("storedId: %s1/appId: %s2", storedId, appId);
                if (string.IsNullOrEmpty(appId))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (DownLoadableAppException e)
            {
                FSLogger.DebugC("Exception:%s1", e.Message);
                return false;
            }
            catch (Exception ex)
            {
                FSLogger.Exception(ex);
                return false;
            }
        }

        /// <summary>
        /// Single AppDB instance shared by every static lookup in this class, created when the type
        /// is first initialized.
        /// </summary>
        private static AppDB appDB = new AppDB();

        private static void installNotify(string storeId, AppManager.CallBackEventType type, int progress, AppManager.ErrorCodeEnum errorcode, IntPtr userData)
        {
        }

        /// <summary>
        /// Returns the full record, or null on any exception; AddToHome relies on that null to fall
        /// back to empty outputs. The lookup runs inside a CheckDeadlock scope labelled "Get WAS
        /// DB".
        /// </summary>
        public static DownloadableApp GetAppInfoByStoreIdOrAppId(string storeId)
        {
            FSPrivilegeUtil.PrivilegeChecker();
            try
            {
                using (CheckDeadlock c = new CheckDeadlock("Get WAS DB"))
                {
                    DownloadableApp wasInfo = appDB.GetDownloadableApp(storeId);
                    FSLogger.DebugC("AppId:%s1, storedId:%s2", wasInfo.AppId, storeId);
                    return wasInfo;
                }
            }
            catch (DownLoadableAppException e)
            {
                FSLogger.DebugC("Exception:%s1", e.Message);
                return null;
            }
            catch (Exception ex)
            {
                FSLogger.Exception(ex);
                return null;
            }
        }

        /// <summary>
        /// Selects the icon slot that GetWasIcon resolves; each slot has one file size for 2K and a
        /// double size for 4K.
        /// </summary>
        public enum WasIconType
        {
            WasLauncherNormalSize,
            WasLauncherFocusedSize,
            WasAcceleratorNormalSize,
        }

        /// <summary>
        /// Builds the icon path by appending a size-specific file name to FirstscreenIconDir with
        /// no separator inserted, so that directory must already end in one. Null info or an empty
        /// directory gives "". For example, at Image2K with WasLauncherNormalSize the candidate is
        /// dir + "104x104.png". If that file does not exist, the result becomes dir + "icon.png",
        /// which is returned without checking that it exists.
        /// </summary>
        public static string GetWasIcon(DownloadableApp wasAppInfo, WasIconType type)
        {
            FSPrivilegeUtil.PrivilegeChecker();
            string icon = "";

            if (wasAppInfo == null)
            {
                return "";
            }
            FSLogger.DebugC("GetWasIcon 2");

            if (string.IsNullOrEmpty(wasAppInfo.FirstscreenIconDir))
            {
                return "";
            }

            FSLogger.DebugC("GetWasIcon:%s1", type);
            switch (type)
            {
                case WasIconType.WasLauncherNormalSize:
                    // Only Image2K picks the smaller file; Image4K and any other resolution value
                    // fall through to the double-size file.
                    switch (FSSystemProperty.Resolution)
                    {
                        case FSSystemProperty.ImageResolution.Image2K:
                            icon = wasAppInfo.FirstscreenIconDir + "104x104.png";
                            break;
                        case FSSystemProperty.ImageResolution.Image4K:
                        default:
                            icon = wasAppInfo.FirstscreenIconDir + "208x208.png";
                            break;
                    }
                    break;

                case WasIconType.WasLauncherFocusedSize:
                    switch (FSSystemProperty.Resolution)
                    {
                        case FSSystemProperty.ImageResolution.Image2K:
                            icon = wasAppInfo.FirstscreenIconDir + "152x152.png";
                            break;
                        case FSSystemProperty.ImageResolution.Image4K:
                        default:
                            icon = wasAppInfo.FirstscreenIconDir + "304x304.png";
                            break;
                    }
                    break;

                case WasIconType.WasAcceleratorNormalSize:
                    switch (FSSystemProperty.Resolution)
                    {
                        case FSSystemProperty.ImageResolution.Image2K:
                            icon = wasAppInfo.FirstscreenIconDir + "224x224.png";
                            break;
                        case FSSystemProperty.ImageResolution.Image4K:
                        default:
                            icon = wasAppInfo.FirstscreenIconDir + "448x448.png";
                            break;
                    }
                    break;

                default:
                    if(wasAppInfo != null && wasAppInfo.FirstscreenIconPath != null)
                    {
                        icon = wasAppInfo.FirstscreenIconPath;
                    }
                    else
                    {
                        icon = "";
                    }
                    break;
            }

            if (!File.Exists(icon))
            {
                FSLogger.DebugC("%s1 does not exist", icon);
                icon = wasAppInfo.FirstscreenIconDir + "icon.png";
            }

            FSLogger.DebugC("GetWasIcon : Path:%s1", icon);
            return icon;
        }

        /// <summary>
        /// Holds the three icon slots passed to RequestIcon. Each Icon receives its local file
        /// path, and the *Url fields receive the filled-in download URLs.
        /// </summary>
        public class Icons
        {
            public Icon normal;
            public Icon focused;
            public Icon accelerator;

            public string normalUrl;
            public string focusedUrl;
            public string acceleratorUrl;

            public Icons(Icon normal, Icon focused, Icon accelerator)
            {
                FSPrivilegeUtil.PrivilegeChecker();
                this.normal = normal;
                this.focused = focused;
                this.accelerator = accelerator;
            }

            /// <summary>
            /// One icon slot. RequestIcon fills icon with the local target path, and listener,
            /// which may be null, is handed to the background download for that file.
            /// </summary>
            public class Icon
            {
                public string icon;
                public FSFileDownloader.FSResult listener;

                public Icon(FSFileDownloader.FSResult listener = null)
                {
                    FSPrivilegeUtil.PrivilegeChecker();
                    this.listener = listener;
                }
            };
        }

        /// <summary>
        /// Preconditions: icons, its three Icon members and origPath must all be non-null, or a
        /// NullReferenceException escapes, since nothing here catches it. Returns true whenever the
        /// downloads are started; success or failure is reported only through the listeners.
        /// </summary>
        public static bool RequestIcon(string storeId, string origPath, ref Icons icons)
        {
            FSPrivilegeUtil.PrivilegeChecker();
            icons.normalUrl = origPath;
            icons.focusedUrl = origPath;
            icons.acceleratorUrl = origPath;

            int normalSizeX = 104;
            int normalSizeY = 104;
            int focusedSizeX = 152;
            int focusedSizeY = 152;
            int acceleratorSizeX = 224;
            int acceleratorSizeY = 224;

            // Only Image4K switches to the double sizes; every other resolution keeps the 2K
            // sizes. GetWasIcon defaults the other way.
            if (FSSystemProperty.Resolution == FSSystemProperty.ImageResolution.Image4K)
            {
                normalSizeX = 208;
                normalSizeY = 208;
                focusedSizeX = 304;
                focusedSizeY = 304;
                acceleratorSizeX = 448;
                acceleratorSizeY = 448;
            }

            // Each {w} and {h} placeholder in the template is replaced. For example, a template
            // ending in icon_{w}_{h}.png becomes icon_104_104.png for the normal slot at 2K, or
            // icon_208_208.png at 4K. A template without placeholders is used unchanged for all
            // three slots.
            icons.normalUrl = icons.normalUrl.Replace("{w}", normalSizeX.ToString());
            icons.normalUrl = icons.normalUrl.Replace("{h}", normalSizeY.ToString());
            icons.focusedUrl = icons.focusedUrl.Replace("{w}", focusedSizeX.ToString());
            icons.focusedUrl = icons.focusedUrl.Replace("{h}", focusedSizeY.ToString());
            icons.acceleratorUrl = icons.acceleratorUrl.Replace("{w}", acceleratorSizeX.ToString());
            icons.acceleratorUrl = icons.acceleratorUrl.Replace("{h}", acceleratorSizeY.ToString());

            // Local target is <shared trusted path>data/webapp/<storeId>/<W>X<H>.png, with an
            // uppercase X between the sizes; for example, the focused slot at 4K is 304X304.png.
            icons.normal.icon = string.Format("{0}data/webapp/{1}/{2}X{3}.png", DB.PATH_SHARED_TRUSTED, storeId, normalSizeX, normalSizeY);
            icons.focused.icon = string.Format("{0}data/webapp/{1}/{2}X{3}.png", DB.PATH_SHARED_TRUSTED, storeId, focusedSizeX, focusedSizeY);
            icons.accelerator.icon = string.Format("{0}data/webapp/{1}/{2}X{3}.png", DB.PATH_SHARED_TRUSTED, storeId, acceleratorSizeX, acceleratorSizeY);

            // The per-store folder is created before any download starts, so the three downloads
            // have a directory to write into.
            DirectoryInfo di = new DirectoryInfo(DB.PATH_SHARED_TRUSTED + "data/webapp/" + storeId + "/");
            if (!di.Exists)
            {
                di.Create();
            }

            // One downloader serves all three requests. A fresh FSUrl is built for each, with only
            // the URL and the full target file name set.
            FSFileDownloader fd = new FSFileDownloader();
            FSDownloadManager.FSUrl fsUrl = null;

            fsUrl = new FSDownloadManager.FSUrl("", "", icons.normalUrl);
            fsUrl.fullfilename = icons.normal.icon;
            fd.DownloadInBackground(fsUrl, icons.normal.listener);

            fsUrl = new FSDownloadManager.FSUrl("", "", icons.focusedUrl);
            fsUrl.fullfilename = icons.focused.icon;
            fd.DownloadInBackground(fsUrl, icons.focused.listener);

            fsUrl = new FSDownloadManager.FSUrl("", "", icons.acceleratorUrl);
            fsUrl.fullfilename = icons.accelerator.icon;
            fd.DownloadInBackground(fsUrl, icons.accelerator.listener);

            return true;
        }

        /// <summary>
        /// Gathers what a home-screen entry needs: title, type, and the unfocused (normal) and
        /// focused launcher icon paths. Every out parameter is assigned on every path and set to ""
        /// when the record is missing or any exception occurs; the return value tells which case
        /// happened.
        /// </summary>
        public static bool AddToHome(string storeId
                        , out string title
                        , out string iconPathFocus
                        , out string iconPathUnFocus
                        , out string type)
        {
            FSPrivilegeUtil.PrivilegeChecker();
            try
            {
                DownloadableApp downloadableApp = GetAppInfoByStoreIdOrAppId(storeId);

                FSLogger.DebugC("AddToHome 1");

                if (downloadableApp == null)
                {
                    title = "";
                    iconPathFocus = "";
                    iconPathUnFocus = "";
                    type = "";
                    FSLogger.DebugC("downloadableApp is null! return");
                    return false;
                }
                FSLogger.DebugC("iconPathUnFocus -> WasLauncherNormalSize");
                // GetWasIcon may return the fallback icon.png path, or "" when the record has no
                // icon directory; AddToHome still returns true in those cases.
                iconPathUnFocus = FSWebApp.GetWasIcon(downloadableApp, FSWebApp.WasIconType.WasLauncherNormalSize);
                FSLogger.DebugC("iconPathFocus -> WasLauncherFocusedSize");
                iconPathFocus = FSWebApp.GetWasIcon(downloadableApp, FSWebApp.WasIconType.WasLauncherFocusedSize);
                title = downloadableApp.Title;
                type = downloadableApp.Type;
            }
            catch (Exception e)
            {
                title = "";
                iconPathFocus = "";
                iconPathUnFocus = "";
                type = "";
                FSLogger.DebugC("MESSAGE:%s1", e.Message);
                return false;
            }
            FSLogger.DebugC("AddToHome %s1,%s2,%s3,%s4", iconPathFocus, iconPathUnFocus, title, type);
            return true;
        }
    }
}
