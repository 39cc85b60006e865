/*
 * Turns the platform's raw input-source list into a keyed snapshot and then into a change event.
 * GetLatestSourceInfoList fetches the list, drops or enriches each item into a SourceInfo keyed by
 * a generated source ID, and returns the snapshot only if a hash string of the list changed or
 * force is set. MakeSourceListChangedEventArgs consumes that snapshot: it diffs it against
 * previousSourceInfoList into added, removed, modified and MBR-changed lists and folds in pending
 * notDetectedRemovedList entries. It then publishes the snapshot and lists as the latest state
 * under sourceInfoLock, which the first method also reads under that lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Tizen.TV.Service.SourceList;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.System.Mbr;
using Tizen.TV.Broadcast.TVService;

namespace Tizen.TV.Service.CoBA.Core.Manager
{
    /// <summary>
    /// The class of Source Manager into Component Based Architecture.
    /// </summary>
    /// <since_tizen> 2 </since_tizen>
    public sealed partial class SourceManager : IConfigStrListener, FSPowerManager.IListener
    {
        /// <summary>
        /// Sets sourceInfoList to null in two cases: the fetch fails or returns no list, or the
        /// hash matches previousStringToHash and force is false. Callers must therefore treat null
        /// as "nothing to publish", not as an empty list.
        /// </summary>
        private void GetLatestSourceInfoList(out Dictionary<string, SourceInfo> sourceInfoList, bool force = false)
        {
            Dictionary<string, SourceInfo> latestSourceInfoList = new Dictionary<string, SourceInfo>();
            List<SourceItem> sourceList = null;
            List<string> mbrChangedCandidateList = new List<string>();

            if (!SourceListHelper.GetLatestSourceList(ref sourceList) || null == sourceList)
            {
                sourceInfoList = null;
                return;
            }

            Dictionary<SourceType, int> previousHdmiCount;
            // The per-SourceType counts come from the freshly fetched list and are only consumed
            // by BuildMbrChangedCondition for the HDMI cases below.
            SourceListHelper.GetSecondDepthHdmi(sourceList, out previousHdmiCount);

            Dictionary<string, SourceInfo> previousSourceInfoListTemp = new Dictionary<string, SourceInfo>();
            // Copies the shared snapshot under the lock so the loop reads a stable dictionary
            // without holding sourceInfoLock while it works.
            lock (sourceInfoLock)
            {
                previousSourceInfoListTemp = new Dictionary<string, SourceInfo>(previousSourceInfoList);
            }

            // The hash covers the whole fetched list, including items skipped below; USB items
            // append extra text later so USB detail changes also alter it.
            string stringToHash = SourceListHelper.BuildHashString(sourceList);
            int pcCount = 0;

            foreach (var sourceItem in sourceList)
            {
                if (null == sourceItem)
                {
                    continue;
                }
                else if (false == FSSystemProperty.IsUnpluggedSourceDisplayed && false == sourceItem.connectionState)
                {
                    FSLogger.ErrorC("SKIP -- [CS:" + (sourceItem.connectionState ? "T" : "F") + "|DN:" + sourceItem.detectedName + "|EN:" + sourceItem.editName
                        + "|IP:" + sourceItem.iconPath + "|LIP:" + sourceItem.launcherFocusedIconPath);
                    FSLogger.ErrorC("SKIP -- [LUIP:" + sourceItem.launcherUnfocusedIconPath + "|MAI:" + sourceItem.mbrActivityIndex + "|SM:" + sourceItem.settingMethod
                        + "|PS:" + sourceItem.powerState + "|ST:" + sourceItem.sourceType + "|UK:" + sourceItem.uniqueKey + "]");
                    continue;
                }

                SourceInfo sourceInfo = SourceListHelper.BuildSourceInfo(sourceItem);

                // Source types not listed here get only what BuildSourceInfo produced, with no
                // condition, category or MBR activity mode set.
                switch (sourceInfo.SourceType)
                {
                    case SourceType.AV1:
                    case SourceType.AV2:
                    case SourceType.AV3:
                    case SourceType.COMP1:
                    case SourceType.COMP2:
                    case SourceType.COMP3:
                    case SourceType.DISPLAYPORT:
                        {
                            SourceListHelper.BuildSourceCondition(ref sourceInfo);
                            sourceInfo.SourceCategory = _SourceCategory(sourceInfo);
                            sourceInfo.MbrActivityMode = _MbrActivityMode(sourceInfo);
                            break;
                        }
                    case SourceType.HDMI1:
                    case SourceType.HDMI2:
                    case SourceType.HDMI3:
                    case SourceType.HDMI4:
                    case SourceType.HDMI5:
                    case SourceType.HDMI6:
                    case SourceType.USB_C:
                    case SourceType.HDMI7:
                    case SourceType.HDMI8:
                        {
                            SourceListHelper.BuildSourceCondition(ref sourceInfo);
                            // HDMI-like sources also get MBR change detection, which is handed the
                            // entries already added to latestSourceInfoList, so its input depends
                            // on item order within sourceList.
                            SourceListHelper.BuildMbrChangedCondition(ref sourceInfo, ref mbrChangedCandidateList, previousSourceInfoListTemp, latestSourceInfoList, previousHdmiCount);
                            sourceInfo.SourceCategory = _SourceCategory(sourceInfo);
                            sourceInfo.MbrActivityMode = _MbrActivityMode(sourceInfo);
                            break;
                        }
                    case SourceType.USB:
                        {
                            SourceListHelper.UpdateUSBInfo(ref sourceInfo, sourceItem.uniqueKey);
                            stringToHash += SourceListHelper.BuildHashStringForUSB(sourceInfo);
                            break;
                        }
                    case SourceType.DLNA:
                        {
                            // A DLNA icon that is missing, zero-length or whose path makes
                            // FileInfo throw is cleared to null so the default icon is used; the
                            // source itself is kept.
                            if (!string.IsNullOrEmpty(sourceInfo.IconPath))
                            {
                                try
                                {
                                    FileInfo fileInfo = new FileInfo(sourceInfo.IconPath);
                                    if (false == fileInfo.Exists || 0 >= fileInfo.Length)
                                    {
                                        throw new FileNotFoundException("Cannot find " + sourceInfo.IconPath);
                                    }
                                }
                                catch (Exception e)
                                {
                                    sourceInfo.IconPath = null;
                                    FSLogger.ErrorC("Use Default Icon --> Exception: " + e.Message);
                                }
                            }
                            break;
                        }
                }

                // An item whose ID comes back null or empty, or whose ID generation throws, is
                // left out of the snapshot entirely.
                string sourceID = null;
                try
                {
                    sourceID = GenerateSourceID(sourceInfo);
                    if (string.IsNullOrEmpty(sourceID))
                    {
                        FSLogger.ErrorC("Cannot get SourceID");
                        continue;
                    }
                }
                catch (Exception e)
                {
                    FSLogger.ErrorC("Cannot get SourceID : " + e.Message);
                    continue;
                }

                // Both helpers look up the previous entry by sourceID, so they can only run after
                // the ID is generated.
                SourceListHelper.UpdateEditedSourceInfo(ref sourceInfo, sourceID, previousSourceInfoListTemp);
                SourceListHelper.UpdateSourceNameReplacedCondition(ref sourceInfo, sourceID, previousSourceInfoListTemp);
                // While sourceUpdateReady is false, the cached mounted entry for this ID is
                // removed through the helper.
                if (!sourceUpdateReady)
                {
                    SourceListHelper.RemoveCachedMountedItem(sourceID, sourceInfo);
                }

                if (SourceCategory.PC == sourceInfo.SourceCategory)
                {
                    ++pcCount;
                    FSLogger.InfoC(sourceID + " is PC. [pcCount: " + pcCount + "]");
                }

                // Dictionary.Add throws on a duplicate sourceID; the first item with that ID is
                // kept and later ones are discarded with a debug log.
                try
                {
                    latestSourceInfoList.Add(sourceID, sourceInfo);
                }
                catch (Exception e)
                {
                    FSLogger.DebugC("Exception: " + e.Message);
                    continue;
                }
            }

            FSLogger.InfoC("Total PC Count : " + pcCount);
            // When more than one PC source exists, every entry, PC or not, gets
            // IsSourceNameReplaced; for example pcCount 2 flags all entries, while pcCount 1 flags
            // none here.
            if (1 < pcCount)
            {
                foreach (var latestSourceInfo in latestSourceInfoList)
                {
                    FSLogger.InfoC(latestSourceInfo.Key + " set SourceCondition.IsSourceNameReplaced [PC Count: " + pcCount + "]");
                    latestSourceInfo.Value.Conditions |= SourceCondition.IsSourceNameReplaced;
                }
            }

            // previousStringToHash advances only when a list is returned, so an unchanged hash
            // returns null. Flags set after hashing, such as the PC name-replaced bit, never
            // affect the comparison.
            if (true == force || stringToHash != previousStringToHash)
            {
                sourceInfoList = latestSourceInfoList;
                previousStringToHash = stringToHash;
            }
            else
            {
                FSLogger.ErrorC("No Change!!!");
                sourceInfoList = null;
            }
        }

        /// <summary>
        /// Classifies IDs by set difference. Removed means in the previous snapshot only, added
        /// means in the latest only, and legacy means in both; a legacy ID whose SourceInfo.Equals
        /// fails is treated as modified.
        /// </summary>
        private void MakeSourceListChangedEventArgs(Dictionary<string, SourceInfo> latestSourceInfoList, out SourceListChangedEventArgs args)
        {
            Dictionary<string, SourceInfo> previousSourceInfoListTemp = new Dictionary<string, SourceInfo>();
            lock (sourceInfoLock)
            {
                previousSourceInfoListTemp = new Dictionary<string, SourceInfo>(previousSourceInfoList);
            }

            List<string> latestSourceIDList = new List<string>(latestSourceInfoList.Keys);
            foreach (var id in latestSourceIDList)
            {
                FSLogger.DebugC("Latest SourceID : " + id);
            }

            List<string> previousSourceIDList = new List<string>(previousSourceInfoListTemp.Keys);
            foreach (var id in previousSourceIDList)
            {
                FSLogger.DebugC("Previous SourceID : " + id);
            }

            List<string> removedList = previousSourceIDList.Except(latestSourceIDList).ToList<string>();
            FSLogger.DebugC("RemovedList : " + removedList.Count);
            foreach (var id in removedList)
            {
                FSLogger.DebugC("  Removed SourceID : " + id);
            }

            List<string> addedList = latestSourceIDList.Except(previousSourceIDList).ToList<string>();
            FSLogger.DebugC("AddedList : " + addedList.Count);
            foreach (var id in addedList)
            {
                FSLogger.DebugC("  Added SourceID : " + id);
            }

            List<string> modifiedList = new List<string>();
            List<string> legacyList = latestSourceIDList.Except(addedList).ToList<string>();
            FSLogger.DebugC("Legacy List : " + legacyList.Count);
            foreach (string id in legacyList)
            {
                // Indexing the previous copy cannot miss here, because legacy IDs are exactly
                // those present in both snapshots.
                if (latestSourceInfoList[id].Equals(previousSourceInfoListTemp[id]))
                {
                    FSLogger.DebugC("  No Change - SourceID : " + id);
                    continue;
                }
                FSLogger.DebugC("  Modified - SourceID : " + id);
                modifiedList.Add(id);
            }

            Dictionary<string, string> mbrChangedList = new Dictionary<string, string>();
            try
            {
                // Entries flagged MbrChanged map their ExtraPreSourceID (old ID) to their current
                // key (new ID). For old "A" becoming new "B", A is taken out of removedList, B out
                // of addedList, and B is reported as modified.
                List<string> mbrChangedKeyList = latestSourceInfoList.Where(kvp => (kvp.Value.Conditions & SourceCondition.MbrChanged) == SourceCondition.MbrChanged).Select(kvp => kvp.Key).ToList<string>();
                if (0 < mbrChangedKeyList.Count)
                {
                    FSLogger.DebugC("MbrChanged List exists --- Count:[" + mbrChangedKeyList.Count + "]");
                    List<string> mbrChangedKeyPreList = new List<string>();
                    foreach (var key in mbrChangedKeyList)
                    {
                        string oldKey = latestSourceInfoList[key].ExtraPreSourceID;
                        mbrChangedKeyPreList.Add(oldKey);
                        FSLogger.DebugC("  Old:[" + oldKey + "] --->>> New:[" + key + "]");
                        // A repeated or null old ID makes Dictionary.Add throw. The catch below
                        // then logs it and skips the remaining adjustments, leaving the lists as
                        // they stood at that point.
                        mbrChangedList.Add(oldKey, key);
                    }

                    foreach (var key in mbrChangedKeyList)
                    {
                        // A new ID that already existed in the previous snapshot and is not itself
                        // some entry's old ID is appended to removedList and taken out of
                        // modifiedList at this step.
                        if (previousSourceInfoListTemp.ContainsKey(key) && !mbrChangedList.ContainsKey(key))
                        {
                            FSLogger.InfoC("[" + key + "] should be removed!");
                            removedList.Add(key);
                            modifiedList.Remove(key);
                        }
                    }
                    removedList = removedList.Except(mbrChangedKeyPreList).ToList<string>();
                    foreach (var id in removedList)
                    {
                        FSLogger.DebugC("  -- Removed SourceID : " + id);
                    }

                    addedList = addedList.Except(mbrChangedKeyList).ToList<string>();
                    foreach (var id in addedList)
                    {
                        FSLogger.DebugC("  ++ Added SourceID : " + id);
                    }

                    // New IDs of MBR changes are reported as modified; Distinct then removes
                    // duplicates for IDs already found modified by the legacy comparison.
                    modifiedList.AddRange(mbrChangedKeyList);
                    foreach (var id in modifiedList)
                    {
                        FSLogger.DebugC("  ** Modified SourceID : " + id);
                    }

                    modifiedList = modifiedList.Distinct().ToList<string>();
                    foreach (var id in modifiedList)
                    {
                        FSLogger.DebugC("  **** Modified SourceID : " + id);
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.DebugC("Exception: " + e.Message);
            }

            if (false == sourceUpdateReady)
            {
                // Before sources are ready, the USB helper receives removedList and
                // latestSourceInfoList by reference and may alter both.
                SourceListHelper.CheckRemovedUSBList(ref removedList, ref latestSourceInfoList, previousSourceInfoListTemp);
            }

            // Pending IDs recorded as removed but appearing in none of the computed lists, neither
            // side of the MBR map included, are forced into removedList. The pending list is
            // cleared afterwards so each ID is handled once.
            if (0 < notDetectedRemovedList.Count)
            {
                foreach (var id in notDetectedRemovedList)
                {
                    if (string.IsNullOrEmpty(id))
                    {
                        continue;
                    }

                    if (addedList.Contains(id) || removedList.Contains(id) || modifiedList.Contains(id) || mbrChangedList.ContainsKey(id) || mbrChangedList.ContainsValue(id))
                    {
                        continue;
                    }

                    FSLogger.ErrorC("Cannot find [" + id + "] from all lists ==> remove");
                    removedList.Add(id);
                }
                notDetectedRemovedList.Clear();
            }

            // The three lists are passed by reference so the helper can adjust or replace them
            // before they are published.
            SourceListHelper.CoordinateList(ref mbrChangedList, ref removedList, ref modifiedList);

            lock (sourceInfoLock)
            {
                // The chained assignments store the same dictionary and list instances in both the
                // event args and the fields under one lock, so the published snapshot becomes the
                // baseline for the next diff.
                args = new SourceListChangedEventArgs()
                {
                    sourceInfoList = previousSourceInfoList = latestSourceInfoList,
                    addedList = latestAddedList = addedList,
                    removedList = latestRemovedList = removedList,
                    modifiedList = latestModifiedList = modifiedList,
                    mbrChangedList = latestMbrChangedList = mbrChangedList
                };
            }
        }
    }
}
