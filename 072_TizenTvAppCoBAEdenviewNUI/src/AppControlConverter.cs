/*
 * Turns a received app control into an AppControlEventArgs by copying its extra data into a string
 * dictionary. It then checks a fixed sequence of keys, and each key may send a view event and end
 * processing early by returning null. Order matters: a non-empty "contentbrowser" always returns
 * null, while the focus-group and "FocusToSystemByKey" keys return early only when their
 * view-state conditions hold. Requests that get past these checks set the reply flag from "sync",
 * update cold-boot state, show mode and key registrations from "entry_point", and record the
 * caller app id. IsSupportedRecentApp checks app ids against a fixed exclusion list.
 */
using System;
using System.Collections.Generic;
using Tizen.Applications;
using Tizen.TV.Service.ViewPlugin.Page;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using System.Linq;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    static class AppControlConverter
    {
        /// <summary>
        /// App ids that IsSupportedRecentApp rejects; matching is an exact, case-sensitive string
        /// comparison.
        /// </summary>
        internal static readonly List<string> UnSupportedRecentAppList = new List<string>() {
            "org.tizen.wizard",
            "com.quavilor.tv.csfs",
            "com.quavilor.tv.multiscreen",
            "org.tizen.tv-viewer"
        };

        /// <summary>
        /// Returns null when the request is fully handled here as a view event; otherwise returns
        /// the filled args for the caller to act on.
        /// </summary>
        internal static AppControlEventArgs OnAppControlReceived(AppControlReceivedEventArgs e, out bool reply)
        {
            AppControlEventArgs appControlEvent = new AppControlEventArgs
            {
                control = new Dictionary<String, String>()
            };

            // A null received control gives a null bundle, so the dictionary stays empty and every
            // key check below falls through to its default path.
            var appCo = ((AppControl)e.ReceivedAppControl)?.ExtraData;
            if (appCo != null && appCo.Count() > 0)
            {
                foreach (var key in appCo.GetKeys())
                {
                    if (null != key)
                    {
                        string val;
                        appCo.TryGet(key, out val);
                        FSLogger.Error(" => " + key + ", " + val);
                        appControlEvent.control.Add(key, val);
                        // Runs on each loop pass, so a single non-null key is enough to clear
                        // PausedWithShow.
                        CurrentState.PausedWithShow = false;
                    }
                }
            }
            // Set before any early return, so reply stays false on every return path except one
            // that reaches the "sync" check.
            reply = false;

            String value = appControlEvent.control.GetOrDefault("contentbrowser", (String)null);
            if (!string.IsNullOrEmpty(value))
            {
                // "1" shows the launch-app view; "0" returns home only when the sidebar or page
                // has focus; any other non-empty value is consumed with no action.
                if (value == "1")
                {
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.DisplayLaunchApp, true);
                }
                else if (value == "0" && (CurrentState.IsFocused(FocusType.SideBar) || CurrentState.IsFocused(FocusType.Page)))
                {
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.DisplayHome);
                }
                FSLogger.Error("Done - contentbrowser");
                return null;
            }

            // Unlike "contentbrowser", this key does not return, so the checks below still run.
            value = appControlEvent.control.GetOrDefault("switch_page", (String)null);
            if (!string.IsNullOrEmpty(value))
            {
                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.SwitchSelectedPage, value);
                FSLogger.Error("Done - Switchpage");
            }

            value = appControlEvent.control.GetOrDefault("__COBA_REQUEST_FOCUS_GROUPTAG__", (String)null);
            if (!string.IsNullOrEmpty(value))
            {
                PreviewManager manager = new PreviewManager();
                // If the preview lookup gives no "ComponentID", tileId stays empty, the focus
                // request is skipped and processing continues.
                string tileId = "";
                manager.Get(value, "ComponentID", ref tileId);
                if (!string.IsNullOrEmpty(tileId))
                {
                    Tile tile = PageModel.GetInstance().GetTile(tileId);
                    // Because of operator precedence, a displayed external page alone is enough,
                    // even when the tile is unknown or the window is unfocused.
                    if ((tile != null && CurrentState.WindowFocused) || CurrentState.ExternalPageDisplayed)
                    {
                        ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.DisplayLaunchApp, new ViewEventArgs(false, tileId));
                        return null;
                    }
                }
            }

            var key_event = appControlEvent.control.GetOrDefault("FocusToSystemByKey", (String)null);
            if (!string.IsNullOrEmpty(key_event))
            {
                var focusTileId = appControlEvent.control.GetOrDefault("FocusTileID", (String)null);
                FSLogger.Info(string.Format("key event : {0} tile id:{1} window f:{2}", key_event, focusTileId, CurrentState.WindowFocused));
                if (CurrentState.WindowFocused)
                {
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.OnKeyEvent, new ViewEventArgs(key_event, focusTileId));
                    FSLogger.Error("Done - OnKeyEvent");
                    return null;
                }
                else
                {
                    // Without window focus, the key is not sent; the args are returned without the
                    // sync, entry_point or caller-id handling below.
                    appControlEvent.receivedApp = e.ReceivedAppControl;
                    return appControlEvent;
                }
            }

            value = appControlEvent.control.GetOrDefault("sync", (String)null);
            if (value == "true")
            {
                reply = true;
            }

            value = appControlEvent.control.GetOrDefault("entry_point", (String)null);
            // Reset on every call, so only the booting entry points mark a cold boot:
            // "cold_booting" gives true, "settings" gives false.
            CurrentState.IsColdBoot = false;
            switch (value)
            {
                case "booting":
                case "cold_booting":
                    CurrentState.IsColdBoot = true;

                    KeyRegistrant.GetInstance().RegisterMultiViewKey();
                    break;
                // Partial-menu entry points pass the key to ViewController when one is registered,
                // switch to partial-menu mode, and register the exit key in place of the multiview
                // key.
                case "multiview_key":
                case "no_sign_popup":
                case "settings":
                case "source_key":
                case "androidmenu_key":
                    Singleton.Resolve<ViewController>()?.HandlePartialKey(value);

                    CurrentState.CurrentMode = ShowMode.PartialMenu;
                    CurrentState.CurrentShowState = "partial_menu";

                    KeyRegistrant.GetInstance().RegisterExitKey();
                    KeyRegistrant.GetInstance().UnregisterMultiViewKey();
                    break;
                case "smarthub_key":
                    // While an external page is displayed, the show state is left as it was.
                    if(!CurrentState.ExternalPageDisplayed)
                    {
                        CurrentState.CurrentShowState = "full";
                    }
                    KeyRegistrant.GetInstance().RegisterMultiViewKey();
                    break;
                // An absent "entry_point" gives null, which also lands here.
                default:
                    KeyRegistrant.GetInstance().RegisterMultiViewKey();
                    break;
            }

            var currendFullScreenAppId = Tizen.TV.Application.AppContextExtension.GetFullscreenApplicationId();
            // Reset to NotSet on each request; the fullscreen app id above is only logged.
            CurrentState.ShownWithRecentApp = RecentAppSupportType.NotSet;

            FSLogger.Error($"CurrentFullScreenAppID: {currendFullScreenAppId} ShownWithRecentApp: {CurrentState.ShownWithRecentApp}");

            // With no extra data at all, CallerAppId is left unset.
            if (appCo != null)
            {
                // The previous-app extra may be a string collection or a single string; for a
                // collection, the first element is used, which is null if the collection is empty.
                if (appCo.IsCollection("__TVCONTEXT_PREV_APP__"))
                {
                    IEnumerable<string> prevApp;
                    if (appCo.TryGet("__TVCONTEXT_PREV_APP__", out prevApp))
                    {
                        appControlEvent.CallerAppId = prevApp.FirstOrDefault();
                    }
                    else
                    {
                        appControlEvent.CallerAppId = e.ReceivedAppControl.CallerApplicationId;
                    }
                }
                else
                {
                    // Only KeyNotFoundException falls back to the caller id; any other exception
                    // from Get propagates.
                    try
                    {
                        appControlEvent.CallerAppId = appCo.Get<string>("__TVCONTEXT_PREV_APP__");
                    }
                    catch (KeyNotFoundException)
                    {
                        appControlEvent.CallerAppId = e.ReceivedAppControl.CallerApplicationId;
                    }
                }
            }
            appControlEvent.receivedApp = e.ReceivedAppControl;

            return appControlEvent;
        }

        internal static bool IsSupportedRecentApp(string appId)
        {
            // Null or empty ids count as unsupported; every other id is supported unless it is in
            // the list.
            if (string.IsNullOrEmpty(appId))
                return false;

            return !UnSupportedRecentAppList.Contains(appId);
        }
    }
}
