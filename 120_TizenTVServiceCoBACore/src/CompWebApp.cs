/*
 * Runs the launcher tile for one downloadable web app, keyed by its store id. SetID does the main
 * work: it registers the component with the web-app, app-sync and preview content-status sources,
 * builds a single WebAppElement from the app's preview JSON, and hides the tile when that JSON has
 * no focused icon. It also posts menu setup to the event thread, which runs CheckMenu on a
 * parallel task. For icons under a "/SmartTV/" path it starts a timer whose handler checks on a
 * new thread that the icon file still exists, and removes the component if it does not. Listener
 * callbacks post their UI refreshes or removals through FSEventManager, and OnExit undoes the
 * registrations made in SetID.
 */
using System;
using System.Threading;
using ITimer = Tizen.TV.Service.CoBA.BPI.Library.ITimer; // System.Threading has an ITimer too
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;
using Tizen.TV.DownloadableApplications;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Util;
using Tizen.Applications;
using Tizen.TV.Application;

namespace Tizen.TV.Service.CoBA.Core
{
    /// <summary>
    /// Tile component with class id "d/webapp"; the instance id is the app's store id, and most
    /// listener callbacks compare against it before acting.
    /// </summary>
    public class CompWebApp : Component, IChangedWebAppListener, ITimer, IContentStatusListener, IAppSync
    {
        public static readonly string CLASS_ID = "d/webapp";
        /// <summary>
        /// Created only when the component has a parent; SetID and OnExit use it only on their
        /// Parent != null paths.
        /// </summary>
        private PreviewManager previewManager = null;
        private FSPowerManager powerManager = new FSPowerManager();
        private AppListManager alm = null;
        /// <summary>
        /// Application metadata key read by CheckMenu; its value ("none", "move", "remove" or
        /// anything else) chooses the tile's SubMenu option.
        /// </summary>
        private static string MENU_KEY = "http://developer.quavilor.com/tizen/metadata/menu";

        /// <summary>
        /// Copy of the instance id written in SetID; OnChangedUSBApp ignores notifications whose id
        /// differs from it.
        /// </summary>
        private string storeID = null;
        /// <summary>
        /// Set only when the focused icon lives under "/SmartTV/"; stays null otherwise, which is
        /// why OnExit stops it with a null-conditional call.
        /// </summary>
        private CSTimer usbAppCheckTimer = null;
        /// <summary>
        /// Delay passed to the timer created in SetID for the USB icon check.
        /// </summary>
        private static readonly uint TIMER_DELAY = 60000;

        public CompWebApp(Component parent, string instanceId)
            : base(parent, CLASS_ID, instanceId)
        {
            using (CheckTime ct = new CheckTime("CompWebApp:" + ID))
            {
                // A parentless instance gets no AppListManager or PreviewManager, and SetID then
                // builds a dummy element instead of registering listeners.
                if (parent != null)
                {
                    alm = new AppListManager();
                    previewManager = new PreviewManager();
                }
            }
        }

        ~CompWebApp()
        {
            FSLogger.Debug("Destructor CompLauncherApp:%s1", ID);
        }

        /// <summary>
        /// Re-points the component to a store id: drops the registrations for the old id, stores
        /// the new one, then either builds a dummy element (no parent) or registers listeners,
        /// loads preview data and schedules menu and USB checks.
        /// </summary>
        public override void SetID(string instanceID)
        {
            // stop listeners
            if (Parent != null)
            {
                // Unregistration runs only when an earlier id exists and differs from the new one,
                // so a repeated SetID with the same id (as Run does) keeps the current
                // registrations.
                if (!String.IsNullOrEmpty(InstanceID) && InstanceID != instanceID)
                {
                    string oldID = InstanceID;
                    // Unregistration is posted to the event thread and uses the id captured
                    // before base.SetID below replaces it.
                    FSEventManager.Send((FSEventManager.Object obj) =>
                    {
                        previewManager.UnregisterContentStatusListener(this, oldID);
                        WebAppCommon.GetInstance().UnregisterListenerByStoreId(oldID, this);
                        AppSyncManager.GetInstance().UnregisterAppSyncListener(oldID, this);
                    });
                }
            }

            // base.SetID must run before the registrations below, which all use the new id.
            base.SetID(instanceID);
            storeID = instanceID;

            if (Parent == null)
            {
                // create dummy element for web app
                Elements = new Element[] { new WebAppElement(this, "", instanceID) };
                CurrentElement = Elements[0];
            }
            else
            {
                // need to register event listener for web app application
                WebAppCommon.GetInstance().RegisterListenerByStoreId(instanceID, this);
                AppSyncManager.GetInstance().RegisterAppSyncListener(instanceID, this);
                previewManager.RegisterContentStatusListener(this, instanceID);

                FSLogger.Debug("ID:%s1", ID);
                var data = previewManager.Data(instanceID);
                FSLogger.Debug("data:%s1", data);
                // The component always holds exactly one element, and ContentInfo and VoiceName
                // cast it back to WebAppElement.
                Elements = new Element[] { new WebAppElement(this, data, instanceID) };
                CurrentElement = Elements[0];

                string iconPath = "";
                JObject jObj = null;
                // Short-circuit chain: empty data, a null parse result or a missing "focused_icon"
                // each hide the tile, and iconPath keeps the last value assigned. For example,
                // data without "focused_icon" leaves iconPath null and Visible false.
                if (String.IsNullOrEmpty(data) || (jObj =  JObject.Parse(data)) == null || String.IsNullOrEmpty(iconPath = jObj.Value<string>("focused_icon")))
                {
                    Visible = false;
                    FSLogger.Debug("visible false");
                }

                // Menu setup is queued on the event thread rather than done inline, so SetID
                // returns before CheckMenu reads installed-app metadata.
                FSEventManager.Send((FSEventManager.Object oo) =>
                {
                    DoAttachMenu(instanceID);
                });

                // iconPath can be null here when the JSON lacks the key; the ?. and ?? false treat
                // that as not a USB install.
                if (iconPath?.Contains("/SmartTV/") ?? false)
                {
                    FSLogger.Debug("%s1 installed in USB. Need to check icon path is exist.", storeID);
                    // If the timer cannot be created, the error is only logged and the tile stays
                    // without a USB check.
                    try
                    {
                        usbAppCheckTimer = BPIFactory.GetInstance().GetLibrary().GetTimer(TIMER_DELAY);
                        usbAppCheckTimer.SetHandler(this);
                        usbAppCheckTimer.Start();
                    }
                    catch(Exception e)
                    {
                        FSLogger.Error("Can't create timer %s1", e.Message);
                    }
                }
            }
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompWebApp(parent, instanceId);
        }

        /// <summary>
        /// Re-applies the current id before running, which re-creates the element and repeats the
        /// listener registrations and menu check.
        /// </summary>
        public override void Run(int syncCount = 0)
        {
            SetID(InstanceID);
            base.Run(syncCount);
        }

        /// <summary>
        /// Parentless instances stop after base.OnExit, because only parented ones registered
        /// listeners in SetID.
        /// </summary>
        public override void OnExit()
        {
            FSLogger.Debug("OnExit:%s1", InstanceID);

            base.OnExit();

            if (Parent == null)
                return;

            string packageName = "";
            WebAppCommon.GetInstance().GetPackageName2(InstanceID, ref packageName);
            FSLogger.Debug("packageName: %s1", packageName);
            // The preview item is removed only when a package name was found and the app is not in
            // media, per PreviewManager.CheckInMedia.
            if (!String.IsNullOrEmpty(packageName) && !PreviewManager.CheckInMedia(InstanceID))
            {
                previewManager.Remove(packageName, true);// remove preview item for app
            }

            WebAppCommon.GetInstance().UnregisterListenerByStoreId(InstanceID, this);
            previewManager.UnregisterContentStatusListener(this, InstanceID);
            AppSyncManager.GetInstance().UnregisterAppSyncListener(InstanceID, this);
            // Stops the USB icon timer if SetID created one.
            usbAppCheckTimer?.Stop(true);
        }
         
        /// <summary>
        /// On selection, first offers uninstall when required; otherwise it launches the installed
        /// app, or opens the store's detail page for the store id when no app id resolves.
        /// </summary>
        public override void OnSelected(Element element)
        {
            using (CheckTime ct = new CheckTime("id:" + ID + ", stored_id:" + InstanceID, "OnSelected"))
            {
                base.OnSelected(element);
                ct.Check();
                // When the uninstall message is shown, launching is skipped, and
                // OnUnInstallHandler runs if the user confirms.
                if (Util.Message.ShowNeedToUninstallMessage(InstanceID, OnUnInstallHandler))
                {
                    return;
                }

                ct.Check();
                string appId2 = "";
                // A lookup failure is treated the same as an empty app id, so the store path is
                // taken.
                try
                {
                    WebAppCommon.GetInstance().GetAppId(InstanceID, ref appId2);
                }
                catch (Exception)
                {
                    appId2 = "";
                }

                if (string.IsNullOrEmpty(appId2))
                {
                    // Without the store app, a "try again" message box is shown instead.
                    if (AppManagerExtension.IsApplicationInstalled("com.quavilor.tv.store"))
                    {
                        Dictionary<string, string> parameter = new Dictionary<string, string>();
                        parameter.Add("Sub_Menu", "detail");
                        parameter.Add("widget_id", InstanceID);
                        parameter.Add("caller_id", DB.PACKAGE_NAME);
                        parameter.Add("__K_RELOCATE_BELOW", DB.PACKAGE_NAME);
                        ct.Check();
                        AppLauncher.LaunchApp("com.quavilor.tv.store", parameter);
                    }
                    else
                    {
                        ShowMsgSourceServiceNotReady();
                    }
                }
                else
                {
                    AppLauncher.LaunchDownloadApps(InstanceID);
                }
            }
        }

        public override void OnFocused(Element element)
        {
            base.OnFocused(element);
        }


        /// <summary>
        /// Only logs the store id; the focus decision is left to the base class.
        /// </summary>
        public override bool WantToFocus(ref int priority)
        {
            FSLogger.Debug("storeId:%s1", storeID);
            return base.WantToFocus(ref priority);
        }

        /// <summary>
        /// Assumes CurrentElement is the WebAppElement created in SetID.
        /// </summary>
        public override string ContentInfo()
        {
            return ((WebAppElement)CurrentElement).WebAppTitle();
        }
        public override string ContentType() { return "app"; }
        public override string VoiceName()
        {
            return ((WebAppElement)CurrentElement).WebAppTitle();
        }

        /// <summary>
        /// Timer handler: the file check runs on a separate thread and the handler returns false to
        /// the timer at once.
        /// </summary>
        public bool OnTimer()
        {
            global::System.Threading.Thread thr = new global::System.Threading.Thread(new ThreadStart(()=> CheckAppInUSB()));
            thr.Start();
            return false;
        }

        /// <summary>
        /// Reacts to a USB app appearing or disappearing; only the matching store id is handled.
        /// When present it refreshes icons, and when absent it removes the component on the event
        /// thread.
        /// </summary>
        public void OnChangedUSBApp(string storedId, bool isExist)
        {
            FSLogger.Error("OnChangedUSBApp: %s1/%s2", storedId, isExist? "T": "F");
            if (storedId != storeID)
                return;

            if (isExist)
            {
                FSLogger.Error("%s1/%s2 --> Update launcher icon", storedId, isExist ? "T" : "F");
                FSEventManager.Send((FSEventManager.Object obj) =>
                {
                    // Reads the current launcher icon paths for the normal and focused sizes, then
                    // compares them with the values stored in the preview data.
                    DownloadableApp app = FSWebApp.GetAppInfoByStoreIdOrAppId(storeID);
                    string unfocusedPath = FSWebApp.GetWasIcon(app, FSWebApp.WasIconType.WasLauncherNormalSize);
                    FSLogger.Error("unfocused_path : %s1", unfocusedPath);
                    string focusedPath = FSWebApp.GetWasIcon(app, FSWebApp.WasIconType.WasLauncherFocusedSize);
                    FSLogger.Error("focused_path : %s1", focusedPath);

                    PreviewManager prev = new PreviewManager();
                    string path = "";
                    bool update = false;
                    // A stored value that is missing or differs from the current path is
                    // overwritten and marks the element for refresh.
                    if (!prev.Get(storeID, "focused_icon", ref path) ||
                        path != focusedPath)
                    {
                        FSLogger.Debug("Update focused icon");
                        prev.Set(storeID, "focused_icon", focusedPath, false);
                        update = true;
                    }

                    path = "";
                    if (!prev.Get(storeID, "unfocused_icon", ref path) ||
                        path != unfocusedPath)
                    {
                        FSLogger.Debug("Update unfocused icon");
                        prev.Set(storeID, "unfocused_icon", unfocusedPath, false);
                        update = true;
                    }

                    // The element's UI JSON is reloaded only if an icon changed, but UpdateItem
                    // runs in every case.
                    if (update)
                    {
                        var data = prev.Data(InstanceID);
                        FSLogger.Debug("data:%s1", data);
                        CurrentElement.UIJson = data;
                        UpdateElements();
                    }
                    UpdateItem();
                }, new FSEventManager.Object(null));
            }
            else
            {
                FSLogger.Error("%s1/%s2 --> Remove component", storedId, isExist ? "T" : "F");
                FSEventManager.Send((FSEventManager.Object obj) =>
                {
                    AppListManager appList = new AppListManager();
                    appList.RemoveComponent(ID);
                }, new FSEventManager.Object(null));
            }
        }
        /// <summary>
        /// Refreshes everything for any lock change, without checking the store id.
        /// </summary>
        public void OnChangedLockApp(string storedId, bool islocked)
        {
            UpdateAll();
        }
        public void OnChangedSetupPreview(string storeId)
        {

        }
        public void OnWASIconUpdated()
        {

        }
        public void OnProgress(bool dim, int percent, string progress_img)
        {

        }
        /// <summary>
        /// A hidden tile (no focused icon at SetID time) is given its icons on install; a visible
        /// one is left as is.
        /// </summary>
        public void OnInstallcomplete()
        {
            FSLogger.Debug("Install Complete:%s1", InstanceID);
            if (!Visible)
            {
                FSEventManager.Send((FSEventManager.Object obj) =>
                {
                    UpdateIcon();
                }, new FSEventManager.Object(null));
            }
        }

        /// <summary>
        /// Reads title and icon paths from FSWebApp.AddToHome, writes them into the preview data
        /// and makes the tile visible; on failure the tile stays hidden.
        /// </summary>
        private void UpdateIcon()
        {
            FSLogger.Error("UpdateIcon:%s1", InstanceID);

            string title, focus, unfocus, previewid;
            PreviewManager prev = new PreviewManager();
            if (FSWebApp.AddToHome(InstanceID, out title, out focus, out unfocus, out previewid))
            {
                FSLogger.Error("id:%s1 title:%s2, focus:%s3, unfocus:%s4", InstanceID, title, focus, unfocus);
                prev.Set(InstanceID, "focused_icon", focus, false);
                prev.Set(InstanceID, "unfocused_icon", unfocus, false);
                // Title is written last, and only this call passes true as the final argument.
                prev.Set(InstanceID, "title", title, true);
                Visible = true;
                UpdateAll();
            }
            else
                FSLogger.Error("Fail to get WAS info");
        }

        /// <summary>
        /// Uninstalls the app, detaches the component from its parent, then removes it from the app
        /// list by component id.
        /// </summary>
        private void OnUnInstallHandler()
        {
            FSLogger.Debug("Uninstall and Remove tile: %s1", InstanceID);
            FSWebApp.Uninstall(InstanceID);
            Parent.RemoveChild(this);
            alm.RemoveComponent(ID);
        }
        /// <summary>
        /// Shows a single-button message box; the OK button has no handler.
        /// </summary>
        private static void ShowMsgSourceServiceNotReady()
        {
            var buttons = new List<BPI.MessageBox.Button> {
                    new BPI.MessageBox.Button(ResourceCommon.Text(ResourceCommon.TextType.Ok), null)
                    };
            var title = ResourceCommon.Text(ResourceCommon.TextType.Information);
            var msg = ResourceCommon.Text(ResourceCommon.TextType.UpdateingTryAgain);
            var msgBox = new BPI.MessageBox(title, msg, buttons, dimType: DimType.Light);
            msgBox.Show();
        }

        /// <summary>
        /// Sets MenuOption and "fixed_position". With menu metadata, "move" gives Move and "remove"
        /// gives Remove without touching fixed_position, while "none" or any other value gives None
        /// and fixed_position true. Without metadata, the content id decides.
        /// </summary>
        private void CheckMenu()
        {
            using (CheckTime ct = new CheckTime("CheckMenu/" + InstanceID, "CheckMenu"))
            {
                ApplicationInfo info = null;
                try
                {
                    info = WebAppCommon.GetInstance().GetInstalledApplicationByStoreId(this.InstanceID);
                }
                catch (InvalidOperationException e)
                {
                    FSLogger.Error("InstanceID:%s1, ERROR:%s2", InstanceID, e.Message);
                }
                ct.Check();
                if (info != null && info.Metadata.ContainsKey(MENU_KEY))
                {
                    string value = info.Metadata[MENU_KEY];
                    FSLogger.Debug("value:%s1", value);
                    switch (value)
                    {
                        case "none":
                            MenuOption = SubMenu.None;
                            previewManager.Set(InstanceID, "fixed_position", "true", false);
                            break;
                        case "move":
                            MenuOption = SubMenu.Move;
                            break;
                        case "remove":
                            MenuOption = SubMenu.Remove;
                            break;
                        default:
                            MenuOption = SubMenu.None;
                            previewManager.Set(InstanceID, "fixed_position", "true", false);
                            break;
                    }
                }
                else
                {
                    string contentId = "";
                    // The content id comes from preview data first, and from the downloadable-app
                    // info only when that is empty.
                    previewManager.Get(InstanceID, "contentId", ref contentId);
                    if (String.IsNullOrEmpty(contentId))
                    {
                        DownloadableApp app = FSWebApp.GetAppInfoByStoreIdOrAppId(InstanceID);
                        if(app != null)
                        {
                            contentId = app.ContentID;
                        }
                        else
                        {
                            FSLogger.Error("downloadableApp info is null. %s1", InstanceID);
                        }
                        
                    }

                    //  if app is mediahub, set not support moving...
                    if (String.Equals(contentId, "QUAVILOR_SERVICE1"))
                    {
                        MenuOption = SubMenu.None;
                        previewManager.Set(InstanceID, "fixed_position", "true", false);
                    }
                    else
                    {
                        MenuOption = SubMenu.MoveAndRemove;
                        previewManager.Set(InstanceID, "fixed_position", "false", false);
                    }
                }
                FSLogger.Debug("==============> %s1", FSLogger.GetEnumName(MenuOption));
            }
        }

        /// <summary>
        /// Content-status callback: ignores other apps' ids and makes the tile visible at once,
        /// while the full refresh is queued on the event thread.
        /// </summary>
        void IContentStatusListener.OnUpdate(string id)
        {
            FSLogger.Debug("OnUpdate %s1 vs %s2 ", id, InstanceID);

            if (id != InstanceID)
                return;

            using (CheckTime ct = new CheckTime("OnUpdate : " + id + ", InstanceID:"+InstanceID, "OnUpdate"))
            {
                ct.Check();
                Visible = true;
                FSEventManager.Send((FSEventManager.Object obj) =>
                {
                    UpdateAll();
                }, new FSEventManager.Object(null));
            }
        }
        private void CbUpdateAll(FSEventManager.Object obj)
        {
            UpdateAll();
        }

        /// <summary>
        /// CheckMenu runs on a parallel task; any exception it throws is logged and not rethrown.
        /// </summary>
        private void DoAttachMenu(string instanceID)
        {
            FSLogger.Debug("DoAttachMenu : %s1", instanceID);
            FSParallelThread.Task(o =>
            {
                try
                {
                    CheckMenu();
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
                return null;
            },
            null);
        }

        /// <summary>
        /// Runs on the timer's thread. It reads the focused icon path from the shared preview
        /// manager and removes the component through the event thread when the file is absent. A
        /// missing preview value also counts as absent, since isExist stays false.
        /// </summary>
        private void CheckAppInUSB()
        {
            // check app icons are exist by storeid
            PreviewManager prev = new PreviewManager();
            string iconPath = "";
            bool isExist = false;
            if (previewManager.Get(storeID, "focused_icon", ref iconPath))
            {
                FileInfo info = new global::System.IO.FileInfo(iconPath);
                isExist = info.Exists;
            }
            FSLogger.Info("%s1: %s2 --> exist[%s3]", this != null ? storeID : null, iconPath, isExist ? "T" : "F");
            if (!isExist)
            {
                FSLogger.Error("Remove Component %s1 icon path is not exist", this != null ? storeID : null);
                FSEventManager.Send((FSEventManager.Object obj) =>
                {
                    AppListManager appList = new AppListManager();
                    appList.RemoveComponent(ID);
                }, new FSEventManager.Object(null));
            }
        }
    }
}
