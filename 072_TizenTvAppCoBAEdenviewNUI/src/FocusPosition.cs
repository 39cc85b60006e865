/*
 * Decides where focus lands when the view is shown. Control mostly passes by sending ViewEvents
 * rather than by moving focus directly. SetFocusOnShow reads the stored app-control JSON and picks
 * one of two paths. With no usable data it treats the show as a relaunch or page switch: it tries
 * the priority category, then the last focus. Otherwise it runs an ordered chain of launch
 * handlers, each keyed on fields of the control dictionary, and stops at the first one that
 * returns true. CategoryIdByPriority is shared state that SetFocusByPriority consumes and clears.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Common;

using Tizen.NUI.BaseComponents;

using Tizen.TV.Service.ViewPlugin.Page;

using Tizen.TV.UIFW.UIConfig;


namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    internal static class FocusPosition
    {
        internal static Tile LastFocusComponent;

        /// <summary>
        /// Category to focus by priority. It can be set before showing, or filled from PageModel
        /// inside SetFocusByPriority. Either way it is cleared after one use.
        /// </summary>
        internal static string CategoryIdByPriority;

        internal static void SetFocusOnShow()
        {
            /////Purpose:
            ////1. to focus the Right Component
            /////case1:ViewMode(op2 or op3)'s Page--Focus    to top4 tile----Center or first Tile
            /////case2: Switch Page--Focus    to Tile----LastFocus

            using (var watch = new CheckTime())
            {
                AppControlEventArgs arg = null;

                // Stored app-control data as a JSON object of string pairs. Null means the show is
                // not a launch with control data.
                var control = Vdb.GetInstance().Data(Vdb.StringKey.AppData);

                if(control!=null)
                {
                    try
                    {
                        arg = new AppControlEventArgs()
                        {
                            control = JsonConvert.DeserializeObject<Dictionary<string,string>>(control),
                            CallerAppId = Vdb.GetInstance().Data(Vdb.StringKey.CallerAppID)
                        };
                    }
                    catch (JsonException e)
                    {
                        FSLogger.Error("app control data parse failed: " + e.Message);
                        arg = null;
                    }
                }
                

                // SetFocusOnLastFocus always returns true, so this path always ends inside this
                // block. The error log and default handling below are reached only when every
                // launch handler declines.
                if( arg == null || arg.control  == null ) //// RELAUNCH / Switch PAGE
                {
                    if (!string.IsNullOrEmpty( CategoryIdByPriority))
                    {
                        if (SetFocusByPriority()) //top1
                        {
                            return;
                        }
                    }

                    // 공통 처리 
                    if (SetFocusOnLastFocus()) //top2
                    {
                        return;
                    }
                }
                else  //// Launch
                {
                    // The order of this chain is the priority. For example, a control carrying
                    // both appId and entry_point "exit_key" is handled by SetFocusOnMovingTile,
                    // and the exit handler never runs.
                    if (SetFocusOnMovingTile(arg)) //top1
                    {
                        return;
                    }

                    if (SetFocusOnComponentViaAppControlData(arg)) //top2
                    {
                        return;
                    }


                    if (SetFocusByExit(arg)) //top3
                    {
                        return;
                    }



                    if (SetFocusByAndriodMenuKey(arg, true)) //top4
                    {
                        return;
                    }



                    if (SetFocusOnCurrentSource(arg, true)) //top5
                    {
                        return;
                    }



                    if (SetFocusByMultiViewKey(arg, true))//top6
                    {
                        return;
                    }



                    if (SetFocusOnSetting(arg, true)) //top7
                    {
                        return;
                    }

                    if(SetFocusOnBixby(arg)) //top8
                    {
                        return;
                    }

                    
                    // switch_page only stops the chain and sends no event itself. This keeps the
                    // priority category below from overriding the page switch.
                    if (SetFocusBySwitchPage(arg))
                    {
                        return;
                    }
                    
                    if (SetFocusByPriority()) //top9
                    {
                        ///// 기본 FocusPosition 기준

                        return;
                    }
                }

                FSLogger.Error("Set Focus Componet does not exist");

                SetDefaultFocus();

                // Releases the parsed dictionary once no handler has taken it.
                if (arg != null)
                {
                    arg.control?.Clear();
                    arg = null;
                }

            }
        }

        /// <summary>
        /// Applies when the control has an appId, or has addSource exactly "true". A launch with
        /// neither falls through to the next handler.
        /// </summary>
        private static bool SetFocusOnMovingTile(AppControlEventArgs arg)
        {
            using (var watch = new CheckTime())
            {
                var appId = arg.control.GetOrDefault("appId");
                if(string.IsNullOrEmpty(appId))
                {
                    var addSource = arg.control.GetOrDefault("addSource");
                    if( string.IsNullOrEmpty(addSource) || addSource != "true" )
                    {
                        return false;
                    }
                }

                // Sends a back-key event with true only while no external page is shown. The
                // handler still reports true when one is shown, so the chain stops either way.
                if(CurrentState.ExternalPageDisplayed == false)
                {
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.HardwareKeyBack, true);   //Local -> MainMenu
                }
                else
                {
                    // Nothing.
                }
                return true;
            }
        }



        private static void SetDefaultFocus()
        {
            FSLogger.Debug("");
        }

        /// <summary>
        /// Requires a caller app id. It then tries an explicit component id first. If that fails,
        /// it resolves a group tag to a component id through PreviewManager's "ComponentID" entry.
        /// </summary>
        private static bool SetFocusOnComponentViaAppControlData(AppControlEventArgs arg)
        {

            if (string.IsNullOrEmpty(arg.CallerAppId))
            {
                FSLogger.Debug("No callerAppID");
                return false;
            }

            // setting focus on tile via __COBA_REQUEST_FOCUS_ON__ id 
            var composerControl = arg.control.GetOrDefault("__COBA_REQUEST_FOCUS_ON__");
            if (SetFocusToTileUsingID(composerControl))			//top1
            {
                return true;
            }

            // setting focus on tile via __COBA_REQUEST_FOCUS_GROUPTAG__ id
            var requestFocusGrpTag = arg.control.GetOrDefault("__COBA_REQUEST_FOCUS_GROUPTAG__");
            if (!string.IsNullOrEmpty(requestFocusGrpTag))
            {
                PreviewManager previewManager = new PreviewManager();
                string componentId = "";
                previewManager.Get(requestFocusGrpTag, "ComponentID", ref componentId);
                if (SetFocusToTileUsingID(componentId))			//top2
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Accepts the id if PageModel knows the tile, or blindly while an external page is
        /// displayed. It then passes the id with the back-key event so the receiver can locate the
        /// tile.
        /// </summary>
        private static bool SetFocusToTileUsingID(string componentId)
        {
            if (string.IsNullOrEmpty(componentId) == false)
            {
                var tile = PageModel.GetInstance().GetTile(componentId);

                // if return || ExternalPageDisplayed, Fails to find specified tile. Rearch by CategoryRow, all page
                if (tile != null || CurrentState.ExternalPageDisplayed)
                {
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.HardwareKeyBack, new ViewEventArgs(false, componentId));
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Always returns true, which makes it the final fallback on the relaunch path. If a tile
        /// holds focus, the selected page tile's id is first sent as the last-focus target; that id
        /// may be null.
        /// </summary>
        private static bool SetFocusOnLastFocus()
        {
            if(CurrentState.IsFocused(FocusType.Tile))
            {
                FSLogger.Info("switch page");
                // reload did not remove selected tile
                /*This condition cannot be removed right now, because the last selection tile does not refresh at the moment the category list moves. */
                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.GuideItemLastFocusStateChange, CurrentStateManager.SelectedPageTile?.ID);
            }

            // The back-key event with false follows the last-focus update, so it uses the updated
            // target.
            ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.HardwareKeyBack, false);

            FSLogger.Debug("SetFocusOnLastFocus");
            return true;
        }

        /// <summary>
        /// Only entry_point exactly "exit_key" matches, and it then restores the last focus.
        /// </summary>
        private static bool SetFocusByExit(AppControlEventArgs arg)
        {
            var entryPoint = arg.control.GetOrDefault("entry_point");
            if(string.IsNullOrEmpty(entryPoint) || entryPoint != "exit_key")
            {
                return false;
            }

            FSLogger.Debug("ByExit");

            return SetFocusOnLastFocus();
        }

        /// <summary>
        /// Callers pass true. With false the handler always declines.
        /// </summary>
        private static bool SetFocusByAndriodMenuKey(AppControlEventArgs arg, bool checkEntryPoint)
        {
            if(checkEntryPoint)
            {
                var entryPoint = arg.control.GetOrDefault("entry_point");

                FSLogger.Debug("entry_point = " + entryPoint);

                if (string.IsNullOrEmpty(entryPoint) || entryPoint != "androidmenu_key")
                {
                    return false;
                }

                // The result of SendViewEvent decides whether the chain stops.
                return ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.EntryPoint, new ViewEventArgs(entryPoint,null));
            }

            return false;
        }



        private static bool SetFocusOnCurrentSource(AppControlEventArgs arg, bool checkEntryPoint)
        {

            FSLogger.Debug("checkEntryPoint: " + checkEntryPoint.ToString());


            //CurrentSource
            var focustoSystemByKey = arg.control.GetOrDefault("FocusToSystemByKey");
            // FocusToSystemByKey takes precedence even when checkEntryPoint is false. Its value is
            // sent as the entry point, together with the optional FocusTileID.
            if(string.IsNullOrEmpty(focustoSystemByKey) == false)
            {
                var focusTileID = arg.control.GetOrDefault("FocusTileID");

                FSLogger.Error("tile id : " + focusTileID);
                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.EntryPoint, new ViewEventArgs(focustoSystemByKey, focusTileID));
                return true;
            }

            if (checkEntryPoint)
            {
                var entryPoint = arg.control.GetOrDefault("entry_point");
                // Two entry points share this handler: "source_key" and "no_sign_popup".
                if (string.IsNullOrEmpty(entryPoint) || (entryPoint != "source_key" &&
                    entryPoint != "no_sign_popup"))
                {
                    return false;
                }

                return ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.EntryPoint, new ViewEventArgs(entryPoint,null));
            }

            return false;
        }

        private static bool SetFocusByMultiViewKey(AppControlEventArgs arg, bool checkEntryPoint)
        {

            FSLogger.Debug("checkEntryPoint: " + checkEntryPoint.ToString());

            if (checkEntryPoint)
            {
                var entryPoint = arg.control.GetOrDefault("entry_point");
                // Only "multiview_key" matches, and it is forwarded unchanged as an EntryPoint
                // event.
                if (string.IsNullOrEmpty(entryPoint) || entryPoint != "multiview_key")
                {
                    return false;
                }

                return ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.EntryPoint, new ViewEventArgs(entryPoint, null));
            }

            return false;
        }

        private static bool SetFocusOnSetting(AppControlEventArgs arg, bool checkEntryPoint) 
        {

            FSLogger.Debug("checkEntryPoint: " + checkEntryPoint.ToString());

            if (checkEntryPoint)
            {
                var entryPoint = arg.control.GetOrDefault("entry_point");

                // Only entry_point exactly "settings" matches.
                if (string.IsNullOrEmpty(entryPoint) || entryPoint != "settings")
                {
                    return false;
                }

                return ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.EntryPoint, new ViewEventArgs(entryPoint, null));
            }

            return false;
        }


        /// <summary>
        /// SetFocus to BixbyTile
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        private static bool SetFocusOnBixby(AppControlEventArgs arg)
        {
            // Only the two listed caller ids continue. Any other caller, including a null id,
            // declines here.
            if ( arg.CallerAppId != "org.tizen.voice-client" &&
                arg.CallerAppId != "org.example.bixby_client_emulator")
            {
                return false;
            }

            var focusCompId = Vdb.GetInstance().Data(Vdb.StringKey.FocusXPathSvi);
            FSLogger.Debug("SetFocusCompID: " + focusCompId);
            // A stored id that is null or empty means there is no voice target, so the handler
            // declines.
            if (focusCompId == null || focusCompId == "")
            {
                return false;
            }

            Component component = null;

            if (component == null)
            {
                FSLogger.Debug(focusCompId + " does not exist");
                return false;
            }
            SetFocus(component);
            Vdb.GetInstance().Set(Vdb.StringKey.FocusXPathSvi, "");

            FSLogger.Debug("SetFocusOnBixby !!!");

            return true;
        }

        private static bool SetFocusBySwitchPage(AppControlEventArgs arg)
        {
            bool ret = false;
            using (var watch = new CheckTime())
            {
                ///* CASE C1 */
                var switchPage = arg.control.GetOrDefault("switch_page");

                FSLogger.Debug("switchPage " + switchPage);

                if (string.IsNullOrEmpty(switchPage) == false)
                {
                    FSLogger.Error("Done - Switchpage");
                    ret = true;
                }
            }
            return ret;
        }


        /// <summary>
        /// If no category was set beforehand, the focus-priority child from PageModel is used. With
        /// a category, it sends the last-focus target and then the back-key event with true.
        /// </summary>
        private static bool SetFocusByPriority()
        {
            bool ret = false;
            using (var watch = new CheckTime())
            {
                if(string.IsNullOrEmpty( CategoryIdByPriority ) )
                {
                    var priorityChild = PageModel.GetInstance().FindFocusPriorityChild();

                    CategoryIdByPriority = priorityChild?.ID;
                }

                /* CASE C3 */
                //target node를 못찾았던 경우는 case c2에서 처리
                if (!string.IsNullOrEmpty(CategoryIdByPriority))
                {
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.GuideItemLastFocusStateChange, CategoryIdByPriority);
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.HardwareKeyBack, true);

                    ret = true;
                }

                // Cleared whether or not focus was set, so a stale category never applies to a
                // later show.
                CategoryIdByPriority = null;

            }
            return ret;
        }

        /// <summary>
        /// Focus goes to the component's node through BPIFactory. The cast to Entity is used only
        /// to log the id.
        /// </summary>
        private static void SetFocus(Component component)
        {
            FSLogger.Debug("SetFocus : " + component.Node?.ToString() + ", ID:" + ((Entity)component).ID);
            BPIFactory.GetInstance().SetFocus(component.Node);
        }

    }
}
