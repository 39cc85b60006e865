/*
 * Static helpers for the source component. They turn a source's SourceInfo, fetched from
 * SourceManager and combined with ResourceSource lookups, into edit-menu payloads and icon tuples,
 * convert and check component IDs, and start a source change or app launch either directly or
 * through the multiscreen path. They also decide which TV tile type a component stands for.
 * Platform feature flags are read lazily into static nullable bools, and IsSidebarMode and
 * IsOnlySupportVirtualService feed GetTVTypeFromComponent. The otherappList dictionary is the one
 * piece of shared mutable state: it is filled by SetOtherAppList through ParseVconf and flattened
 * by GetOtherAppList, all under a lock on the dictionary itself.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.Core.Util;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    /**
     * @brief Source Component 에서 사용 가능한 함수 관리.
     * @details
     */
    public static class CompSourceCommon
    {
        /// <summary>
        /// Source Component 에서 사용하는 exceptional source type
        /// </summary>
        private static string[] exceptionalSourceType =
            {
                "tv",
                "connectionguide",
                "universalremote",
                "remoteworkspace",

                Globals.CLASS_ID_EXTERNAL_MLED_MULTIVIEW,
                Globals.CLASS_ID_EXTERNAL_REMOTE_KEY_GUIDE,
                Globals.CLASS_ID_EXTERNAL_TV_TO_LUXO,
                Globals.CLASS_ID_EXTERNAL_TV_TO_LUXO_DEVICE_LIST
            };

        /// <summary>
        /// Edit Menu 정보를 Dictionary 에 담아 반환
        /// </summary>
        /// <param name="instanceID"></param>
        /// <param name="payload"></param>
        public static void GetPayloadForEditMenu(string instanceID, out Dictionary<string, string> payload)
        {
            FSLogger.InfoC("GetPayloadForEditMenu() called!!!");

            SourceInfo sourceInfo;
            // A missing source is an error here, unlike ChangeSource, which only logs and returns;
            // callers must be ready for the thrown exception.
            SourceManager.GetInstance().GetSourceInfo(instanceID, out sourceInfo);
            if (sourceInfo == null)
            {
                throw new Exception(Globals.EXCEPTION_NON_EXIST_SOURCE_ID + " : [" + instanceID + "]");
            }

            Tuple<string, string, string, string, string> originResourceInfo;
            // The default resource tuple for the source type supplies the fallbacks below: Item1
            // is used as the default name and Item2 as the default icon.
            ResourceSource.GetResourceInfoWithFullPath(ResourceSource.ComponentType.SOURCE, sourceInfo.SourceType.ToString(), out originResourceInfo);


            SourceCategory sourceCategory = SourceManager.GetInstance().SourceCategory(sourceInfo);
            // The category name is parsed into an edit-menu item; a name with no matching item
            // yields the -1 sentinel from ConvertSourceDeviceTypeToMenuItem.
            ResourceSource.EditMenuItem menuItem = ConvertSourceDeviceTypeToMenuItem(sourceCategory.ToString());

            bool isUserEditedSource = IsUserEditedSource(sourceInfo, menuItem);

            // "none" marks that the user chose no device type, so later code can tell it apart
            // from a real edited type.
            String deviceType = string.IsNullOrEmpty(sourceInfo.EditDeviceType) ? "none" : sourceInfo.EditDeviceType;

            // Only an unedited and undetected source whose category maps to a real menu item takes
            // the category's menu item as its device type; a detected name keeps "none".
            if (deviceType == "none" && string.IsNullOrEmpty(sourceInfo.DetectedName) && (int)menuItem != -1)
            {
                // 2017 models. source category == source type
                deviceType = menuItem.ToString();
            }

            // sourceName priority: for an HDMI source flagged with CONDITION_HDMI_NAME, the edited
            // name is used only when CONDITION_EDIT_NAME is also set, otherwise the resource
            // title; for every other source the edited name wins when non-null, else the resource
            // title. isSourceNameReplaced is "T" exactly in that HDMI-name case.
            var payloadForMenu = new Dictionary<string, string>
            {
                { "sourceId", instanceID},
                { "sourceNumber", Convert.ToInt32(sourceInfo.SourceType).ToString() },
                { "sourceTypeName",  (sourceInfo.DetectedName ?? originResourceInfo.Item1) },

                { "sourceIcon",      ((!string.IsNullOrEmpty(sourceInfo.DetectedName))? (sourceInfo.OrgIconPath ?? originResourceInfo.Item2) : originResourceInfo.Item2) },

                  { "mbrIndex",  Convert.ToInt32(sourceInfo.MbrActivityIndex).ToString() },
                { "deviceType",      deviceType},

                // edited name
                // - custom name
                // - list name (hdmi1, hdmi2, ...)
                // - hdmi name (hdmi, hdmi + pc, ...)
                // - detected name
                // - default    : sourceinfo list

                { "sourceName",      (sourceInfo.SourceCategory==SourceCategory.SOURCECATEGORY_HDMI && sourceInfo.Conditions.HasFlag(SourceCondition.CONDITION_HDMI_NAME))?
                                        (sourceInfo.Conditions.HasFlag(SourceCondition.CONDITION_EDIT_NAME)? sourceInfo.EditName : originResourceInfo.Item1)
                                      : (sourceInfo.EditName ?? originResourceInfo.Item1) },
                { "isSourceNameReplaced",   (sourceInfo.SourceCategory==SourceCategory.SOURCECATEGORY_HDMI
                                        && sourceInfo.Conditions.HasFlag(SourceCondition.CONDITION_HDMI_NAME))? "T" : "F" }
            };

            foreach (var item in payloadForMenu)
            {
                FSLogger.InfoC("  %s1 - %s2", s1: item.Key, s2: item.Value);
            }

            // Keys with null or empty values are dropped so receivers never see blank entries;
            // ToList takes a snapshot of the keys first, because removing from a Dictionary while
            // enumerating it throws InvalidOperationException.
            foreach (var key in payloadForMenu.Keys.Where(k => string.IsNullOrEmpty(payloadForMenu[k])).ToList())
            {
                payloadForMenu.Remove(key);
            }


            // The out parameter is assigned only on success; on the missing-source path the method
            // throws before reaching here.
            payload = payloadForMenu;
        }

        /// <summary>
        /// Passes the previous edit payload and the edit result on to SourceManager; a null payload
        /// is skipped, and any exception is logged and swallowed, so the caller cannot tell whether
        /// the source list was updated.
        /// </summary>
        public static void SetEditInfo(Dictionary<string, string> previousEditPayload, string result)
        {
            if(previousEditPayload == null)
            {
                FSLogger.InfoC("Previous Edit Payload is null... SKIP");
                return;
            }

            try
            {
                SourceManager.GetInstance().SetEditInfoToSourceList(previousEditPayload, result);
            }
            catch (Exception e)
            {
                FSLogger.InfoC("Exception: %s1", s1: e.Message);
            }
        }


        /// <summary>
        /// Returns only the instance part of a full component ID, discarding the class part.
        /// </summary>
        public static string InstanceID(string id)
        {
            string classID, instanceID;
            Component.SeperateComponentID(id, out classID, out instanceID);
            return instanceID;
        }


        /// <summary>
        /// ComponentID 생성
        /// </summary>
        /// <param name="sourceType"></param>
        /// <returns></returns>
        public static string GenerateComponentID(SourceType sourceType)
        {
            // The enum name of the source type doubles as its instance ID.
            return GenerateComponentID(sourceType, sourceType.ToString());
        }

        public static string GenerateComponentID(SourceType sourceType, string sourceID)
        {
            try
            {
                // The class ID comes from the source type, so the same sourceID under two types
                // gives two different component IDs; any failure in the conversion returns null
                // instead of throwing.
                return Component.ComponentID(SourceIDConverter.SourceClassID(sourceType), sourceID);
            }
            catch (Exception ex)
            {
                FSLogger.Error(ex, "GenerateComponentID");
                return null;
            }
        }

        /// <summary>
        /// Maps an external component ID to the ID used inside this component: source-layer IDs
        /// pass through unchanged, live TV IDs are redirected, and any other prefix gives null.
        /// </summary>
        public static string CompSourceIDFromExtID(string id)
        {
            if (id.StartsWith(Globals.CLASS_ID_SOURCE_LAYER))
            {
                return id;
            }
            else if (id.StartsWith(Globals.LIVETV_CLASSID))
            {
                // livetv HDMI ids -> hdmi source layer id
                // other livetv ids -> TV component id
                string classID, instanceID;
                Component.SeperateComponentID(id, out classID, out instanceID);
                // Only live TV instances whose ID begins with "HDMI" have a matching HDMI
                // source-layer entry.
                if(instanceID.StartsWith("HDMI"))
                {
                    // String.Replace changes every occurrence of "livetv" in the ID, not just the
                    // class part.
                    return id.Replace("livetv", "source.layer.hdmi");
                }
                else
                {
                    // All non-HDMI live TV IDs collapse to the single TV component with instance
                    // "TV", so the original channel instance is lost.
                    return Component.ComponentID(Globals.CLASS_ID_TV, "TV");
                }
            }
            return null;
        }

        /// <summary>
        /// Source Type 을 이용해 변환된 edit menu 의 item id 를 반환한다.
        /// </summary>
        /// <param name="sourceDeviceType"></param>
        /// <returns></returns>
        public static ResourceSource.EditMenuItem ConvertSourceDeviceTypeToMenuItem(string sourceDeviceType)
        {
            try
            {
                // Enum.Parse is case-insensitive here and also accepts numeric strings, so "hdmi"
                // and "HDMI" map to the same item.
                ResourceSource.EditMenuItem result = (ResourceSource.EditMenuItem)Enum.Parse(typeof(ResourceSource.EditMenuItem), sourceDeviceType, true);

                FSLogger.InfoC("  [%s1]", s1: FSLogger.GetEnumName(result));
                return result;
            }
            catch (Exception e)
            {
                FSLogger.InfoC("Exception: %s1", s1: e.Message);
                // -1 is the "no matching item" sentinel; callers check (int)result != -1 before
                // using the item.
                return (ResourceSource.EditMenuItem)(-1);
            }
        }

        public static bool IsUserEditedSource(SourceInfo sourceInfo, ResourceSource.EditMenuItem menuItem)
        {
            try
            {
                // EditMenuItemTitle may throw for the -1 sentinel or other unknown items; that
                // case is caught below and reported as not edited.
                string EditName = ResourceSource.EditMenuItemTitle(menuItem);

                FSLogger.InfoC("EditName: [%s1]", s1: sourceInfo.EditName);
                FSLogger.InfoC("EditMenu: [%s1]", s1: EditName);
                // A source counts as user-edited when its stored edit name differs from the menu
                // item's default title, so a null EditName against a non-null title counts as
                // edited.
                return sourceInfo.EditName != EditName;
            }
            catch (Exception e)
            {
                FSLogger.InfoC("Exception: %s1", s1: e.Message);
                return false;
            }
        }

        public static bool IsMovableState(bool originalComponent, Component comp)
        {
            // Only a component that is not the original one and is paused waiting for user input
            // can be moved; any other combination returns false.
            if (!originalComponent && comp.GetStatus() == Component.Status.WAITING_USER_INPUT)
            {
                FSLogger.InfoC("MovableState : %s1 is waiting for user response on %s2.", s1: comp.ID, s2: comp.Parent?.ID);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Invalid component 형식
        /// topwindow.expect 에 들어오는 application id 에 대한 검사 필요.
        /// 지정한 id 의 컴포넌트가 활성화 되었는지 여부에 따라 종료하는 판단한다.
        /// </summary>
        public static bool IsValidComponent(string componentID, Component component)
        {
            List<Component> subComponents = new List<Component>();
            AppListManager alm = new AppListManager(null);
            // A fresh AppListManager is built on every call, so the component list is queried live
            // rather than cached.
            if (alm.GetComponents(componentID, ref subComponents))
            {
                // Membership uses ==, so the exact component instance passed in must appear among
                // those listed for componentID.
                if (subComponents.Any(comp => comp == component))
                {
                    FSLogger.ErrorC("Valid [%s1]", s1: componentID);
                    return true;
                }
            }
            FSLogger.ErrorC("Invalid [%s1]", s1: componentID);

            return false;

        }

        /// <summary>
        /// source.layer id 형식
        /// </summary>
        public static bool IsValidComponentID(string componentID)
        {
            try
            {
                // Splits before the exceptional check, so a malformed ID that fails to split is
                // logged and rejected even if it contains an exceptional name.
                string classID, instanceID;
                Component.SeperateComponentID(componentID, out classID, out instanceID);

                // instanceID 가 hdmi 로 시작하려면, classID 의 remain portion 또한 대문자로 시작해야 한다.
                if (exceptionalSourceType.Any(id => componentID.Contains(id))) return true;
                // Any ID containing one of exceptionalSourceType's entries as a substring is
                // accepted without the prefix and instance checks below.
                if (!classID.StartsWith(SOURCE_CLASSID_PREFIX))
                {
                    throw new Exception("[" + componentID + "] wrong ClassID");
                }
                // The instance must begin with the upper-cased remainder of the class after the
                // prefix: class "s/source.layer.hdmi" leaves "hdmi" → "HDMI", so instance "HDMI1"
                // passes and "AV1" throws and returns false.
                if (!instanceID.StartsWith(classID.Substring(SOURCE_CLASSID_PREFIX.Length).ToUpperInvariant()))
                {
                    throw new Exception("[" + componentID + "] wrong InstanceID");
                }

                return true;
            }
            catch (Exception e)
            {
                FSLogger.Exception(e, "IsValidComponentID");
                return false;
            }

        }



        /// <summary>
        /// Switches to a source either by handing a description to the multiscreen launcher or by
        /// asking SourceManager and SourceChangeContext to change directly; an unknown sourceID
        /// only logs.
        /// </summary>
        public static void ChangeSource(string sourceID, Tuple<string, string> resourceInfo = null, string prefixTitle = null, bool viaMultiScreen = false)
        {
            SourceInfo sourceInfo;
            SourceManager.GetInstance().GetSourceInfo(sourceID, out sourceInfo);
            if (sourceInfo == null)
            {
                FSLogger.ErrorC("%s1 sourceInfo is null", s1: sourceID);
                return;
            }

            // The multiscreen payload carries enough to render the source without another lookup:
            // its name falls back from EditName to DetectedName to resourceInfo.Item1, and its
            // icon from IconPath to resourceInfo.Item2.
            if (viaMultiScreen)
            {
                // 1. Inter Source Cross (e.g. 1PIP -> 2PIP ... )
                //     - request to MV + provide source info
                // 2. Intra Source (e.g. 2PIP -> 2PIP ...)
                //     - request to LAYER.SOURCE
                Dictionary<string, string> payload = new Dictionary<string, string>()
                {
                    { "change_source", ((int)sourceInfo.SourceType).ToString() },
                    { "sourceName", sourceInfo.EditName ?? sourceInfo.DetectedName ?? resourceInfo?.Item1},
                    { "sourceIcon", sourceInfo.IconPath ?? resourceInfo?.Item2},
                    { "mbrIndex", ((int)sourceInfo.MbrActivityIndex).ToString()},
                    { "uniqueKey", sourceInfo.UniqueKey}
                };

                CompSourceMultiviewCommon.LaunchMultiScreenForSourceChange(payload);
            }
            else
            {
                // SourceManager is told first and its exceptions propagate to the caller; only the
                // later SourceChangeContext step is guarded.
                SourceManager.GetInstance().ChangeSource(sourceID, resourceInfo);

                try
                {
                    // A failure here is logged but not rethrown, so SourceManager may already have
                    // switched even though the context update failed.
                    SourceChangeContext.ChangeSource(sourceInfo, resourceInfo, prefixTitle);
                }
                catch (Exception e)
                {
                    FSLogger.ErrorC("[%s1] - Source Change Error : %s2 ", s1: sourceID, s2: e.Message);
                }
            }

        }

        /// <summary>
        /// With viaMultiScreen set, appID is ignored and only the payload reaches the multiscreen
        /// launcher.
        /// </summary>
        public static void LaunchApp(string appID, Dictionary<string, string> payload = null, bool viaMultiScreen = false)
        {
            if (viaMultiScreen)
            {
                CompSourceMultiviewCommon.LaunchMultiScreenForSourceChange(payload);
            }
            else
            {
                using (new CheckTime("LaunchApp : [" + appID + "]"))
                {
                    // Dictionary.Add throws ArgumentException if the caller's payload already
                    // holds this key; with a null payload nothing is added and the app launches
                    // without it.
                    payload?.Add("__K_EX_FORCE_BOOST", "enable");
                    // The focused ID is set before the launch call, so focus already points at the
                    // app while it starts.
                    CompSourceMultiviewCommon.RequestToSetFocusedVSID(appID);
                    FSLogger.CheckTimeC("BEGIN - LaunchApp : [%s1]", s1: appID);
                    AppLauncher.LaunchApp(appID, payload, false); // sometimes ~ 100ms - depends on app launching
                    FSLogger.CheckTimeC("END - LaunchApp : [%s1]", s1: appID);
                }
            }
        }

        /// <summary>
        /// edit 정보까지 반영한 icon path
        /// </summary>
        /// <param name="sourceInfo"></param>
        /// <param name="info"></param>
        public static void CoordinateIconPath(SourceInfo sourceInfo, out Tuple<string,string,string>   info)
        {
            // Produces a three-item icon tuple, checked in a fixed order: edit-menu resources,
            // then brand-logo resources, then MBR activity resources. The first branch that
            // succeeds returns; an exception in a branch falls through to the next, and null is
            // the result when none applies.
            string editName = sourceInfo.EditName;

            SourceCategory sourceCategory = SourceManager.GetInstance().SourceCategory(sourceInfo);

            // editCondition holds only for a non-null edit name on a DVD/Blu-ray category source,
            // or an edit name of exactly "Soundbar" or "Receiver".
            bool editCondition = ((editName != null) && ((sourceCategory == SourceCategory.SOURCECATEGORY_DVD_BLURAY) ||
                                (editName == "Soundbar") || (editName == "Receiver")));

            // change to brand logo
            bool viewBrandLogo = sourceInfo.Conditions.HasFlag(SourceCondition.CONDITION_MANUAL_TUNING);

            // condition - edit menu
            // iconpath - source iconpath
            // unfocused - edit unfoucsed iconpath
            // focused   - source focused iconpath

            bool haveLauncherIconPath = (!string.IsNullOrEmpty(sourceInfo.LauncherFocusedIconPath) &&
                                         !string.IsNullOrEmpty(sourceInfo.LauncherUnfocusedIconPath));


            // CONDITION_EDIT_NAME alone is enough to enter; editCondition can also enter without
            // that flag.
            if (sourceInfo.Conditions.HasFlag(SourceCondition.CONDITION_EDIT_NAME) || editCondition)
            {
                FSLogger.InfoC("try to get Edit resources");
                try
                {
                    // Without editCondition the category name picks the edit-menu resource; with
                    // it, the combined soundbar/receiver item is used instead.
                    string editMenu = sourceCategory.ToString();
                    if (editCondition)
                    {
                        // in case of soundbar ... hdmi - other device (2017)
                        editMenu = ResourceSource.EditMenuItem.SoundbarOrReceiver.ToString();
                        // The specific soundbar or receiver icon is chosen from the edit name or
                        // from the existing icon's file-name prefix; with no IconPath, or no
                        // match, the generic combined item's resource is used.
                        if (!string.IsNullOrEmpty(sourceInfo.IconPath))
                        {
                            string iconFileName = global::System.IO.Path.GetFileName(sourceInfo.IconPath);
                            // Only the middle slot is filled, so callers get a launcher icon but
                            // no source icon or third path in this case.
                            if (editName == "Soundbar" || iconFileName.StartsWith("i_icon_device_m_soundbar"))
                            {
                                info = new Tuple<string,string,string>(null, ResourceSource.GetReceiverLauncherIcon(ResourceSource.ReceiverType.SOUNDBAR),null);
                                return;
                            }
                            else if (editName == "Receiver" || iconFileName.StartsWith("i_icon_device_m_receiver"))
                            {
                                info = new Tuple<string, string, string>(null, ResourceSource.GetReceiverLauncherIcon(ResourceSource.ReceiverType.RECEIVER), null);
                                return;
                            }
                        }
                    }

                    // An unknown category gives -1, which still goes to GetEditMenuResource.
                    ResourceSource.EditMenuItem result = ConvertSourceDeviceTypeToMenuItem(editMenu);
                    Tuple<string, string, string> editResource;
                    ResourceSource.GetEditMenuResource(result, sourceInfo.SourceType.ToString(), out editResource);
                    // The first slot is null when editCondition holds or the item was -1; the
                    // second and third come from the edit resource either way.
                    info = new Tuple<string, string, string>(editCondition? null: ((int)result == -1 ? null : editResource.Item1),
                                                            editResource.Item2, editResource.Item3);
                    return;
                }
                catch (Exception e)
                {
                    // Swallowed so a source with a broken edit resource can still get a brand-logo
                    // or MBR icon below.
                    FSLogger.InfoC("Exception: %s1", s1: e.Message);
                }
            }
            // Brand-logo icons are used only when the source carries CONDITION_MANUAL_TUNING.
            if (viewBrandLogo)
            {
                FSLogger.InfoC("try to get Brand Logo resources");
                try
                {
                    // The launcher paths are used only when both the focused and unfocused paths
                    // are set; one alone is not enough.
                    if (haveLauncherIconPath)
                    {
                        info = new Tuple<string, string, string>(sourceInfo.IconPath, sourceInfo.LauncherFocusedIconPath, sourceInfo.LauncherUnfocusedIconPath);
                    }
                    else
                    {
                        // This uses sourceInfo.SourceCategory directly, while the edit branch uses
                        // SourceManager's SourceCategory(sourceInfo).
                        ResourceSource.EditMenuItem result = ConvertSourceDeviceTypeToMenuItem(sourceInfo.SourceCategory.ToString());
                        Tuple<string, string, string> editResource;
                        ResourceSource.GetEditMenuResource(result, sourceInfo.SourceType.ToString(), out editResource);
                        info = new Tuple<string, string, string>(sourceInfo.IconPath, editResource.Item2, editResource.Item3);
                    }
                    return;
                }
                catch (Exception e)
                {
                    FSLogger.InfoC("Exception: %s1", s1: e.Message);
                }
            }

            // -1 from MbrActivityMode means no mode, which skips the MBR branch.
            SourceMbrActivityMode mbrActivityMode = SourceManager.GetInstance().MbrActivityMode(sourceInfo);

            if (sourceInfo.Conditions.HasFlag(SourceCondition.CONDITION_MBR) &&
                (int)mbrActivityMode != -1)
            {
                FSLogger.InfoC("try to get MBR resources");
                try
                {
                    // Maps between the two MbrActivityMode enums by name, case-insensitively; a
                    // name missing from the ResourceSource enum throws and is logged.
                    ResourceSource.MbrActivityMode result = (ResourceSource.MbrActivityMode)Enum.Parse(typeof(ResourceSource.MbrActivityMode), mbrActivityMode.ToString(), true);
                    Tuple<string, string, string> editResource;
                    ResourceSource.GetActivityModeResource(result, out editResource);
                    // A null resource falls through to the null result instead of returning a
                    // tuple of nulls.
                    if (editResource != null)
                    {
                        info = new Tuple<string, string, string>(editResource.Item1, editResource.Item2, editResource.Item3);
                        return;
                    }
                }
                catch (Exception e)
                {
                    FSLogger.InfoC("Exception: %s1", s1: e.Message);
                }
            }
            FSLogger.InfoC("NOTHING to get ... ");
            info = null;
        }

        /// <summary>
        /// source.layer - source item 의 label 을 edit 정보를 반영한다.
        /// </summary>
        /// <param name="id">component_id</param>
        /// <param name="UIJson">json string
        /// 
        /// "title" : "KBS",                      <= extract this (with component_id)
        ///  "caption" : "KBS",
        ///  "backgroundImage" : "\/usr\/share\/sourceList\/convener_mode.png",
        ///</param>
        /// <returns></returns>
        public static string ExtractTitle(string id, string UIJson, string defaultTitle)
        {
            // Pulls the "title" field out of a UI JSON string, returning defaultTitle when the
            // JSON is invalid or has no title.
            string result = null;

            try
            {
                JObject j = JObject.Parse(UIJson);
                // A missing "title" key gives null from the JObject indexer, and calling ToString
                // on it throws; that lands in the catch and falls back to defaultTitle.
                result = j["title"].ToString();

                FSLogger.InfoC("[%s1] Extracted Tile : %s2", s1: id, s2: result);
            }
            catch (Exception e)
            {
                FSLogger.InfoC("[%s1] No Title : %s2", s1: id, s2: e.Message);
                result = defaultTitle;
            }

            return result;
        }


        /// <summary>
        /// Cache for IsOnlySupportVirtualService; null means not yet read successfully.
        /// </summary>
        static bool? isOnlySupportVirtualService = null;
        public static bool IsOnlySupportVirtualService
        {
            get {
                if (!isOnlySupportVirtualService.HasValue)
                {
                    try
                    {
                        // True only for a set with no tuners that supports the virtual service.
                        isOnlySupportVirtualService = (FSSystemProperty.NumberOfTuner == 0 && FSSystemProperty.IsTVPLUSSupport);

                        FSLogger.DebugC("[IsOnlySupportVirtualService] : %s1]", s1: isOnlySupportVirtualService.Value ? "T" : "F");

                    }
                    catch (Exception e)
                    {
                        // The failure is not cached, so each later read retries the system
                        // properties.
                        FSLogger.ErrorC("Exception: %s1", s1: e.Message);
                        //  We don't know any TV related information in this exception case ... send false because we have nothing to do.
                        return false;
                    }
                }

                return isOnlySupportVirtualService.Value;
            }
        }

        /// <summary>
        /// Decides whether a TV-class component stands for TV, TVPlus, both (as a flag combination)
        /// or neither. A top-level TV component answers by sidebar mode; a child answers by its
        /// source-layer parent's features.
        /// </summary>
        public static Globals.TVType GetTVTypeFromComponent(Component component)
        {
            // Any non-TV class gives None before the parent is even checked.
            if (component.ClassID != Globals.CLASS_ID_TV)
            {
                return Globals.TVType.None;
            }
            else if(component.Parent == null)
            {
                // TV
                if (IsSidebarMode)
                {
                    // In sidebar mode the instance matters only on virtual-only sets; otherwise
                    // one top-level TV tile covers both types.
                    return IsOnlySupportVirtualService ? (component.InstanceID == Globals.TV_TV ? Globals.TVType.TV : Globals.TVType.TVPlus)
                                                       : (Globals.TVType.TV | Globals.TVType.TVPlus);
                }
                // LRP
                else
                {
                    // Outside sidebar mode the instance alone decides: the TV_TV instance is TV
                    // and every other instance is TVPlus.
                    return component.InstanceID == Globals.TV_TV ? Globals.TVType.TV : Globals.TVType.TVPlus;
                }
            }
            else
            {
                // A TV component nested under anything other than the source layer is not a tile,
                // so it gives None.
                if (component.Parent.ClassID != Globals.CLASS_ID_SOURCE_LAYER)
                {
                    return Globals.TVType.None;
                }
                else if (CompSourceMultiviewCommon.HasSupportFeature(component.Parent.InstanceID, Globals.SUPPORT_FEATURE_TVPLUS) || IsOnlySupportVirtualService)
                {
                    // Either a parent advertising TVPlus support or a virtual-only set splits the
                    // types by instance.
                    return component.InstanceID == Globals.TV_TV ? Globals.TVType.TV : Globals.TVType.TVPlus;
                }
                else
                {
                    // Otherwise the child stands for both types.
                    return (Globals.TVType.TV | Globals.TVType.TVPlus);
                }
            }
        }

        /// <summary>
        /// Narrows a requested TV type by whether any virtual services exist right now.
        /// </summary>
        public static Globals.TVType RealTVType(Globals.TVType type)
        {
            // A plain TV request is returned as is, with no service query.
            if (type.Equals(Globals.TVType.TV))
            {
                // LRP could have only TV on the source list
                return Globals.TVType.TV;
            }
            else
            {
                int virtualCount = 0;
                // A failed count query is treated the same as zero virtual services.
                bool successVirtMan = Singleton<TVServiceManager>.GetInstance().GetVirtualServiceCount(ref virtualCount);

                if (type.Equals(Globals.TVType.TVPlus))
                {
                    // TVPlus survives only if the query succeeded and found at least one virtual
                    // service; otherwise None. Any other input, such as TV|TVPlus, becomes TVPlus
                    // with virtual services and TV without them.
                    return Convert.ToInt32(successVirtMan && virtualCount > 0) == 0 ? Globals.TVType.None : Globals.TVType.TVPlus;
                }
                else
                {
                    // TVPlus (virtual) / TV (no virtual)
                    return Convert.ToInt32(successVirtMan && virtualCount > 0) == 0 ? Globals.TVType.TV : Globals.TVType.TVPlus;
                }
            }
        }

        /// <summary>
        /// The TV tile shows when there is at least one RF channel, or when TV key profiles exist
        /// and the current mode is a TV key mode.
        /// </summary>
        public static bool IsTVTileAvailableForExternalLayer()
        {

            int rfCount = Singleton<TVServiceManager>.GetInstance().GetRFChannelCount();
            FSLogger.InfoC("GetRFChannelCount - [RF:%d1]", rfCount);

            bool result = rfCount > 0;

            // in tvkey tv mode, tv tile need to be seen. except for case tvkey is closed.
            Singleton<TVKeyManager>.GetInstance().GetTVKeyProfiles(out TVKeyManager.TVKeyCacheData cacheData);
            // The mode check runs only when cached TV key profiles exist; a null cache or empty
            // profile list keeps the RF-count result.
            if (cacheData != null && cacheData.profiles.Count > 0)
            {
                Tizen.TV.Broadcast.TVService.Types.TvMode tvmode;
                Singleton<TVServiceManager>.GetInstance().GetCurrentTvMode(out tvmode);
                if (Singleton<TVKeyManager>.GetInstance().IsTVKeyTvMode(tvmode))
                {
                    FSLogger.InfoC("current is tvkey tvmode. (%s1, %s2)", s1: FSLogger.GetEnumName(tvmode.antennaMode), s2: FSLogger.GetEnumName(tvmode.serviceMode));
                    result = true;
                }
            }

            return result;
        }

        public static bool IsTVPlusTileAvailableForExternalLayer()
        {
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.SIGNAGEHOME_SOURCELIST_VIRTUAL_COUNT, out int virtualCount);
            // A configured virtual count of zero or less hides the TVPlus tile.
            return virtualCount > 0;
        }



        /// <summary>
        /// Cache for IsNoHdmiIdent; each feature-flag property below follows the same pattern,
        /// where null means not yet read.
        /// </summary>
        static bool? noHdmiIdent = null;
        readonly static string FMS_NO_HDMI_IDENT = "com.quavilor/featureconf/hdmi_cable_ident_dont_support";
        public static bool IsNoHdmiIdent
        {
            get {
                if (!noHdmiIdent.HasValue)
                {
                    try
                    {
                        noHdmiIdent = Tizen.TV.System.Config.system_info.GetCustomBoolean(FMS_NO_HDMI_IDENT);
                        FSLogger.DebugC("[%s1|%s2]", s1: FMS_NO_HDMI_IDENT, s2: noHdmiIdent.Value? "T":"F");

                    }
                    catch (Exception e)
                    {
                        FSLogger.ErrorC("Exception:[%s1] - %s2", s1: FMS_NO_HDMI_IDENT, s2: e.Message);
                        // On failure false is returned without caching, so the next read queries
                        // the system again.
                        return false;
                    }
                }

                return noHdmiIdent.Value;
            }
        }

        /// <summary>
        /// Cache for IsSupportAoT, filled from the feature key below on first successful read.
        /// </summary>
        static bool? isSupportAoT = null;
        static readonly string FMS_ANDROID_ON_TIZEN_SUPPORT = "com.quavilor/featureconf/android_on_tizen.support";
        public static bool IsSupportAoT
        {
            get {
                if (!isSupportAoT.HasValue)
                {
                    try
                    {
                        isSupportAoT = Tizen.TV.System.Config.system_info.GetCustomBoolean(FMS_ANDROID_ON_TIZEN_SUPPORT);
                        FSLogger.DebugC("[%s1|%s2]", s1: FMS_ANDROID_ON_TIZEN_SUPPORT, s2: isSupportAoT.Value? "T":"F");
                    }
                    catch (Exception e)
                    {
                        FSLogger.ErrorC("Exception:[%s1] - %s2", s1: FMS_ANDROID_ON_TIZEN_SUPPORT, s2: e.Message);
                        return false;
                    }
                }
                return isSupportAoT.Value;
            }
        }

        /// <summary>
        /// Cache for IsSidebarMode; unlike the feature flags, this read has no try/catch, so any
        /// exception from the file check reaches the caller.
        /// </summary>
        static bool? sidebarMode = null;
        public static bool IsSidebarMode
        {
            get {
                if (!sidebarMode.HasValue)
                {
                    // Sidebar mode is the presence of a marker file under the shared resources
                    // folder; the file's contents are never read.
                    string path = DB.PATH_ROOT + "shared/res/SidebarMode";
                    sidebarMode = global::System.IO.File.Exists(path);
                    FSLogger.ErrorC("SidebarMode : %s1", s1: sidebarMode.Value ? "T" : "F");
                }

                return sidebarMode.Value;
            }

        }

        /// <summary>
        /// Cache for IsConnectionGuideSupported.
        /// </summary>
        static bool? isConnectionGuideSupported = null;
        readonly static string FMS_CONNECTIONGUIDE_FIRST_SCREEN_ICON_SUPPORT = "com.quavilor/featureconf/connectionguide.first_screen_icon_support";
        public static bool IsConnectionGuideSupported
        {

            get {
                if (!isConnectionGuideSupported.HasValue)
                {
                    try
                    {
                        isConnectionGuideSupported = Tizen.TV.System.Config.system_info.GetCustomBoolean(FMS_CONNECTIONGUIDE_FIRST_SCREEN_ICON_SUPPORT);
                        FSLogger.DebugC("[%s1|%s2]", s1: FMS_CONNECTIONGUIDE_FIRST_SCREEN_ICON_SUPPORT, s2: isConnectionGuideSupported.Value ? "T" : "F");
                    }
                    catch (Exception e)
                    {
                        FSLogger.ErrorC("Exception:[%s1] - %s2", s1: FMS_CONNECTIONGUIDE_FIRST_SCREEN_ICON_SUPPORT, s2: e.Message);
                        return false;
                    }
                }
                return isConnectionGuideSupported.Value;
            }

        }

        /// <summary>
        /// Cache for IsUSBCamSupported; the config app decides which of the two feature keys below
        /// is read.
        /// </summary>
        static bool? isUSBCamSupported = null;
        readonly static string FMS_USBCAM_SOURCELIST_SUPPORT = "com.quavilor/featureconf/signagehome.sourcelist.usbcam_support";
        readonly static string FMS_B2B_CAM_SUPPORT = "com.quavilor/featureconf/camera_module_supported";
        public static bool IsUSBCamSupported
        {

            get {
                if (!isUSBCamSupported.HasValue)
                {
                    try
                    {
                        FSConfigAdapter.GetInstance().GetConfigBool(FSConfigAdapter.BoolKey.CONFIGAPP_CameraModuleSupportedValue, out bool supportedByConfApp);
                        
                        // With config-app camera support the camera-module key is read; without it
                        // the source-list USB camera key is read.
                        if (supportedByConfApp)
                        {
                            isUSBCamSupported = Tizen.TV.System.Config.system_info.GetCustomBoolean(FMS_B2B_CAM_SUPPORT);
                            FSLogger.DebugC("[%s1|%s2]", s1: FMS_B2B_CAM_SUPPORT, s2: isUSBCamSupported.Value ? "T" : "F");
                            // When the config app reports camera support, the cached feature
                            // value is returned, the same as on later reads.
                            return isUSBCamSupported.Value;
                        }
                        else
                        {
                            isUSBCamSupported = Tizen.TV.System.Config.system_info.GetCustomBoolean(FMS_USBCAM_SOURCELIST_SUPPORT);
                            FSLogger.DebugC("[%s1|%s2]", s1: FMS_USBCAM_SOURCELIST_SUPPORT, s2: isUSBCamSupported.Value ? "T" : "F");
                        }
                    }
                    catch (Exception e)
                    {
                        // Not cached; the fallback is true on non-signage sets and false on
                        // signage sets.
                        FSLogger.ErrorC("Exception - %s1", s1: e.Message);
                        //  don't know ... default is true in LFD
                        return FSSystemProperty.IsSignage == false;

                    }
                }
                return isUSBCamSupported.Value;
            }

        }

        /// <summary>
        /// Cache for IsScreenMirroringSupported.
        /// </summary>
        static bool? isScreenMirroringSupported = null;
        readonly static string FMS_SCREENMIRRORING_SOURCELIST_SUPPORT = "com.quavilor/featureconf/signagehome.sourcelist.screenmirroring_support";
        public static bool IsScreenMirroringSupported
        {
            get {
                if (!isScreenMirroringSupported.HasValue)
                {
                    try
                    {
                        isScreenMirroringSupported = Tizen.TV.System.Config.system_info.GetCustomBoolean(FMS_SCREENMIRRORING_SOURCELIST_SUPPORT);
                        FSLogger.DebugC("[%s1|%s2]", s1: FMS_SCREENMIRRORING_SOURCELIST_SUPPORT, s2: isScreenMirroringSupported.Value? "T":"F");
                    }
                    catch (Exception e)
                    {
                        // Same uncached non-signage fallback as IsUSBCamSupported.
                        FSLogger.ErrorC("Exception:[%s1] - %s2", s1: FMS_SCREENMIRRORING_SOURCELIST_SUPPORT, s2: e.Message);
                        //  don't know ... default is true in LFD
                        return FSSystemProperty.IsSignage == false;
                    }
                }

                return isScreenMirroringSupported.Value;
            }

        }


        /// <summary>
        /// Class-ID prefix that IsValidComponentID requires of every ID outside the exceptional
        /// list.
        /// </summary>
        private static readonly string SOURCE_CLASSID_PREFIX = "s/source.layer.";

        /// <summary>
        /// Instance IDs of other apps, grouped by configuration key; every read and write happens
        /// under a lock on this dictionary.
        /// </summary>
        static Dictionary<string, List<string>> otherappList = new Dictionary<string, List<string>>();
        /// <summary>
        /// An empty or null key rebuilds every entry from the launcher config keys; a named key
        /// replaces just that entry's list with the parsed changeValue. Errors are logged and
        /// swallowed, so the dictionary may be left partly rebuilt.
        /// </summary>
        internal static void SetOtherAppList(string key, string changeValue)
        {
            lock (otherappList)
            {
                try
                {
                    // update all key & changeValue block

                    if (string.IsNullOrEmpty(key))
                    {
                        // Clearing first removes keys that are no longer in the launcher config
                        // list; Add would throw for a duplicate key, and the catch below would
                        // stop the rebuild.
                        otherappList.Clear();

                        // Each key's list is created before ParseVconf, which appends to
                        // otherappList[key] and needs the entry to exist.
                        foreach (var str in Singleton<LauncherVconfManager>.GetInstance().GetLauncherVconf())
                        {
                            otherappList.Add(str, new List<string>());

                            // update key value
                            string value;
                            FSConfigAdapter.GetInstance().GetConfigStr(str, out value);
                            ParseVconf(str, value);
                        }
                    }
                    else
                    {
                        // The null placeholder is replaced by a new list at once, so ParseVconf
                        // never sees a null list.
                        if (!otherappList.ContainsKey(key))
                        {
                            otherappList.Add(key, null);
                        }

                        // A fresh list discards the key's earlier instance IDs before the new
                        // value is parsed.
                        otherappList[key] = new List<string>();
                        ParseVconf(key, changeValue);
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Error(e, "SetOtherAppList");
                }
            }
        }

        /// <summary>
        /// Expects JSON shaped like {"app_layer":{"list":[{"component_id":...}]}}; each non-empty
        /// instance part of a component_id is appended to the key's list. It runs inside
        /// SetOtherAppList's lock and relies on that caller having created the entry.
        /// </summary>
        static void ParseVconf(string key, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                try
                {
                    var obj = JObject.Parse(value);
                    // A value without app_layer.list leaves the list empty, with no error logged.
                    if (obj["app_layer"] != null && obj["app_layer"]["list"] != null)
                    {
                        var arr = JArray.Parse(obj["app_layer"]["list"].ToString());
                        foreach (var item in arr)
                        {
                            if(item["component_id"] != null)
                            {
                                FSLogger.DebugC("%s1", s1: item["component_id"]?.ToString());
                                string classID, instanceID;
                                // Items without component_id are skipped; only the instance part
                                // is stored, so the same instance under different classes is
                                // listed twice.
                                Component.SeperateComponentID(item["component_id"].ToString(), out classID, out instanceID);
                                if (!string.IsNullOrEmpty(instanceID))
                                {
                                    otherappList[key].Add(instanceID);
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // IDs added before a parse error stay in the list.
                    FSLogger.ErrorC("%s1, fail to parse", s1: key);
                }
            }
            else
            {
                FSLogger.ErrorC("%s1 is empty", s1: key);
                // An empty value empties an existing key's list without removing the key.
                if(otherappList.ContainsKey(key))otherappList[key].Clear();
            }
        }

        /// <summary>
        /// Flattens every key's instance IDs into one list, keeping duplicates across keys.
        /// </summary>
        internal static List<string> GetOtherAppList()
        {
            List<string> result = new List<string>();
            // The lock keeps SetOtherAppList from replacing lists while they are enumerated.
            lock (otherappList)
            {
                foreach(var item in otherappList)
                {
                    foreach(var value in item.Value)
                    {
                        FSLogger.DebugC(value);
                        result.Add(value);
                    }
                }
            }

            // Callers get a list of their own, so changing it does not touch the shared
            // dictionary.
            return new List<string>(result);
        }


    }
}
