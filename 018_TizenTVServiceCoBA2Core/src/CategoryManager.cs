/*
 * Adds apps and input sources to the media home launcher, either by sending a launch request to
 * the media home application with an extra-data payload or by editing the launcher list directly.
 * LaunchMedia carries the payload builders' requests, and AddSourceToMediaLauncher picks a list
 * edit based on where the add came from. The list edits go through fresh AppListManager or
 * LauncherListManager calls each time, so they keep no state between calls. Several edits are
 * queued through FSEventManager.Send and run later, after the current removals.
 */
using System;
using System.Collections.Generic;
using Tizen.Applications;
using Tizen.Applications.Exceptions;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Manager = Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.TV.Service.CoBA2.Core
{
    public class CategoryManager
    {
        /// <summary>
        /// Launcher type key that AddSetupComponent uses for both reading and writing the launcher
        /// list.
        /// </summary>
        private static readonly string LauncherTypeMedia = "Media";

        /// <summary>
        /// Logs each id in the control's cache list and then reloads the control with Load(false,
        /// 0). If m_control is null, CacheList is never reached, so nothing is logged or reloaded.
        /// </summary>
        public static void UpdateChild(Component category)
        {
            FSPrivilegeUtil.PrivilegeChecker();
            FSLogger.Debug("UpdateChild of %s", category);
            List<string> childs = category.m_control?.CacheList();
            if (childs != null)
            {
                foreach (var id in childs)
                {
                    FSLogger.Debug(id);
                }
                category.m_control?.Load(false, 0);
            }
        }

        /// <summary>
        /// Always sets priority to 10 and returns true, whatever storeId is.
        /// </summary>
        public static bool CheckAddAppPri(ref int priority, string storeId)
        {
            FSPrivilegeUtil.PrivilegeChecker();
            FSLogger.Debug("");

            // It's not imptant in app list. you can request the priority
            priority = 10;

            return true;
        }

        /// <summary>
        /// Asks the media home application to add the app by store id, using up to three launch
        /// attempts.
        /// </summary>
        public static void AddAppToMedia(string storeId)
        {
            FSLogger.Debug("");

            Dictionary<string, string> payload = new Dictionary<string, string>();
            payload.Add("addToHomeType", "app");
            payload.Add("addToHomeId", storeId);
            LaunchMedia(3, payload);
        }

        /// <summary>
        /// Adds the app through WebAppCommon directly instead of sending a launch request.
        /// </summary>
        public static void AddAppToMediaLauncher(string storeId)
        {
            FSLogger.Debug("");

            Singleton<WebAppCommon>.GetInstance().AddToHomeByStoreId(storeId);
        }

        /// <summary>
        /// Returns false when a source should not be added. Otherwise it sets the priority for
        /// sources that have one. Case-insensitive: an instance id containing TVKEY or TVPLUS gets
        /// 100 without any source lookup.
        /// </summary>
        public static bool CheckAddSourcePri(ref int priority, string componentId)
        {
            FSPrivilegeUtil.PrivilegeChecker();
            FSLogger.Debug("");

            Component.SeperateComponentID(componentId, out string id, out string instanceID);

            if (instanceID.ToUpperInvariant().Contains("TVKEY") || instanceID.ToUpperInvariant().Contains("TVPLUS"))
            {
                priority = 100;

                FSLogger.Debug("%s, priority: %d", priority, componentId);

                return true;
            }

            // For other ids the source must be registered. An unknown instance id returns false
            // and leaves priority unchanged.
            Manager.SourceManager.GetInstance().GetSourceInfo(instanceID, out Manager.SourceInfo info);

            if (info == null)
            {
                FSLogger.Error("requested [%s] source info doesn't exist...", instanceID);
                return false;
            }

            // A tuner source is accepted only if it is a live TV cable box, and HDMI is always
            // accepted, both with priority 10. Other setting methods return true and leave the
            // caller's priority unchanged.
            switch (info.SettingMethod)
            {
                case Manager.SourceSettingMethod.SSM_Tuner:
                    if (Manager.SourceManager.GetInstance().IsLiveTVCableBox(info))
                        priority = 10;
                    else
                        return false;
                    break;
                case Manager.SourceSettingMethod.SSM_HDMI:
                    priority = 10;
                    break;
                default:
                    break;
            }

            return true;
        }

        /// <summary>
        /// Same payload shape as AddAppToMedia, with type "source" plus the origin enum's name.
        /// </summary>
        public static void AddSourceToMedia(string componentId, AddToHomeManager.AddToHomeFrom from)
        {
            FSLogger.Debug("%s, %s", componentId, FSLogger.GetEnumName(from));

            Dictionary<string, string> payload = new Dictionary<string, string>();
            payload.Add("addToHomeType", "source");
            payload.Add("addToHomeId", componentId);
            payload.Add("addToHomeFrom", $"{from}");
            LaunchMedia(3, payload);
        }

        /// <summary>
        /// Same as AddSourceToMedia except the type is "sourceBG".
        /// </summary>
        public static void AddSourceBGToMedia(string componentId, AddToHomeManager.AddToHomeFrom from)
        {
            FSLogger.Debug("%s, %s", componentId, FSLogger.GetEnumName(from));

            Dictionary<string, string> payload = new Dictionary<string, string>();
            payload.Add("addToHomeType", "sourceBG");
            payload.Add("addToHomeId", componentId);
            payload.Add("addToHomeFrom", $"{from}");
            LaunchMedia(3, payload);
        }

        /// <summary>
        /// Dispatches on the origin of the request. The background flag only matters for AudioOn,
        /// where it makes the add not move (move = !background) and drops the hotplug userdata.
        /// Origins other than Factory, ChannelScan, AudioOn and AppInstall do nothing.
        /// </summary>
        public static void AddSourceToMediaLauncher(string componentId, AddToHomeManager.AddToHomeFrom from, bool background=false) {
            FSLogger.Info("[%s] %s", FSLogger.GetEnumName(from), componentId);

            if ( from == AddToHomeManager.AddToHomeFrom.Factory ) {
                // Factory adds are queued as an event, and componentId may hold several ids
                // separated by '|'.
                FSEventManager.Send(delegate (FSEventManager.Object _) { AddSetupComponent(componentId); }, new FSEventManager.Object(null), FSEventManager.Priority.Default);
            } else {
                    Component.SeperateComponentID( componentId, out string siteId, out string instanceID );
                    switch ( from ) {
                        case AddToHomeManager.AddToHomeFrom.ChannelScan:
                            // ChannelScan first removes any existing copy of the requested id, so
                            // the re-add below cannot duplicate it.
                            CheckAndRemoveComponent(componentId);
                            if ( instanceID.ToUpperInvariant().Contains("TVKEY") ) {
                                // A TV key instance is placed at the launcher position from its
                                // profile, under the "s/livetv" site. With no profile, the removal
                                // above stays in effect and nothing is added.
                                var tvkey = instanceID.Substring( 6 );
                                Singleton< Manager.TVKeyManager >.GetInstance().GetTVKeyProfileData( tvkey, out Manager.TVKeyManager.TVKeyProfileInfo profile );
                                if ( profile == null ) {
                                    FSLogger.Error( "There is no profile data for %s", instanceID );
                                    break;
                                }

                                InsertComponentToSpecificPosition( profile.launcherPosition, Component.ComponentID("s/livetv", instanceID), false );
                            } else {
                                // Other scanned sources first drop the entry built from the site
                                // id and source type. The "s/livetv" insert with a null previous
                                // id is then queued so it runs after this handler returns.
                                Manager.SourceManager.GetInstance().GetSourceInfo( instanceID, out Manager.SourceInfo src );
                                string livetvId = Component.ComponentID(siteId, src?.SourceType.ToString() );
                                CheckAndRemoveComponent( livetvId );
                                // Update first installed source id to be added after all setup has been changed.
                                FSEventManager.Send(delegate (FSEventManager.Object _) { CheckAndInsertComponent(null, Component.ComponentID("s/livetv", instanceID), false); }, null);
                            }
                            break;

                        case AddToHomeManager.AddToHomeFrom.AudioOn:
                            string id = componentId;
                            Manager.SourceManager.GetInstance().GetSourceInfo( instanceID, out Manager.SourceInfo si );
                            // A source with no registered info counts as Unknown and takes the
                            // plain add path.
                            Manager.SourceCategory category = si == null ? Manager.SourceCategory.Unknown : si.SourceCategory;

                            //Source moved into LIVETV App.
                            if ( category == Manager.SourceCategory.LiveTV ) {
                                id = Component.ComponentID("s/livetv", instanceID );
                                string livetvId = Component.ComponentID(siteId, si?.SourceType.ToString() );
                                // |= keeps both removals running even if the first one succeeds.
                                // The add is queued only when something was removed, so it lands
                                // after the removal.
                                bool modified = CheckAndRemoveComponent( livetvId );
                                modified |= CheckAndRemoveComponent( componentId );      // Remove not only original "livetv" but also moved Source.
                                if ( modified ) {
                                    FSEventManager.Send( delegate (FSEventManager.Object _) {
                                        CheckAndAddComponent( id, !background, background ? null : Manager.Globals.HOTPLUG_POSTFIX ); }, null);
                                    break;
                                }
                            }
                            // Reached when nothing was removed or the source is not LiveTV. It
                            // adds at once, and only if the id is absent.
                            CheckAndAddComponent( id, !background, background ? null : Manager.Globals.HOTPLUG_POSTFIX );
                            break;

                        case AddToHomeManager.AddToHomeFrom.AppInstall:
                            // Uses the defaults: move is true and there is no userdata.
                            CheckAndAddComponent( componentId );
                            break;
                        default:
                            break;
                    }
                }
        }

        /// <summary>
        /// Tries the launch request until it succeeds, it fails with a non-retryable exception, or
        /// the attempts run out. With tryTimes 3 and three LaunchRejectedException failures, the
        /// counter goes 2, 1, 0, so there are three attempts with no delay between them.
        /// </summary>
        static void LaunchMedia(int tryTimes, Dictionary<string, string> payload)
        {
            do
            {
                try
                {
                    // The counter drops before the attempt, so a failure logs the number of
                    // retries still left.
                    tryTimes--;

                    AppControl appControl = new AppControl();
                    appControl.ApplicationId = "com.quavilor.tv.home.media";
                    foreach (KeyValuePair<string, string> kv in payload)
                    {
                        appControl.ExtraData.Add(kv.Key, kv.Value);
                    }
                    AppControl.SendLaunchRequest(appControl);

                    // Success ends the loop. Setting the counter to 0 is the only exit on success.
                    tryTimes = 0;
                }
                catch (Exception e)
                {
                    // Only rejection and timeout are retried. Any other exception stops the loop
                    // after a single log line.
                    if (e is LaunchRejectedException || e is TimeoutException)
                    {
                        FSLogger.Info("Remain retry(%d), Launch Fail: %s", tryTimes, e.Message);
                    }
                    else
                    {
                        tryTimes = 0;
                        FSLogger.Info("Launch Error: %s", e.Message);
                    }
                }
            } while (tryTimes > 0);
        }

        /// <summary>
        /// Insert Component(s) belonging to Setup into Launcher
        /// </summary>
        /// <param name="id">componentIDs of Setup being Added(Separated By '|')</param>
        static void AddSetupComponent(string id)
        {
            // Empty pieces from leading, trailing or doubled separators are skipped below.
            string[] list = id.Split( '|' );
            var oldList = Singleton<LauncherListManager>.GetInstance().GetCurrentList(LauncherTypeMedia);
            bool needSet = false;

            foreach (var comp in list)
            {
                FSLogger.Debug("comp :%s", comp);
                if (string.IsNullOrEmpty(comp))
                {
                    continue;
                }

                Component.SeperateComponentID( comp, out string siteId, out string instanceID );

                Manager.SourceManager.GetInstance().GetSourceInfo( instanceID, out Manager.SourceInfo si );
                // LiveTV sources are not added here, and unknown sources are treated like any
                // other non-LiveTV id.
                Manager.SourceCategory category = si == null ? Manager.SourceCategory.Unknown : si.SourceCategory;
                if (category == Manager.SourceCategory.LiveTV)
                {
                    continue;
                }

                // Example: with "a|b||c" and b already listed, a and c are appended to the end of
                // the current list in that order.
                if (oldList.Contains(comp))
                {
                    FSLogger.Debug("%s is exist", comp);
                    continue;
                }
                needSet = true;
                oldList.Add(comp);
            }
            // The list is written back only when at least one id was appended, so a call that adds
            // nothing leaves the launcher untouched.
            if (needSet)
            {
                Singleton<LauncherListManager>.GetInstance().SetLauncherList(LauncherTypeMedia, oldList.ToArray());
            }
        }

        /// <summary>
        /// Returns true only when the id was present and a removal was requested.
        /// AddSourceToMediaLauncher uses that result to decide whether to defer its re-add.
        /// </summary>
        static bool CheckAndRemoveComponent(string componentId)
        {
            AppListManager appList = new AppListManager();
            if ( appList.CheckComponent( componentId ) ) {
                FSLogger.Error( "Remove duplicate [%s] from Launcher", componentId );
                appList.RemoveComponent( componentId );
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds only when the id is absent, so a repeated call does not create a duplicate entry.
        /// </summary>
        static void CheckAndAddComponent(string componentId, bool move = true, object userdata = null)
        {
            AppListManager appList = new AppListManager();
            if ( !appList.CheckComponent( componentId ) ) {
                appList.AddComponent( componentId, move, userdata );
            }
        }

        /// <summary>
        /// Same presence check as CheckAndAddComponent, but it inserts after the given previous id.
        /// </summary>
        static void CheckAndInsertComponent(string previous, string componentId, bool move = true, object userdata = null ) {
            AppListManager appList = new AppListManager();
            if ( !appList.CheckComponent( componentId ) ) {
                appList.InsertComponent( previous, componentId, move, userdata );
            }
        }

        /// <summary>
        /// Places componentId at launcher index position, moving forward past components whose
        /// preview contentId is "QUAVILOR_SERVICE1", and inserts after the component just before
        /// that index. Example: position 2 with comps[2] and comps[3] matching and comps[4] not
        /// gives i = 4, so the new item goes after comps[3].
        /// </summary>
        static void InsertComponentToSpecificPosition(int position, string componentId, bool move=true, object userdata=null ) {
            AppListManager appList = new AppListManager();
            List<string> comps = appList.Components();

            int i;
            // A negative position or one at or past the list end skips the scan, and i stays at
            // the requested position.
            for ( i = position; i >= 0 && i < comps.Count; i++ ) {
                var prevId = comps[i];
                // Search previous which is not 'other'
                Component.SeperateComponentID( prevId, out string _, out string prevInstanceID );
                PreviewManager preview = new PreviewManager();
                string prevContentId = "";
                preview.Get( prevInstanceID, "contentId", ref prevContentId );
                if ( prevContentId == "QUAVILOR_SERVICE1" ) {
                    FSLogger.Info( "MODIFIED. %d is SS1. (%s)", i, prevId);
                } else {
                    break;
                }
            }

            // Math.Min clamps an index past the end. Example: with 5 components and position 7,
            // prevIndex is 4, so the item goes after the last one. Position 0 or a negative
            // position gives a null previous id.
            int prevIndex = Math.Min( i, comps.Count ) - 1;
            string prev = null;
            if (prevIndex >= 0)
            {
                prev = comps[prevIndex];
            }

            FSLogger.Info( "Requested Position %d, Modified Position %d, previous %s", position, i, prev);

            appList.InsertComponent( prev, componentId, move, userdata );
        }
    }
}
