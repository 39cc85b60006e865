/*
 * Holds one home-screen video source entry (source, lock flags, play URL, display name and icon),
 * copies and compares such entries, and builds the key/value launch data for switching to it.
 * Compare sorts a change between two entries into none, UI-only (name and icon) or full. For
 * recent entries the lock state combines the stored lock flag with a rating lock and a PIN-based
 * temporary unlock. These two are refreshed from HomeVideoUtil queries by UpdateRatingLockState
 * and UpdateTempUnlockState.
 */
using System.Collections.Generic;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.TV.Service.ViewPlugin
{
    internal class HomeVideoSourceData
    {
        public Source source = Source.Undefined;
        public bool isTVPlus = false;
        public SourceMbrActivityIndex mbrIndex = SourceMbrActivityIndex.Undefined;
        public string action_play_url = "";
        public ActionType action_type = ActionType.Unknown;
        public string sourceName = "";
        public string sourceIcon = "";
        public bool isRecent = false;
        public bool isLock = false;
        /// <summary>
        /// ratingLock and tempUnlock are left out of Equals and CompareSourceData, so a change in
        /// only these two reports NotUpdated.
        /// </summary>
        bool ratingLock = false;
        bool tempUnlock = false;

        internal enum HomeVideoDataUpdateType
        {
            NotUpdated,
            FullUpdated,
            UIDataUpdated,
        };

        /// <summary>
        /// For non-recent entries only isLock counts. For recent ones a PIN unlock wins; otherwise
        /// the entry is locked if isLock or ratingLock is set. Example: recent, isLock false,
        /// ratingLock true, tempUnlock false gives locked; with tempUnlock true it gives unlocked.
        /// </summary>
        public bool LockState { get { return !isRecent ? isLock : (!tempUnlock && (isLock || ratingLock)); } }

        public HomeVideoSourceData() { }

        public HomeVideoSourceData(HomeVideoSourceData data)
        {
            this.source = data.source;
            this.isTVPlus = data.isTVPlus;
            this.mbrIndex = data.mbrIndex;
            this.action_play_url = data.action_play_url;
            this.action_type = data.action_type;
            this.sourceName = data.sourceName;
            this.sourceIcon = data.sourceIcon;
            this.isRecent = data.isRecent;
            this.isLock = data.isLock;
            // ratingLock is not copied and stays false until UpdateRatingLockState runs.
            // tempUnlock is queried again only for recent locked entries and otherwise stays
            // false.
            if (isRecent && isLock)
            {
                this.UpdateTempUnlockState();
            }
        }

        public void Print(string id)
        {
            FSLogger.DebugC("----------------------------");
            FSLogger.DebugC("ID: %s1", id);
            FSLogger.DebugC("source: %s1, mbr index: %s2", FSLogger.GetEnumName(source), FSLogger.GetEnumName(mbrIndex));
            FSLogger.DebugC("action_play_url: %s1, (%s2)", action_play_url, FSLogger.GetEnumName(action_type));
            FSLogger.DebugC("lock: %s1", (isLock == true) ? "locked" : "unlocked");
            if (isRecent)
            {
                FSLogger.DebugC("ratingLock: %s1, tempUnlock: %s2", ratingLock ? "locked" : "unlocked", tempUnlock ? "unlocked" : "");
            }
            FSLogger.DebugC("----------------------------");
        }

        /// <summary>
        /// Example: all fields equal except sourceIcon, so CompareSourceData is true and
        /// CompareUIData is false, giving UIDataUpdated. Any source-data difference gives
        /// FullUpdated, even if the name also changed. A null argument throws in Equals.
        /// </summary>
        public HomeVideoDataUpdateType Compare(HomeVideoSourceData other)
        {
            if (this.Equals(other))
            {
                return HomeVideoDataUpdateType.NotUpdated;
            }
            else if (this.CompareSourceData(other) && !this.CompareUIData(other))
            {
                return HomeVideoDataUpdateType.UIDataUpdated;
            }
            return HomeVideoDataUpdateType.FullUpdated;
        }

        public bool CompareSourceData(HomeVideoSourceData other)
        {
            return this.source == other.source &&
                this.isTVPlus == other.isTVPlus &&
                this.mbrIndex == other.mbrIndex &&
                this.action_play_url == other.action_play_url &&
                this.action_type == other.action_type &&
                this.isRecent == other.isRecent &&
                this.isLock == other.isLock;
        }

        public bool CompareUIData(HomeVideoSourceData other)
        {
            return this.sourceName == other.sourceName &&
                this.sourceIcon == other.sourceIcon;
        }

        public bool Equals(HomeVideoSourceData other)
        {
            return this.source == other.source &&
                this.isTVPlus == other.isTVPlus &&
                this.mbrIndex == other.mbrIndex &&
                this.action_play_url == other.action_play_url &&
                this.action_type == other.action_type &&
                this.sourceName == other.sourceName &&
                this.sourceIcon == other.sourceIcon &&
                this.isRecent == other.isRecent &&
                this.isLock == other.isLock;
        }

        public bool HasValidActionPlayUrl()
        {
            return !string.IsNullOrEmpty(action_play_url);
        }

        public Dictionary<string, string> GetLaunchData()
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            // An Undefined source leaves out both change_source and mbrIndex. Enum values are sent
            // as integer strings.
            if (source != Source.Undefined)
            {
                data.Add("change_source", ((int)source).ToString());
                data.Add("mbrIndex", ((int)mbrIndex).ToString());
            }
            else {
                FSLogger.ErrorC("Source is Undefined!!! Do not add change_source");
            }

            // Name and icon are added only as a pair, when both are non-empty.
            if (!string.IsNullOrEmpty(sourceName) && !string.IsNullOrEmpty(sourceIcon)) {
                data.Add("sourceName", sourceName);
                data.Add("sourceIcon", sourceIcon);
            }
            // The service URL is sent only for DTV sources, and only when it is non-empty.
            if (source == Source.DTV && HasValidActionPlayUrl())
            {
                data.Add("change_source_with_svcid", action_play_url);
            }
            // Added on every call. The keys above are all distinct, so Dictionary.Add cannot throw
            // on a duplicate here.
            data.Add("__K_RELOCATE_BELOW", DB.PACKAGE_NAME);
            return data;
        }

        public void UpdateRatingLockState(bool? state = null)
        {
            // An explicit state is stored as given, skipping every check below, including the DTV
            // and recent conditions.
            if (state != null)
            {
                ratingLock = (bool)state;
                return;
            }
            // Reset first so that every early return leaves the rating lock off: non-DTV or
            // non-recent entries, or parental lock disabled.
            ratingLock = false;
            if (source != Source.DTV || !isRecent)
            {
                return;
            }
            if(!HomeVideoUtil.IsParentalLockEnabled())
            {
                return;
            }

            // TV Plus channels read their own rating-lock state.
            if (isTVPlus)
            {
                ratingLock = HomeVideoUtil.GetCurrentTVPlusRatingLockedState();
            }
            else
            {
                ratingLock = HomeVideoUtil.GetCurrentTVRatingLockedState();
            }
            FSLogger.InfoC("Rating Lock: %s1", ratingLock ? "lock" : "unlock");
        }

        public void UpdateTempUnlockState()
        {
            // The same DTV and recent gate as the rating lock applies, so only recent DTV entries
            // can be PIN-unlocked.
            tempUnlock = false;
            if (source != Source.DTV || !isRecent)
            {
                return;
            }
            tempUnlock = HomeVideoUtil.ChannelIsUnlockedByPIN();
            FSLogger.InfoC("Unlock by pin: %s1", tempUnlock ? "unlock" : "lock");
        }

    }
}
