/*
 * Decides where focus lands when the view is shown by trying focus handlers in a fixed order,
 * where the first one to return true wins and the rest are skipped. With no app-control data, a
 * preset priority category is tried and then the last-focus path. With app-control data, the
 * handlers look at keys such as appId, entry_point, switch_page and the caller app id. Most
 * handlers act by sending MoveFocus, SetFocus or Floating events through the ViewEventHandler
 * singleton. The two static fields are shared state that persists between shows.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.Service.ViewPlugin.Page;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    internal static class FocusPosition
    {
        /// <summary>
        /// Read only in the recent-app branch of SetFocusOnLastFocus, where it decides whether a
        /// partial show is promoted to full; it is not assigned anywhere in this class.
        /// </summary>
        internal static Tile LastFocusComponent;
        /// <summary>
        /// Shared between shows. It can be set before a show, or filled lazily by
        /// SetFocusByPriority, which clears it after every attempt, so each value is used once.
        /// </summary>
        internal static string CategoryIdByPriority;

        internal static void SetFocusOnShow()
        {
            using (new CheckTime())
            {
                var arg = GUIDef.ArgsAppControl;
                if (GUIDef.ArgsAppControl == null || GUIDef.ArgsAppControl.control == null)
                {
                    // A preset category takes precedence over last focus. When it is non-empty,
                    // SetFocusByPriority sends the events and returns true, so the method stops
                    // here.
                    if (!string.IsNullOrEmpty(CategoryIdByPriority))
                    {
                        if (SetFocusByPriority())
                        {
                            return;
                        }
                    }

                    // SetFocusOnLastFocus returns true on every path, so the error log and
                    // fallback below are reached only from the app-control branch.
                    if (SetFocusOnLastFocus()) return;
                }
                else
                {
                    // Order matters: an earlier match hides later ones. For example, a control
                    // that carries appId and entry_point "settings" moves focus here and never
                    // reaches SetFocusOnSetting.
                    if (SetFocusOnMovingTile(GUIDef.ArgsAppControl)) return;
                    if (SetFocusOnComponentViaAppControlData(GUIDef.ArgsAppControl)) return;
                    if (SetFocusByExit(GUIDef.ArgsAppControl)) return;
                    if (SetFocusBySettingKeys(GUIDef.ArgsAppControl, true)) return;
                    if (SetFocusOnCurrentSource(GUIDef.ArgsAppControl, true)) return;
                    if (SetFocusByMultiViewKey(GUIDef.ArgsAppControl, true)) return;
                    if (SetFocusOnSetting(GUIDef.ArgsAppControl, true)) return;
                    if (SetFocusOnBixby(GUIDef.ArgsAppControl)) return;
                    if (SetFocusBySwitchPage(GUIDef.ArgsAppControl)) return;
                    if (SetFocusByPriority()) return;
                }

                FSLogger.ErrorC("Set Focus Componet does not exist");
                SetDefaultFocus();
            }
        }

        private static bool SetFocusOnMovingTile(AppControlEventArgs arg)
        {
            using (new CheckTime())
            {
                // Claims the show when appId is non-empty, or when addSource is exactly "true".
                // The check is case-sensitive, so "True" falls through and returns false.
                var appId = arg.control.GetOrDefault("appId", (string)null);
                if (string.IsNullOrEmpty(appId))
                {
                    var addSource = arg.control.GetOrDefault("addSource", (string)null);
                    if (string.IsNullOrEmpty(addSource) || addSource != "true") return false;
                }

                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.MoveFocus, true);
                return true;
            }
        }

        private static void SetDefaultFocus()
        {
            FSLogger.DebugC("");
        }

        private static bool SetFocusOnComponentViaAppControlData(AppControlEventArgs arg)
        {
            // Explicit focus requests are honoured only when a caller app id is present.
            if (string.IsNullOrEmpty(arg.CallerAppId))
            {
                FSLogger.DebugC("No callerAppID");
                return false;
            }

            // The component id key is tried first. The group tag is tried only if that fails, and
            // it goes through the same tile lookup, so it works only when the tag is itself a tile
            // id the page model knows.
            var componentId = arg.control.GetOrDefault("__COBA_REQUEST_FOCUS_ON__", (string)null);
            if (SetFocusToTileUsingID(componentId)) return true;

            var groupTag = arg.control.GetOrDefault("__COBA_REQUEST_FOCUS_GROUPTAG__", (string)null);
            if (!string.IsNullOrEmpty(groupTag))
            {
                if (SetFocusToTileUsingID(groupTag))
                    return true;
            }

            return false;
        }

        private static bool SetFocusToTileUsingID(string componentId)
        {
            if (!string.IsNullOrEmpty(componentId))
            {
                // A MoveFocus event is sent only for an id that resolves to a tile, so unknown ids
                // let the chain continue.
                var focusTile = NewPageModel.GetInstance().GetTile(componentId, null);
                if (focusTile != null)
                {
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.MoveFocus, new ViewEventArgs(false, componentId));

                    return true;
                }
            }

            return false;
        }

        private static bool SetFocusOnLastFocus()
        {
            // With no selected page tile, focus goes to the sidebar's default target and the
            // method returns without sending MoveFocus.
            if (string.IsNullOrWhiteSpace(CurrentStateManager.SelectedPageTile?.ID))
            {
                FSLogger.InfoC("switch page");
                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.SetFocus,
                    Singleton<PresentationData>.GetInstance().GetSidebarDefaultFocus());
                return true;
            }

            // When the sidebar already has focus, focus is set to the selected page tile.
            // Execution still falls through to the MoveFocus event below.
            if (CurrentState.IsFocused(FocusType.Sidebar))
            {
                FSLogger.InfoC("switch page");
                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.SetFocus,
                    CurrentStateManager.SelectedPageTile?.ID);
            }

            else if (CurrentState.ShownWithRecentApp == RecentAppSupportType.Selected)
            {
                // After a recent-app launch, a partial show is promoted to full unless the last
                // focus is the recent PIG tile or is unknown.
                if (LastFocusComponent != null && LastFocusComponent.ID != "s/livetv.recent_pig@Recent" &&
                    CurrentState.CurrentShowState == "partial")
                {
                    FSLogger.InfoC("LastFocusComponent[%s1]", LastFocusComponent.ID);
                    CurrentState.CurrentShowState = "full";
                }
            }

            ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.MoveFocus, false);
            FSLogger.DebugC("SetFocusOnLastFocus");
            return true;
        }

        private static bool SetFocusByExit(AppControlEventArgs arg)
        {
            // Only the exact value "exit_key" matches. It reuses the last-focus logic, which
            // always reports success.
            var entry_point = arg.control.GetOrDefault("entry_point", (string)null);
            if (string.IsNullOrEmpty(entry_point) || entry_point != "exit_key")
            {
                return false;
            }

            FSLogger.DebugC("ByExit");
            return SetFocusOnLastFocus();
        }

        private static bool SetFocusBySettingKeys(AppControlEventArgs arg, bool checkEntryPoint)
        {
            // Every caller passes true, so the false branch is not reached from this class.
            if (checkEntryPoint)
            {
                var entry_point = arg.control.GetOrDefault("entry_point", (string)null);
                FSLogger.DebugC("entry_point = %s1", entry_point);
                if (string.IsNullOrEmpty(entry_point) ||
                    (entry_point != "androidmenu_key" && entry_point != "quicksetting_key"))
                {
                    return false;
                }

                // The result is whatever SendViewEvent returns, so a false there lets the chain
                // continue to the next handler.
                return ViewEventHandler.GetInstance()
                    .SendViewEvent(ViewEvent.Floating, new ViewEventArgs(entry_point, null));
            }
            else
            {
                return false;
            }
        }

        private static bool SetFocusOnCurrentSource(AppControlEventArgs arg, bool checkEntryPoint)
        {
            FSLogger.DebugC("checkEntryPoint: %s1", checkEntryPoint ? "T" : "F");
            // FocusToSystemByKey wins over the entry_point check and ignores checkEntryPoint.
            // FocusTileID may be absent, in which case null is passed in the event.
            var focusSystemByKey = arg.control.GetOrDefault("FocusToSystemByKey", (string)null);
            if (!string.IsNullOrEmpty(focusSystemByKey))
            {
                var tileId = arg.control.GetOrDefault("FocusTileID", (string)null);
                FSLogger.ErrorC("tile id : %s1", tileId);
                ViewEventHandler.GetInstance()
                    .SendViewEvent(ViewEvent.Floating, new ViewEventArgs(focusSystemByKey, tileId));

                return true;
            }

            if (checkEntryPoint)
            {
                var entry_point = arg.control.GetOrDefault("entry_point", (string)null);
                // Matches "source_key" or "no_sign_popup". The entry point itself becomes the
                // Floating event's first argument.
                if (string.IsNullOrEmpty(entry_point) ||
                    (entry_point != "source_key" && entry_point != "no_sign_popup"))
                {
                    return false;
                }

                return ViewEventHandler.GetInstance()
                    .SendViewEvent(ViewEvent.Floating, new ViewEventArgs(entry_point, null));
            }
            else
            {
                return false;
            }
        }

        private static bool SetFocusByMultiViewKey(AppControlEventArgs arg, bool checkEntryPoint)
        {
            FSLogger.DebugC("checkEntryPoint: %s1", checkEntryPoint ? "T" : "F");
            if (checkEntryPoint)
            {
                var entry_point = arg.control.GetOrDefault("entry_point", (string)null);
                // Only the exact value "multiview_key" triggers the Floating event.
                if (string.IsNullOrEmpty(entry_point) || entry_point != "multiview_key")
                {
                    return false;
                }

                return ViewEventHandler.GetInstance()
                    .SendViewEvent(ViewEvent.Floating, new ViewEventArgs(entry_point, null));
            }
            else
            {
                return false;
            }
        }

        private static bool SetFocusOnSetting(AppControlEventArgs arg, bool checkEntryPoint)
        {
            FSLogger.DebugC("checkEntryPoint: %s1", checkEntryPoint ? "T" : "F");
            if (checkEntryPoint)
            {
                var entry_point = arg.control.GetOrDefault("entry_point", (string)null);
                // Only the exact value "settings" matches. It is checked after the source and
                // multi-view keys, so an earlier match takes precedence.
                if (string.IsNullOrEmpty(entry_point) || entry_point != "settings")
                {
                    return false;
                }

                return ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.Floating,
                    new ViewEventArgs(entry_point, null));
            }
            else
            {
                return false;
            }
        }

        private static bool SetFocusOnBixby(AppControlEventArgs arg)
        {
            // Applies only to these two caller app ids. Any other caller returns false
            // immediately.
            if (arg.CallerAppId != "org.tizen.voice-client" && arg.CallerAppId != "org.example.bixby_client_emulator")
            {
                return false;
            }

            // The target component id is read from the Vdb store, not from the app-control data,
            // and a null or empty value yields false.
            var setFocusCompID = Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.SetFocusCompID);
            FSLogger.DebugC("SetFocusCompID: %s1", setFocusCompID);

            if (setFocusCompID == null || setFocusCompID == "")
            {
                return false;
            }
            else
            {
                Component component = null;
                if (component == null)
                {
                    FSLogger.DebugC("%s1 does not exist", setFocusCompID);
                    return false;
                }

                SetFocus(component);
                Singleton<Vdb>.GetInstance().Set(Vdb.StringKey.SetFocusCompID, "");
                FSLogger.DebugC("SetFocusOnBixby !!!");
                return true;
            }
        }

        private static bool SetFocusBySwitchPage(AppControlEventArgs arg)
        {
            var returnSuccess = false;
            using (new CheckTime())
            {
                // A non-empty switch_page counts as handled without sending any event. This stops
                // the chain before SetFocusByPriority, so no priority focus or fallback is
                // applied.
                var switchPage = arg.control.GetOrDefault("switch_page", (string)null);
                FSLogger.DebugC("switchPage %s1", switchPage);
                if (!string.IsNullOrEmpty(switchPage))
                {
                    FSLogger.ErrorC("Done - Switchpage");
                    returnSuccess = true;
                }
            }

            return returnSuccess;
        }

        private static bool SetFocusByPriority()
        {
            var returnSuccess = false;
            using (new CheckTime())
            {
                // When no category is preset, the root is refreshed via UpdateRoot before it is
                // read from FullViewModel. The priority child is then looked up, and the result
                // may be null.
                if (string.IsNullOrEmpty(CategoryIdByPriority))
                {
                    Singleton<PresentationData>.GetInstance().UpdateRoot();
                    var root = Singleton.Resolve<FullViewModel>()?.GetRoot();
                    var child = NewPageModel.GetInstance().FindFocusPriorityChild(root);
                    CategoryIdByPriority = child?.ID;
                }

                if (!string.IsNullOrEmpty(CategoryIdByPriority))
                {
                    // SetFocus names the target first, and MoveFocus then moves to it. The same
                    // pair is sent whether the id was preset or computed.
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.SetFocus, CategoryIdByPriority);
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.MoveFocus, true);
                    returnSuccess = true;
                }

                // The field is cleared whether or not focus was set, so the next show either uses
                // a fresh preset or recomputes from the root.
                CategoryIdByPriority = null;
            }

            return returnSuccess;
        }

        private static void SetFocus(Component component)
        {
            FSLogger.DebugC("Node: %s1", component.Node?.ToString());
            FSLogger.DebugC("ID: %s1", component.ID);
            // Focus is set directly through the BPI layer using the component's node, not through
            // a view event.
            BPIFactory.GetInstance().SetFocus(component.Node);
        }
    }
}
