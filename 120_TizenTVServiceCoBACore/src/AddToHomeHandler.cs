/*
 * Decides which external inputs (HDMI, USB-C, DisplayPort, AV and component) should get home
 * launcher tiles, by comparing each new source list against the previous one and by tracking setup
 * wizard state. The constructor reads the wizard mode, subscribes to wizard mode and wizard status
 * changes, and records a baseline source list and the HDMI detection states; the finalizer removes
 * both subscriptions. NotifySourceListChangedEvent is the main entry. When the wizard reports
 * "done" it adds tiles straight to launcher categories through AddSetupList. Otherwise, once setup
 * is over, it handles manual-setup changes first and then newly detected sources, and sends each
 * request to eventHandler.OnAddToHome through RequestAddToHome. Shared state links the paths:
 * previousSourceList is the diff baseline, the detection state maps collect HDMI inputs whose auto
 * detection failed, and these are flushed as Movable tiles when a device-setup wizard mode turns
 * OFF.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.System;

namespace Tizen.TV.Service.CoBA.Core
{
    /// <summary>
    /// Implements IConfigStrListener so that OnChange receives the wizard status changes registered
    /// in InitializeSetup.
    /// </summary>
    internal class AddToHomeHandler : IConfigStrListener
    {
        /// <summary>
        /// Vconf key watched through OnWizardModeVconfCallBack; its string value drives
        /// inSetupProcess and lastMbrSetupMode in OnSetupEvent.
        /// </summary>
        private static readonly string WIZARD_MODE_VCONF_KEY = "memory/wizard/wizard_mode";

        /// <summary>
        /// None selects ordinary hotplug handling in NotifySourceListChangedEvent. OnChange picks
        /// Initial when inSetupProcess is true at wizard completion and Other otherwise. Only
        /// Initial also adds sources that were not detected.
        /// </summary>
        internal enum SetupMode
        {
            None = -1,
            Initial,
            Other,
        }

        /// <summary>
        /// Mode sent with each source ID to OnAddToHome: hotplug detections get Movable for valid
        /// HDMI and Manual for other types, manual-setup additions get Manual or Instant by setting
        /// method, and flushed detection failures always get Movable.
        /// </summary>
        public enum AddToHomeMode
        {
            Instant = 0,
            Manual,
            Movable,
        }

        private IAddToHome eventHandler;
        /// <summary>
        /// Baseline for the next diff, keyed by source ID; it is null after a round that found no
        /// configurable source.
        /// </summary>
        private Dictionary<string, SourceInfo> previousSourceList;
        /// <summary>
        /// Last known HDMI detection (state, setter) pair per SourceType, e.g.
        /// ("unknown","autodetection"); it is updated on each failure check so that a failure is
        /// reported once per transition.
        /// </summary>
        private Dictionary<SourceType, Tuple<String, String>> previousDetectionStateList;
        /// <summary>
        /// HDMI inputs whose auto detection failed and that have not been detected since;
        /// UpdateDetectionFailedList keeps it free of duplicates.
        /// </summary>
        private List<SourceType> detectionFailedSourceList;
        private AppListManager alm    = null;
        /// <summary>
        /// True while the PNP or initial setup wizard runs, or while MBR setup is reported running;
        /// hotplug handling is suppressed while it is set.
        /// </summary>
        private bool inSetupProcess   = false;
        /// <summary>
        /// Previous wizard mode string; OnSetupEvent compares against it to tell when a device
        /// setup has just ended, and it also controls directAdd and the OOBE check.
        /// </summary>
        private String lastMbrSetupMode = "OFF";

        /// <summary>
        /// Order matters: InitializeSetup sets the setup flags before anything else, then the
        /// candidate list taken from SourceManager becomes the baseline, so the first hotplug diff
        /// compares against the sources present at startup.
        /// </summary>
        public AddToHomeHandler(IAddToHome eventHandler)
        {
            FSLogger.DebugC("Create AddToHomeHandler");
            this.eventHandler = eventHandler;
            InitializeSetup();

            alm = new AppListManager(null);
            Dictionary<string, SourceInfo> candidateList;
            GetCandidateSourceList(null, out candidateList);
            previousSourceList = candidateList;

            InitDetectionState();
        }
        /// <summary>
        /// Removes the two subscriptions made in InitializeSetup; this runs only when the garbage
        /// collector finalizes the handler.
        /// </summary>
        ~AddToHomeHandler()
        {
            alm = null;
            FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.WIZARD_INFO_WIZARD_STATUS, this);
            Vconf.IgnoreKeyChanged(WIZARD_MODE_VCONF_KEY, OnWizardModeVconfCallBack);
        }

        /// <summary>
        /// Passing null or an empty list makes GetCandidateSourceList fetch the current list from
        /// SourceManager, which is what OnChange does at wizard completion.
        /// </summary>
        public void NotifySourceListChangedEvent(Dictionary<string, SourceInfo> fullSourceList, SetupMode setup = SetupMode.None)
        {
            Dictionary<String, SourceInfo> currentSourceList;
            GetCandidateSourceList(fullSourceList, out currentSourceList);
            // Storing the null baseline means the next GetDetectedList call sees no previous
            // entries and treats every source that has a detected name as new.
            if (currentSourceList == null || currentSourceList.Count() == 0)
            {
                FSLogger.InfoC("No SOURCE to Handle AddToHome!!!");
                previousSourceList = currentSourceList;
                return;
            }
            // Any setup mode bypasses the diff logic and the inSetupProcess check and goes
            // straight to adding tiles for setup.
            if (setup != SetupMode.None)
            {
                AddSetupList(currentSourceList, setup);
            }
            else
            {
                // During setup, changes are not reported, but the baseline is still replaced at
                // the end, so those changes are not seen as new afterwards.
                if (IsInSetupProcess() == false)
                {
                    // Runs before the manual-setup check so that the HDMI detection state baseline
                    // advances on every non-setup change, even when the round ends early.
                    UpdateDetectionFailedList(currentSourceList);

                    // A manual-setup request takes precedence: when one is sent, detected-name
                    // changes in this same round are not requested.
                    if (AddManualSetupList(currentSourceList))
                    {
                        previousSourceList = currentSourceList;
                        return;
                    }
                    List<String> detectedSourceIDList;
                    GetDetectedList(previousSourceList, currentSourceList, out detectedSourceIDList);
                    if (detectedSourceIDList.Count > 0)
                    {
                        // Only sources reported as AutoDetection and not in the home theater
                        // category are requested. For example, a newly detected valid HDMI2 set by
                        // auto detection yields {"HDMI2": Movable}, while USB-C or DisplayPort
                        // would get Manual.
                        RequestAddToHome(detectedSourceIDList
                                        .Where(item => (currentSourceList[item].SettingMethod == SourceSettingMethod.AutoDetection &&
                                                        currentSourceList[item].SourceCategory != SourceCategory.HOME_THEATER))
                                        .ToDictionary(item => item, item => (IsAutoDetectionSupportSource(currentSourceList[item].SourceType)) ? AddToHomeMode.Movable : AddToHomeMode.Manual),
                                        AddToHomeManager.AddToHomeFrom.Hotplug);
                    }
                    // Every detected ID clears its failure entry, including IDs filtered out of
                    // the request above, because a later detection resolves the earlier failure.
                    foreach (String detectedSourceID in detectedSourceIDList)
                    {
                        RemoveFromDetectionFailedList(detectedSourceID);
                    }
                }
            }
            previousSourceList = currentSourceList;
        }

        /// <summary>
        /// Unlike the hotplug path, tiles are added directly to categories with AddSourceBG rather
        /// than through eventHandler. Media category items are batched into one pipe-separated
        /// string and added in a single call at the end.
        /// </summary>
        private void AddSetupList(Dictionary<String, SourceInfo> currentSourceList, SetupMode setupMode)
        {
            FSLogger.DebugC("[%s1] Check Setup list", setupMode);

            List<String> detectedList;
            List<String> notDetectedList;
            // A false return means both the detected list and the not-detected list are empty.
            if (GetSourceListForSetup(currentSourceList, out detectedList, out notDetectedList) == false)
            {
                FSLogger.DebugC("empty setup list");
                return;
            }
            FSLogger.DebugC("detected source count: %d1, not detected source count: %d2", detectedList.Count, notDetectedList.Count);

            string categoryAppendData = "";
            foreach (String id in detectedList)
            {
                SourceInfo sInfo;
                // IDs without SourceInfo or without a component ID are logged and skipped, so one
                // bad entry does not stop the others.
                SourceManager.GetInstance().GetSourceInfo(id, out sInfo);
                if (sInfo == null)
                {
                    FSLogger.ErrorC("   No source info [%s1]", id);
                    continue;
                }

                String componentID = GenerateComponentID(sInfo.SourceType, id);
                if (string.IsNullOrEmpty(componentID))
                {
                    FSLogger.ErrorC("id is null [%s1]", id);
                    continue;
                }
                Component category = null;
                int index = -1;
                // CheckCategory fills the category that should receive this component; when it
                // stays null the source gets no tile, and only the log lines below run.
                Singleton<AddToHomeManager>.GetInstance().CheckCategory(componentID, AddToHomeManager.AddType.Source, ref category, ref index);
                FSLogger.ErrorC(category?.ID);

                // Media category entries are appended with a trailing pipe; for example,
                // components "X" and "Y" give "X|Y|".
                if (category?.ID == "d/media.category")
                {
                    categoryAppendData = categoryAppendData + componentID + "|";
                }
                else
                {
                    category?.AddSourceBG(componentID, AddToHomeManager.AddToHomeFrom.Setup);
                }
                FSLogger.InfoC("  addtohome source - [%s1][%s2]", componentID, category?.ID);
            }

            // If not in non-PNP setup case, also notDetectedList should be added.
            if (setupMode == SetupMode.Initial && notDetectedList.Count > 0) 
            {
                // Not-detected sources always go to the media category, without the CheckCategory
                // lookup used for detected ones.
                foreach (String id in notDetectedList)
                {
                    SourceInfo sInfo;
                    SourceManager.GetInstance().GetSourceInfo(id, out sInfo);
                    if (sInfo == null)
                    {
                        FSLogger.ErrorC("   No source info [%s1]", id);
                        continue;
                    }

                    String componentID = GenerateComponentID(sInfo.SourceType, id);
                    if (string.IsNullOrEmpty(componentID))
                    {
                        FSLogger.ErrorC("id is null [%s1]", id);
                        continue;
                    }
                    categoryAppendData = categoryAppendData + componentID + "|";
                    FSLogger.InfoC("  addtohome source - [%s1][%s2]", componentID, "d/media.category");
                }
            }
            // The media category is looked up only when something was batched for it.
            if (!String.IsNullOrEmpty(categoryAppendData))
            {
                Component mcategory = null;
                List<Component> fmcategorys = new List<Component>();
                // Takes the first component returned for "s/firstscreen" and searches its child
                // components for the media category by ID.
                AppListManager.GetInstance().GetComponents("s/firstscreen", ref fmcategorys, 1, 1);
                foreach (Component fmcategory in fmcategorys[0].m_control.listComponent)
                {
                    if (fmcategory.ID == "d/media.category")
                    {
                        mcategory = fmcategory;
                        break;
                    }
                }
                // Without a media category, all batched sources are dropped for this setup round.
                if (mcategory == null)
                {
                    FSLogger.ErrorC("Can not find media category. notDetectedList count: %d1", notDetectedList.Count);
                    return;
                }
                FSLogger.ErrorC(mcategory?.ID);
                mcategory?.AddSourceBG(categoryAppendData, AddToHomeManager.AddToHomeFrom.Setup);
                FSLogger.InfoC("  AddSourceBG to Meida - [%s1]", categoryAppendData);
            }
        }

        /// <summary>
        /// Returns true only when a request was sent, which tells the caller to skip hotplug
        /// detection for this round.
        /// </summary>
        private bool AddManualSetupList(Dictionary<String, SourceInfo> currentSourceList)
        {
            Dictionary<string, AddToHomeMode> addToHomeSourceList;
            if (MakeManualSetupList(currentSourceList, out addToHomeSourceList) == false 
                || addToHomeSourceList == null || addToHomeSourceList.Count == 0)
            {
                return false;
            }

            // Tiles are added directly, without the usual confirmation path, only when the last
            // wizard mode was PROVIDER_RECOMMEND_SETUP.
            bool directAdd = lastMbrSetupMode == "PROVIDER_RECOMMEND_SETUP" ? true: false;

            RequestAddToHome(addToHomeSourceList, AddToHomeManager.AddToHomeFrom.ManualSetup, directAdd);

            return true;
        }

        /// <summary>
        /// The result is filtered to configurable input types, and an empty result becomes null;
        /// callers test for null as well as for zero count.
        /// </summary>
        private void GetCandidateSourceList(Dictionary<String, SourceInfo> fullSourceList, out Dictionary<String, SourceInfo> candidateList)
        {
            candidateList = new Dictionary<string, SourceInfo>();
            if (fullSourceList == null || fullSourceList.Count == 0)
            {
                // Check real TV sources form MBR through TVService
                SourceManager.GetInstance().GetCurrentSourceInfoList(out fullSourceList);
            }
            // Iterates over a copy of the keys; fullSourceList may be the caller's dictionary or
            // one filled by SourceManager.
            List<String> keyList = fullSourceList.Keys.ToList();
            foreach (String id in keyList)
            {
                if (IsConfigurableSource(fullSourceList[id].SourceType))
                {
                    candidateList.Add(id, fullSourceList[id]);
                    SourceManager.PrintSourceInfo(fullSourceList[id]);
                }
            }
            // Full source list count: 0
            if (candidateList.Count() == 0)
            {
                candidateList = null;
            }
        }

        // Setup SourceList = connected(detected) + not connected(non-detected)
        // 1. Connected source only 
        // - HDMI1 ~ HDMI4 : have a detectedSource name value
        // - USB-C (USB_C) : have a detectedSource name value
        // - DISPLAYPORT   : have a detectedSource name value
        // 2. Not connected source (user can have a chance to connect them)
        // - Need detectable but not connected source for the case like TAB.
        // - HDMI1 ~ HDMI4 : have a detectedSource name value
        // - USB-C (USB_C) : have a detectedSource name value
        // - DISPLAYPORT   : have a detectedSource name value
        // - AV1           : non-detectable
        // - AV2           : non-detectable
        // - AV3           : non-detectable
        // COMP1           : non-detectable
        // COMP2           : non-detectable
        // COMP3           : non-detectable
        private bool GetSourceListForSetup(Dictionary<String, SourceInfo> fullSourceList, out List<String> addToHomeSourceListForSetup, out List<String> notDetectedList)
        {
            // Non-HDMI types (USB-C, DisplayPort, AV, component) are always kept. Valid HDMI
            // inputs are kept only when NeedToAddDetectedSources allows it, so during OOBE without
            // auto-detection support every HDMI is left out of both lists.
            FSLogger.DebugC("GetAddToHomeSetupSourceList");

            addToHomeSourceListForSetup = new List<String>();
            bool needToAddDetectedSources = NeedToAddDetectedSources();
            Dictionary<string, SourceInfo> detectableSourceList = fullSourceList?
                .Where(kvp =>
                {
                    if (IsAutoDetectionSupportSource(kvp.Value.SourceType))
                    {
                        FSLogger.DebugC("... Check %s1. (needToAddDetectedSources: %s2)", kvp.Value.SourceType, (needToAddDetectedSources) ? "T" : "F");
                        return needToAddDetectedSources;
                    }
                    // Add all non-Auto detection source
                    return true;
                })
                .ToDictionary(kvp => kvp.Key, kvp => kvp.Value) ?? new Dictionary<string, SourceInfo>();

            if (detectableSourceList.Count > 0)
            {
                // Detected source List
                GetDetectedList(null, detectableSourceList, out addToHomeSourceListForSetup);
            }
            else
            {
                FSLogger.Error("detectableSourceList empty");
            }

            // Everything kept but not detected, including AV, component and MISC or Invalid
            // category inputs. For example, HDMI1 named "PC", HDMI2 without a name and AV1 give
            // [HDMI1] detected and [HDMI2, AV1] not detected.
            notDetectedList = detectableSourceList.Keys.Except(addToHomeSourceListForSetup).ToList();
            // Home theater sources are removed only after the not-detected list is built, so a
            // detected home theater ends up in neither list.
            addToHomeSourceListForSetup = addToHomeSourceListForSetup.Where(item =>
                detectableSourceList[item].SourceCategory != SourceCategory.HOME_THEATER).ToList();

            foreach (var item in detectableSourceList)
            {
                FSLogger.Error("detectable:: " + item.Key + ", " + item.Value.EditName);
            }
            foreach (string item in notDetectedList)
            {
                FSLogger.Error("notDetectedList:: " + item);
            }
            foreach (string item in addToHomeSourceListForSetup)
            {
                FSLogger.Error("addtohome:: " + item);
            }

            bool result = (notDetectedList.Count > 0 || addToHomeSourceListForSetup.Count > 0) ? true : false;
            return result;
        }

        /// <summary>
        /// Candidates come from SourceManager's added and modified lists; only those with a
        /// detected name are considered, and only live TV cable boxes that are fully changed get a
        /// tile.
        /// </summary>
        private bool MakeManualSetupList(Dictionary<String, SourceInfo> sourceList, out Dictionary<string, AddToHomeMode> addToHomeSourceList)
        {
            FSLogger.InfoC("MakeManualSetupList");

            List<String> validSourceIDList;
            GetAddedAndModifiedSourceIDList(sourceList, out validSourceIDList);

            if (validSourceIDList.Count() == 0)
            {
                addToHomeSourceList = null;
                return false;
            }
            addToHomeSourceList = new Dictionary<string, AddToHomeMode>();

            foreach (String sourceID in validSourceIDList)
            {
                // ContainsKey also guards against an ID that appears in both the added and the
                // modified list.
                if (!string.IsNullOrEmpty(sourceList[sourceID].DetectedName))
                {
                    // If LiveTV cabel box is newly connected, tile need to be added instantly.
                    if (SourceManager.GetInstance().IsLiveTVCableBox(sourceList[sourceID]) &&
                        IsFullyChanged(sourceID, sourceList[sourceID]) &&
                        !addToHomeSourceList.ContainsKey(sourceID))
                    {
                        // Auto-detected boxes are left to the hotplug path in
                        // NotifySourceListChangedEvent, which requests AutoDetection sources.
                        if (sourceList[sourceID].SettingMethod == SourceSettingMethod.AutoDetection)
                        {
                            FSLogger.InfoC("%s1 is detected by auto detection. Skip to manual add", sourceID);
                            continue;
                        }
                        addToHomeSourceList.Add(sourceID, (sourceList[sourceID].SettingMethod == SourceSettingMethod.Manual) ? AddToHomeMode.Manual : AddToHomeMode.Instant);
                    }
                    else
                    {
                        FSLogger.ErrorC("Cannot AddToHome - CUR:[%s1]", sourceList[sourceID].SourceType);
                    }
                    // Every candidate with a detected name clears its type's failure entry,
                    // whether or not a tile is requested.
                    RemoveFromDetectionFailedList(sourceList[sourceID].SourceType);
                }
            }
            // Full fillable list count: 0
            if (addToHomeSourceList.Count() == 0)
            {
                addToHomeSourceList = null;
                return false;
            }
            return true;
        }

        /// <summary>
        /// A source with no baseline entry counts as fully changed. Otherwise all five fields must
        /// differ as shown, with the current method Manual. If not, the result falls back to
        /// whether SourceManager's MBR changed list has this ID among its values.
        /// </summary>
        private bool IsFullyChanged(String sourceID, SourceInfo current)
        {
            // NOTE: If fully changed add to home does not worked, modify it with the conditions related SourceSettingMethod.
            bool isFully = true;
            SourceInfo preVious;
            if (previousSourceList != null && previousSourceList.TryGetValue(sourceID, out preVious))
            {
                isFully =  preVious.DetectedName != current.DetectedName &&
                            preVious.EditName != current.EditName &&
                            preVious.SettingMethod != current.SettingMethod &&
                            current.SettingMethod == SourceSettingMethod.Manual &&
                            preVious.SourceCategory != current.SourceCategory; // Cable -> Cable STB
                
                // special case: it exists in MbrChangedList but not fully changed
                if (isFully == false)
                {
                    FSLogger.DebugC("Is not fully changed, but exists in MbrChangedList!");
                    Dictionary<string, string> mbrChangedList;
                    SourceManager.GetInstance().GetMbrChangedList(out mbrChangedList);
                    isFully = mbrChangedList.Any(kvp => kvp.Value == sourceID);
                }
            }
            FSLogger.ErrorC("[%s1] is fully changed ---> %s2", sourceID, (isFully) ? "T" : "F");
            return isFully;
        }

        /// <summary>
        /// Any exception while building the ID is logged and turns into null; callers skip null or
        /// empty IDs.
        /// </summary>
        public static String GenerateComponentID(SourceType sourceType, String sourceID)
        {
            try
            {
                return Component.ComponentID(SourceIDConverter.SourceClassID(sourceType), sourceID);
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
            return null;
        }

        /// <summary>
        /// Only IDs starting with HDMI, AV or COMP are taken; an ID in both the added and the
        /// modified list is listed twice.
        /// </summary>
        private void GetAddedAndModifiedSourceIDList(Dictionary<String, SourceInfo> sourceList, out List<String> sourceIDList)
        {
            sourceIDList = new List<string>();
            
            List<String> addedList;
            SourceManager.GetInstance().GetAddedList(out addedList);
            foreach (string added in addedList.Where(id => (id.StartsWith("HDMI") || id.StartsWith("AV") || id.StartsWith("COMP"))))
            {
                if (sourceList.ContainsKey(added))
                {
                    sourceIDList.Add(added);
                    FSLogger.ErrorC("Added - Candidates : [%s1]", added);
                    SourceManager.PrintSourceInfo(sourceList[added]);
                }
                else
                {
                    FSLogger.ErrorC("Non-exist [%s1]", added);
                }
            }

            List<String> modifiedList;
            SourceManager.GetInstance().GetModifiedList(out modifiedList);
            foreach (string modified in modifiedList.Where(id => (id.StartsWith("HDMI") || id.StartsWith("AV") || id.StartsWith("COMP"))))
            {
                if (sourceList.ContainsKey(modified))
                {
                    sourceIDList.Add(modified);
                    FSLogger.ErrorC("Modified - Candidates : [%s1]", modified);
                    SourceManager.PrintSourceInfo(sourceList[modified]);
                }
                else
                {
                    FSLogger.ErrorC("Non-exist [%s1]", modified);
                }
            }
        }

        /// <summary>
        /// Inspect detected source id from source list.
        /// Detected source is
        ///      1) not availiable to meet option at first but
        ///      2) available depend on condition or situation.
        ///      3) can be settled by MBR setup automatically.
        ///
        /// * Ex. USB-C, DP
        ///
        /// Detect condition/situation
        /// 1. The case of sourceInfo has HDMICEC or DRM info
        /// 2. previous sourceInfo doesn't have detect name(not detectable.)
        /// 3. current sourceInfo has detect name.
        /// </summary>
        private void GetDetectedList(Dictionary<String, SourceInfo> preSourceList, Dictionary<String, SourceInfo> postSourceList, out List<String> detectedList)
        {
            // A null baseline is allowed and means "first run": any source with a detected name
            // counts as new.
            detectedList = new List<string>();
            if (postSourceList == null)
            {
                FSLogger.ErrorC("postSourceList is null!!!");
                return;
            }
            FSLogger.ErrorC("GetAddToHomeSourceList");

            // - Check DetectedName change
            // : Same detected device, MBR detect procedure twice or more.
            // - Check DetectedName & SourceSettingMethod change
            // PC source Error case(md160w/md160h): change from detected (HDMICEC or DRM) to not detected
            // when the device connected to HDMI2.0 -> HDMI1.4(HDMIDISPLAYHW_INITIAL_SETUP : SOURCE_INFO_SETTING_METHOD : Manual)
            //
            // - otherwise not detected
            // : Not Related. Please make sure auto detection enabled.
            // case 1)Device connected to hdmi1.4 HDMIDISPLAYHW_INITIAL_SETUP : SOURCE_INFO_SETTING_METHOD : Manual
            // case 2)Device connected to hdmi2.0 HDMIDISPLAYHW_INITIAL_SETUP : SOURCE_INFO_SETTING_METHOD : AutoDetection
            foreach (KeyValuePair<String, SourceInfo> item in postSourceList)
            {
                // only supplement source. older product does not have DP type
                if (!IsAutoDetectionSupportSource(item.Value.SourceType) && item.Value.SourceType != SourceType.USB_C && item.Value.SourceType != SourceType.DISPLAYPORT)
                {
                    continue;
                }

                // New: no baseline entry for this ID and a non-empty detected name.
                bool hasNewDetectedName = (preSourceList == null || !preSourceList.ContainsKey(item.Key)) && // has no previous SourceList(pre-run) or has no item in PrevSourceList
                                            item.Value.DetectedName != null && item.Value.DetectedName.Length > 0;
                if (hasNewDetectedName)
                {
                    FSLogger.ErrorC("hasNewDetectedName : [%s1]", item.Value.DetectedName);
                }

                // Modified: a baseline entry exists and the non-empty detected name differs from
                // it; e.g. "" becoming "Game" qualifies, but "Game" becoming "" does not.
                bool hasModifiedDetectedName = !(preSourceList == null || !preSourceList.ContainsKey(item.Key)) && // has no previous SourceList(pre-run) or has no item in PrevSourceList
                                            item.Value.DetectedName != null && item.Value.DetectedName.Length > 0 &&
                                            item.Value.DetectedName != preSourceList[item.Key].DetectedName;
                if (hasModifiedDetectedName)
                {
                    FSLogger.ErrorC("hasModifiedDetectedName : [%s1] -> [%s2]", preSourceList[item.Key].DetectedName, item.Value.DetectedName);
                }

                // Only a device detected exactly as "PC" counts when its setting method changes,
                // e.g. from AutoDetection to Manual, even though its name stays the same.
                bool hasSettingMethodChangedDevice = !(preSourceList == null || !preSourceList.ContainsKey(item.Key)) &&
                                                    item.Value.DetectedName == "PC" &&
                                                    item.Value.SettingMethod != preSourceList[item.Key].SettingMethod;
                if (hasSettingMethodChangedDevice)
                {
                    FSLogger.ErrorC("hasSettingMethodChangedDevice : [%s1] - [%s2] -> [%s3]",
                                            item.Value.DetectedName, preSourceList[item.Key].SettingMethod, item.Value.SettingMethod);
                }

                if (hasNewDetectedName || hasModifiedDetectedName || hasSettingMethodChangedDevice)
                {
                    // Sources that SourceManager places in MISC or Invalid are never reported,
                    // even when a trigger matched.
                    SourceCategory sourceCategory = SourceManager.GetInstance().SourceCategory(item.Value);
                    if (sourceCategory == SourceCategory.MISC || sourceCategory == SourceCategory.Invalid)
                    {
                        continue;
                    }
                    detectedList.Add(item.Key);
                    FSLogger.ErrorC("Detected : %s1 (%s2, %s3)", item.Key, item.Value.DetectedName, sourceCategory);
                    SourceManager.PrintSourceInfo(item.Value);
                }
            }
        }

        /// <summary>
        /// Wraps this handler, the ID-to-mode map, the origin and directAdd in one event object; an
        /// empty or null map sends nothing.
        /// </summary>
        private void RequestAddToHome(Dictionary<string, AddToHomeMode> sourceList, AddToHomeManager.AddToHomeFrom from, bool directAdd = false)
        {
            FSLogger.InfoC("RequestAddToHome");
            if (sourceList == null || sourceList.Count() == 0)
            {
                FSLogger.ErrorC("Empty SourceList for AddToHome");
                return;
            }
            eventHandler.OnAddToHome(new FSEventManager.Object(this, sourceList, from, directAdd));
        }

        /// <summary>
        /// Auto detection support here is exactly SourceManager's valid-HDMI check, so USB-C and
        /// DisplayPort are treated as non-auto-detecting.
        /// </summary>
        private static bool IsAutoDetectionSupportSource(SourceType sourceType)
        {
            if (SourceManager.GetInstance().IsValidHdmiSource(sourceType) == true)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Defines the candidate set that GetCandidateSourceList keeps: valid HDMI, USB-C,
        /// DisplayPort, AV1 to AV3 and COMP1 to COMP3.
        /// </summary>
        private static bool IsConfigurableSource(SourceType sourceType)
        {
            if (IsAutoDetectionSupportSource(sourceType) ||
                sourceType == SourceType.USB_C ||
                sourceType == SourceType.DISPLAYPORT ||
                sourceType == SourceType.AV1 ||
                sourceType == SourceType.AV2 ||
                sourceType == SourceType.AV3 ||
                sourceType == SourceType.COMP1 ||
                sourceType == SourceType.COMP2 ||
                sourceType == SourceType.COMP3 )
            {
                return true;
            }
            return false;
        }

        //
        // Handle detection fail and timeout item for notifying user.
        // - Set previous auto detection state first.
        // - Check auto detection state change if wizard mode is set to off.
        // - Compare auto detection state(unkown)
        //   a) previous state : not_detected, current state : [ unknown(AD on) | no need(MBR) ]
        //   b) show pop-up only first time
        //

        private void InitializeSetup()
        {
            // Reads the current wizard mode before subscribing, so that flags are correct even if
            // no change is ever signalled.
            CheckInSetupProcessMode();
            Vconf.NotifyKeyChanged(WIZARD_MODE_VCONF_KEY, OnWizardModeVconfCallBack, IntPtr.Zero);
            FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.WIZARD_INFO_WIZARD_STATUS, this);
        }

        /// <summary>
        /// Records the starting HDMI detection state; when the configured HDMI count is zero or
        /// negative, the map stays empty and no failure is ever detected.
        /// </summary>
        private void InitDetectionState()
        {
            previousDetectionStateList = new Dictionary<SourceType, Tuple<String, String>>();
            detectionFailedSourceList = new List<SourceType>();

            Int32 hdmiCount = 0;
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.VARIANT_INFO_HDMI_COUNT, out hdmiCount);
            if (hdmiCount <= 0)
            {
                return;
            }
            // HDMI numbering is 1-based, up to the configured count; indices that SourceManager
            // does not consider valid, or whose state cannot be read, get no baseline.
            for (Int32 i = 1; i <= hdmiCount; ++i)
            {
                SourceType sourceType = SourceTypeConverter.GetHdmiSourceType(i);
                if (SourceManager.GetInstance().IsValidHdmiSource(sourceType) == false)
                {
                    continue;
                }
                Tuple<String, String> getStateSetter;
                if (SourceManager.GetInstance().GetHdmiDetectionStateAndSetter(sourceType, out getStateSetter))
                {
                    FSLogger.ErrorC("Add %s1 (%s2,%s3)", sourceType, getStateSetter.Item1, getStateSetter.Item2);      // e.g. Add HDMI1(unknown,autodetection)
                    previousDetectionStateList.Add(sourceType, getStateSetter);
                }
            }
        }

        /// <summary>
        /// Only the status value "done" triggers setup tile handling; Initial is passed when the
        /// wizard mode marked a PNP or initial setup.
        /// </summary>
        public void OnChange(FSConfigAdapter.StrKey key, string changedValue)
        {
            FSLogger.DebugC("key: %s1, value: %s2", key, changedValue);
            switch (key)
            {
                case FSConfigAdapter.StrKey.WIZARD_INFO_WIZARD_STATUS:
                    {
                        if (changedValue == "done")
                        {
                            NotifySourceListChangedEvent(null, (inSetupProcess) ? SetupMode.Initial : SetupMode.Other);
                        }
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// PNP and initial setup set inSetupProcess and record the mode. Device-setup modes only
        /// record the mode. Any other value falls back to the MBR-running flag (1 means running)
        /// and leaves lastMbrSetupMode unchanged.
        /// </summary>
        private bool CheckInSetupProcessMode()
        {
            String setupMode;
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.WIZARD_INFO_WIZARD_MODE, out setupMode);
            switch (setupMode)
            {
                case "PNP_SETUP":
                case "INITIAL_SETUP":
                    {
                        inSetupProcess = true;
                        lastMbrSetupMode = setupMode;
                    }
                    break;
                case "HOTPLUG_SETUP":
                case "UNIVERSAL_REMOTE_SETUP":
                case "PROVIDER_RECOMMEND_SETUP":
                    lastMbrSetupMode = setupMode;
                    break;
                default:
                    {
                        Int32 setupByMBR;
                        FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.RUNTIME_INFO_MBR_SETUP_RUNNING, out setupByMBR);
                        inSetupProcess = setupByMBR == 1;
                    }
                    break;
            }

            return inSetupProcess;
        }

        private void OnWizardModeVconfCallBack(IntPtr node, IntPtr userData)
        {
            // The vconf node pointer is copied into a VconfKeyNode, and its string value is read
            // as an ANSI string and passed as the single event parameter.
            VconfKeyNode key = Marshal.PtrToStructure<VconfKeyNode>(node);
            OnSetupEvent(new FSEventManager.Object(this, Marshal.PtrToStringAnsi(key.strValue)));
        }

        private bool IsInSetupProcess()
        {
            FSLogger.DebugC("%s1", (inSetupProcess) ? "T" : "F");
            return inSetupProcess;
        }

        /// <summary>
        /// The previous mode is tested before it is overwritten; for example HOTPLUG_SETUP followed
        /// by OFF runs NotifyDeviceSetupDone, while INITIAL_SETUP followed by OFF only clears
        /// inSetupProcess.
        /// </summary>
        private void OnSetupEvent(FSEventManager.Object context)
        {
            FSLogger.DebugC("OnSetupEvent for MAIN Thread");
            String changedValue = (String)context.param[0];
            FSLogger.InfoC("OnSetupEvent: [%s1]", changedValue);

            // If Device setup is finished by quick setup, source tiles on the home launcher should be set.
            bool isDeviceSetupDone = false;
            if (DeviceSetupMode(lastMbrSetupMode))
            {
                isDeviceSetupDone = true;
            }
            lastMbrSetupMode = changedValue;

            // Device-setup modes and other values leave inSetupProcess as it was; only PNP or
            // initial setup sets it and only "OFF" clears it.
            switch (changedValue)
            {
                case "PNP_SETUP":
                case "INITIAL_SETUP":
                    inSetupProcess = true;
                	break;
                case "OFF":
                    {
                        inSetupProcess = false;
                        if (isDeviceSetupDone)
                        {
                            NotifyDeviceSetupDone();
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        private bool DeviceSetupMode(string setupMode)
        {
            return (setupMode == "HOTPLUG_SETUP" || 
                    setupMode == "UNIVERSAL_REMOTE_SETUP" || 
                    setupMode == "PROVIDER_RECOMMEND_SETUP");
        }

        /// <summary>
        /// Uses the unfiltered current list from SourceManager; failed inputs are sent as Movable
        /// tiles keyed by their SourceType name.
        /// </summary>
        private void NotifyDeviceSetupDone()
        {
            Dictionary<string, SourceInfo> postSourceList;
            SourceManager.GetInstance().GetCurrentSourceInfoList(out postSourceList);
            UpdateDetectionFailedList(postSourceList);

            // If auto detection failed case, source tiles should be set in the launcher during setup.
            if (detectionFailedSourceList.Count > 0)
            {
                Dictionary<string, AddToHomeMode> addToHomeSourceList = detectionFailedSourceList.ToDictionary(item => item.ToString(), item => AddToHomeMode.Movable);

                foreach (KeyValuePair<string, AddToHomeMode> item in addToHomeSourceList)
                {
                    FSLogger.DebugC("Request Add: %s1", item.Key);
                }

                // Cleared before the request so that the same failures are not sent again by a
                // later device setup.
                detectionFailedSourceList.Clear();

                RequestAddToHome(addToHomeSourceList, AddToHomeManager.AddToHomeFrom.Hotplug);
            }
        }

        /// <summary>
        /// Adds newly failed types without duplicates; entries leave only through
        /// RemoveFromDetectionFailedList or NotifyDeviceSetupDone.
        /// </summary>
        private void UpdateDetectionFailedList(Dictionary<String, SourceInfo> currentSourceList)
        {
            List<SourceType> failedList = new List<SourceType>();
            GetDetectionFailedSourceList(currentSourceList, ref failedList);
            foreach (SourceType item in failedList)
            {
                if (detectionFailedSourceList.Contains(item))
                {
                    continue;
                }
                FSLogger.DebugC("Add %s1", item);
                detectionFailedSourceList.Add(item);
            }
        }

        /// <summary>
        /// Only valid HDMI sources with a recorded baseline are checked. A failure is a move from
        /// "not_detected" to ("no_need","mbr") or ("unknown","autodetection"). The baseline is then
        /// overwritten, so each transition is reported once.
        /// </summary>
        private void GetDetectionFailedSourceList(Dictionary<String, SourceInfo> curSourceList, ref List<SourceType> failedList)
        {
            if (curSourceList == null)
            {
                FSLogger.ErrorC("postSourceList is null!!!");
                return;
            }

            foreach (var item in curSourceList)
            {
                if (IsAutoDetectionSupportSource(item.Value.SourceType) == false)
                {
                    FSLogger.DebugC("no auto detectable. %s1", item.Value.SourceType);
                    continue;
                }

                if (previousDetectionStateList.ContainsKey(item.Value.SourceType) == false)
                {
                    FSLogger.DebugC("no ContainsKey. %s1", item.Value.SourceType);
                    continue;
                }

                Tuple<String, String> preState;
                if (previousDetectionStateList.TryGetValue(item.Value.SourceType, out preState) == false || preState == null)
                {
                    FSLogger.InfoC("fail get value. %s1", item.Value.SourceType);
                    continue;
                }

                Tuple<String, String> newState;
                SourceManager.GetInstance().GetHdmiDetectionStateAndSetter(item.Value.SourceType, out newState);
                FSLogger.DebugC("[%s1] %s2,%s3 -> %s4,%s5", item.Value.SourceType, preState.Item1, preState.Item2, newState.Item1, newState.Item2);

                if (preState.Item1 == "not_detected")
                {
                    if (newState.Item1 == "no_need" && newState.Item2 == "mbr")
                    {
                        FSLogger.InfoC("Add %s1 to failedList", item.Value.SourceType);
                        failedList.Add(item.Value.SourceType);
                    }
                    else if (newState.Item1 == "unknown" && newState.Item2 == "autodetection")
                    {
                        FSLogger.InfoC("Add %s1 to failedList", item.Value.SourceType);
                        failedList.Add(item.Value.SourceType);
                    }
                }
                // The stored state is updated even when no failure is found, so the next call
                // compares against this state.
                previousDetectionStateList[item.Value.SourceType] = newState;
            }
        }

        private void RemoveFromDetectionFailedList(String sourceID)
        {
            // Only IDs containing "HDMI" are handled; for example "HDMI1/abc" is cut at the first
            // slash to "HDMI1" and parsed case-insensitively as a SourceType.
            if (sourceID == null || sourceID.Contains("HDMI") == false)
            {
                return;
            }
            if (sourceID.Contains("/"))
            {
                sourceID = sourceID.Substring(0, sourceID.IndexOf("/")); 
            }
            SourceType sourceType = (SourceType)Enum.Parse(typeof(SourceType), sourceID, true);
            FSLogger.InfoC("%s1 -> %s2. Check to remove from detection failed list", sourceID, sourceType);
            if (IsAutoDetectionSupportSource(sourceType))
            {
                RemoveFromDetectionFailedList(sourceType);
            }
        }

        /// <summary>
        /// Removing a type that is not in the list does nothing.
        /// </summary>
        private void RemoveFromDetectionFailedList(SourceType sourceType)
        {
            if (detectionFailedSourceList.Contains(sourceType))
            {
                FSLogger.ErrorC("Remove from detectionFailedSourceList. %s1", sourceType);
                detectionFailedSourceList.Remove(sourceType);
            }
        }

        /// <summary>
        /// For some TVs,
        /// Auto detection is not supported, but add to home is needed during OOBE.
        /// So, need to seperate this case from normal case.
        ///
        /// case 1) OOBE      : No                                   - Device not support OOBE           (Do not add to home)
        /// case 2) Intial    : No                                   - Device not support Auto detection (Do not add to home)
        /// case 3) Intital   : Yes, MBR not ready to add detected   - Timing problem                    (Do not add to home)
        /// case 4) Intital   : Yes, MBR ready                       - Normal case                       (Add Auto detected source to home)
        /// case 5) Non-Setup : -                                    - Normal case                       (Add Auto detected source to home)
        /// </summary>
        private bool NeedToAddDetectedSources()
        {
            if (FSSystemProperty.IsAutoDetectionOOBESupport == false && lastMbrSetupMode == "PNP_SETUP")
            {
                FSLogger.InfoC("Auto Detection is not supported during OOBE. Do not add source tiles to launcher.");
                return false;
            }
            return true;
        }
    }
}
