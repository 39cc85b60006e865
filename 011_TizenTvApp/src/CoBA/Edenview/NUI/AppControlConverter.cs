/*
 * Turns an incoming app-control request into either an immediate UI action or an
 * AppControlEventArgs for the caller. OnAppControlReceived copies the request's extra data into a
 * string dictionary, then checks keys in a fixed order: RPC port, contentbrowser, switch_page,
 * OnItemClick, focus group, FocusToSystemByKey, MultiScreenLauncher, sync, and finally
 * entry_point. Branches that act on the spot return null, so nothing further happens for that
 * request. Along the way it updates shared CurrentState and FocusPosition statics. SetInReference
 * maps the entry point to a short tag that it writes to a vconf key on a worker thread, and
 * BoostRequestByAppControl asks the platform to boost this process before an item selection is
 * forwarded.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Collections;
using System.Linq;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.Service.ViewPlugin.Page;
using Tizen.TV.Service.CoBA.Common;
using Newtonsoft.Json.Linq;

using Tizen.TV.System;

using Tizen.TV.System.Boost;
using System.Diagnostics;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    public static class AppControlConverter
    {
        /// <summary>
        /// Overwritten on every call, and becomes null when the received control is null.
        /// </summary>
        public static string CallerApplicationId { get; private set; } = null;
        /// <summary>
        /// Holds the last mapped tag; an entry point outside the mapping leaves it unchanged, so
        /// the previous tag is written again.
        /// </summary>
        private static string inReference = "shkey";
        /// <summary>
        /// Previous non-blank entry point, kept so two consecutive "resume" requests can be told
        /// apart from a single one.
        /// </summary>
        private static string beforeInref = "";

        /// <summary>
        /// A null result means the request was handled or dropped here. reply is assigned before
        /// any return, so an early return leaves it false.
        /// </summary>
        public static AppControlEventArgs OnAppControlReceived(AppControlReceivedEventArgs e, out bool reply)
        {
            AppControlEventArgs event_arg = new AppControlEventArgs();
            event_arg.control = new Dictionary<string, string>();
            CallerApplicationId = e.ReceivedAppControl?.CallerApplicationId;

            AppControl.ExtraDataCollection aec = (e.ReceivedAppControl as AppControl)?.ExtraData;
            if (aec != null && aec.Count() > 0)
            {
                foreach (string key in aec.GetKeys())
                {
                    if (key != null)
                    {
                        aec.TryGet(key, out string val);
                        FSLogger.ErrorC(" => %s1, %s2", key, val);
                        event_arg.control.Add(key, val);
                        // Any extra data at all clears PausedWithShow; setting it once per key has
                        // the same effect as setting it once.
                        CurrentState.PausedWithShow = false;
                    }
                }
            }

            reply = false;
            string key_rpcPort = event_arg.control.GetOrDefault<string, string>("__K_RPC_PORT");
            if (!string.IsNullOrEmpty(key_rpcPort))
            {
                Singleton<IPC_Stub>.GetInstance().Initialize();
            }
            else
            {
                // Without an RPC port, the category priority recorded by an earlier switch_page
                // request is cleared.
                FocusPosition.CategoryIdByPriority = null;
            }

            // Any non-empty contentbrowser value returns null, so switch_page, entry_point and the
            // other keys in the same request are ignored. A value other than "1" or "0" does
            // nothing else.
            string key_contentbrowser = event_arg.control.GetOrDefault<string, string>("contentbrowser");
            if (!string.IsNullOrEmpty(key_contentbrowser))
            {
                if (key_contentbrowser == "1")
                {
                    CurrentState.AutoPlayTimeForTV = CurrentState.AutoPlayType.BY_REFERENCE;
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.SET_FOCUS, true);
                }
                else if (key_contentbrowser == "0")
                {
                    // "0" pops the view only while focus is on home, a widget or full screen.
                    if (CurrentState.IsFocused(FocusType.HOME) || CurrentState.IsFocused(FocusType.WIDGET) || CurrentState.IsFocused(FocusType.FULL_SCREEN))
                    {
                        ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.POP_VIEW, null);
                    }
                }
                FSLogger.ErrorC("Done - contentbrowser");
                return null;
            }

            string key_switch_page = event_arg.control.GetOrDefault<string, string>("switch_page");
            if (!string.IsNullOrEmpty(key_switch_page))
            {
                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.SWITCH_PAGE, key_switch_page);
                // switch_page does not return, so later keys in the same request are still
                // processed.
                FocusPosition.CategoryIdByPriority = key_switch_page;

                FSLogger.ErrorC("Done - Switchpage");
            }

            string key_used_in_OnItemClick = event_arg.control.GetOrDefault<string, string>("OnItemClick");
            // The value is a tile id. If no tile or entity is found, nothing is sent, but null is
            // still returned.
            if (!string.IsNullOrEmpty(key_used_in_OnItemClick))
            {
                FSLogger.ErrorC("Start - OnItemClick[%s1]", key_used_in_OnItemClick);
                Tile focusedTile = NewPageModel.GetInstance().GetTile(key_used_in_OnItemClick);
                // The type test doubles as the null check on the tile.
                if (focusedTile is Tile && NewPageModel.GetInstance().GetEntity(focusedTile) is Entity focusedEntity)
                {
                    // The boost request comes before parsing, and its failures are logged and
                    // swallowed, so the selection still proceeds.
                    BoostRequestByAppControl();

                    FSLogger.ErrorC("Find - OnItemClick[%s1]", focusedTile.ID);
                    // A null or empty UIJson skips the selection send. JObject.Parse throws on a
                    // malformed UIJson, and nothing in this method catches it.
                    string uiJson = focusedEntity.CurrentElement?.UIJson;
                    JObject jsonData = string.IsNullOrEmpty(uiJson) ? null : JObject.Parse(uiJson);
                    if (jsonData != null)
                    {
                        // Entity.UID should not be used for IPC.
                        string uidFile = jsonData["UID"]?.ToString();
                        string deliveredID = jsonData["bp_id"]?.ToString();
                        // A missing key gives 0, and a non-integer value makes int.Parse throw.
                        // For example, 300 tries the socket first and falls back to IPC when
                        // SendOnSelected returns false; 0, a negative value or an absent key goes
                        // straight to IPC.
                        int loadingTime = jsonData["select_loading_time"] == null
                            ? 0
                            : int.Parse(jsonData["select_loading_time"].ToString(), CultureInfo.InvariantCulture);
                        if (loadingTime > 0)
                        {
                            if (!Singleton<SocketClient>.GetInstance().SendOnSelected(uidFile, deliveredID, focusedTile.ID))
                            {
                                FSLogger.ErrorC("Failed to send event by socket. Try IPC (%s1, %s2)", uidFile, deliveredID);
                                Singleton<IPCManager>.GetInstance().SendOnSelected(uidFile, deliveredID, focusedTile.ID);
                            }
                            else
                            {
                                FSLogger.DebugC("Succeeded to send event by socket. (%s1, %s2)", uidFile, deliveredID);
                            }
                        }
                        else
                        {
                            Singleton<IPCManager>.GetInstance().SendOnSelected(uidFile, deliveredID, focusedTile.ID);
                        }
                    }
                }
                FSLogger.ErrorC("Done - OnItemClick");
                return null;
            }

            string key_used_in_to_focus_group = event_arg.control.GetOrDefault<string, string>("__COBA_REQUEST_FOCUS_GROUPTAG__");
            // Returns only when the tile exists and the window is focused; otherwise the request
            // falls through to the later keys.
            if (!string.IsNullOrEmpty(key_used_in_to_focus_group))
            {
                Tile focusedTile = NewPageModel.GetInstance().GetTile(key_used_in_to_focus_group);
                if (null != focusedTile && CurrentState.WindowFocused)
                {
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.SET_FOCUS, new ViewEventArgs(false, key_used_in_to_focus_group));
                    return null;
                }
            }

            string key_focus_to_system = event_arg.control.GetOrDefault<string, string>("FocusToSystemByKey");
            if (!string.IsNullOrEmpty(key_focus_to_system))
            {
                string focusTileId = event_arg.control.GetOrDefault<string, string>("FocusTileID");
                FSLogger.InfoC("key event : %s1 tile id:%s2 window f:%s3", key_focus_to_system, focusTileId, CurrentState.WindowFocused ? "T" : "F");
                // When the window is unfocused, the args go back with the received control, but
                // CallerAppId is left unset because the entry_point handling is skipped.
                if (CurrentState.WindowFocused)
                {
                    ViewEventHandler.GetInstance().SendViewEvent(
                        ViewEvent.RESET_FOCUS,
                        new ViewEventArgs(key_focus_to_system, focusTileId));
                    FSLogger.ErrorC("Done - OnKeyEvent");
                    return null;
                }

                event_arg.receivedApp = e.ReceivedAppControl;
                return event_arg;
            }

            string key_MulitiScreenLauncher = event_arg.control.GetOrDefault<string, string>("MultiScreenLauncher");
            if (!string.IsNullOrEmpty(key_MulitiScreenLauncher))
            {
                switch (key_MulitiScreenLauncher)
                {
                    case "Show":
                        // When the view is not yet shown, it opens in multi-screen mode and the
                        // args are returned without CallerAppId. "Hide", "Init" and any other
                        // value fall through to the sync and entry_point handling.
                        if (CurrentState.Shown)
                        {
                            ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.APP_CONTROL, null);
                            FSLogger.ErrorC("Done - MultiScreenLauncher");
                            return null;
                        }
                        else
                        {
                            Singleton.Resolve<ViewController>()?.HandlePartialKey("multiScreenlauncher", ShowMode.MULTI_SCREEN);
                            KeyRegistrant.GetInstance().RegisterExitKey();
                        }

                        return event_arg;

                    case "Hide":
                        break;

                    case "Init":
                        break;
                }
            }

            string key_sync = event_arg.control.GetOrDefault<string, string>("sync");
            // Only the exact string "true" sets reply; "True" or "1" does not.
            if (key_sync == "true")
            {
                reply = true;
            }

            string key_entry = event_arg.control.GetOrDefault<string, string>("entry_point");
            // This runs before the switch, so the entry tag is written even when a case below
            // returns null.
            SetInReference(key_entry);
            // IsColdBoot is reset on every request that reaches this point and is set true only
            // for "booting" and "cold_booting".
            CurrentState.IsColdBoot = false;
            switch (key_entry)
            {
                case "booting":
                case "cold_booting":
                    CurrentState.IsColdBoot = true;
                    break;
                case "no_sign_popup":
                case "source_key":
                case "quicksetting_key":
                    // While already shown, these entry points drop the request; otherwise they
                    // open the partial menu.
                    if (CurrentState.Shown)
                    {
                        return null;
                    }

                    Singleton.Resolve<ViewController>()?.HandlePartialKey(key_entry, ShowMode.PARTIAL_MENU);
                    KeyRegistrant.GetInstance().RegisterExitKey();
                    break;

                case "androidmenu_key":
                    if (CurrentState.Shown)
                    {
                        // While shown but unfocused, the request is dropped; while focused, the
                        // view stack is popped toward the setting tile.
                        if (!CurrentState.WindowFocused)
                        {
                            return null;
                        }

                        ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.POP_VIEW, GUIDef.SETTING_TILE_ID);
                    }
                    else
                    {
                        Singleton.Resolve<ViewController>()?.HandlePartialKey(key_entry, ShowMode.PARTIAL_MENU);
                        KeyRegistrant.GetInstance().RegisterExitKey();
                    }

                    break;

                case "multiview_key":
                    // With multiview support, an already shown view gets APP_CONTROL and the args
                    // are still returned. Without support, a shown view drops the request, and a
                    // hidden one continues normally.
                    if (GUIDef.IsMultiViewSupport)
                    {
                        if (CurrentState.Shown)
                        {
                            ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.APP_CONTROL, false);
                            FSLogger.ErrorC("Done - MultiScreenLauncher");
                        }
                        else
                        {
                            Singleton.Resolve<ViewController>()?.HandlePartialKey(key_entry, ShowMode.MULTI_SCREEN);
                            KeyRegistrant.GetInstance().RegisterExitKey();
                        }
                    }
                    else
                    {
                        if (CurrentState.Shown)
                        {
                            return null;
                        }
                    }
                    break;
            }

            // The values here do not appear in the first switch, so at most one of the two
            // switches acts on a request.
            switch (key_entry)
            {
                case "settings":
                    CurrentState.CurrentMode = ShowMode.PARTIAL_MENU;
                    CurrentState.CurrentShowState = "partial_menu";
                    KeyRegistrant.GetInstance().RegisterExitKey();
                    break;

                case "smarthub_key":
                    // The show state becomes "full" unless this is not an Android TV and
                    // recent-app mode is ON.
                    if (GUIDef.ANDROID_TV_FLAG || CurrentState.ShownWithRecentApp != RecentAppSupportType.ON)
                    {
                        CurrentState.CurrentShowState = "full";
                    }

                    if (CurrentState.Shown)
                    {
                        // focus_to_page is honoured only when the view is already shown.
                        string key_focus_to_page = event_arg.control.GetOrDefault<string, string>("focus_to_page");
                        if (key_focus_to_page == "true")
                        {
                            ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.SET_FOCUS, true);
                        }
                    }

                    break;
            }

            if (aec != null)
            {
                // The previous app may arrive as a collection, whose first element is used (null
                // if it is empty), or as a single string. A failed read or a missing key falls
                // back to the sender's id. With no extra data, CallerAppId stays unset.
                if (aec.IsCollection("__TVCONTEXT_PREV_APP__"))
                {
                    if (aec.TryGet("__TVCONTEXT_PREV_APP__", out IEnumerable<string> prevappList))
                    {
                        event_arg.CallerAppId = prevappList.FirstOrDefault();
                    }
                    else
                    {
                        event_arg.CallerAppId = e.ReceivedAppControl.CallerApplicationId;
                    }
                }
                else
                {
                    try
                    {
                        // The catch below relies on Get throwing KeyNotFoundException when the key
                        // is absent.
                        event_arg.CallerAppId = aec.Get<string>("__TVCONTEXT_PREV_APP__");
                    }
                    catch (KeyNotFoundException)
                    {
                        event_arg.CallerAppId = e.ReceivedAppControl.CallerApplicationId;
                    }
                }
            }

            event_arg.receivedApp = e.ReceivedAppControl;
            return event_arg;
        }

        internal static void SetInReference(string str)
        {
            // A blank entry point changes no state and writes nothing.
            if (string.IsNullOrWhiteSpace(str))
            {
                return;
            }

            FSLogger.DebugC("before:%s1 / now:%s2", beforeInref, str);
            switch (str)
            {
                case "booting":
                case "cold_booting":
                    inReference = "astart";
                    break;
                case "smarthub_key":
                    inReference = "shkey";
                    break;
                case "source_key":
                    inReference = "srckey";
                    break;
                case "exit_key":
                    inReference = "exkey";
                    break;
                case "androidmenu_key":
                    inReference = "amkey";
                    break;
                case "quicksetting_key":
                    inReference = "qskey";
                    break;
                case "settings":
                    inReference = "stbixby";
                    break;
                case "no_sign_popup":
                    inReference = "nosig";
                    break;
            }
            // For example, the first "resume" keeps the prior tag, because "resume" is not mapped
            // above, and a second consecutive "resume" yields "rtkey".
            if (beforeInref == "resume" && str == "resume")
            {
                inReference = "rtkey";
            }
            beforeInref = str;

            // The lambda reads inReference when it runs, not when it is queued, so a later call
            // that changes the field first causes its value to be written.
            WorkerTask task = (o) =>
            {
                Vconf.SetString("memory/eden/home_entrypoint", inReference);
                return null;
            };
            FSParallelThread.Task(task, null, false, 5000);
        }
        /// <summary>
        /// Created lazily on the first request and reused afterwards.
        /// </summary>
        static Boost boost = null;
        public static void BoostRequestByAppControl()
        {
            try
            {
                if (boost == null)
                {
                    boost = new Boost();
                }

                using (var p = Process.GetCurrentProcess())
                {
                    int pid = p.Id;
                    FSLogger.InfoC("Request boosting for Pid(%d1)", pid);

                    BoostCsfsInfo csfsInfo = new BoostCsfsInfo();
                    csfsInfo.parent.frameworkType = BoostTypeFramework.CSFS;
                    csfsInfo.csfsEvent = BoostCsfsEvent.APP_CONTROL;
                    csfsInfo.boostingTimeMs = 0;
                    boost.BoostRequestByPid(pid, out csfsInfo);
                }
            }
            catch (Exception e)
            {
                // Errors are logged only, and the caller carries on as if the boost had been
                // requested.
                FSLogger.Exception(e);
            }
        }
    }
}
