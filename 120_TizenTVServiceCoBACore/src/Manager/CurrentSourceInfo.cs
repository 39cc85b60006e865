/*
 * Keeps a shared, reference-counted table of sources keyed by source ID, each with a status.
 * Subclasses call Add when a source is taken into use and Remove when it is released, and Update
 * changes the status of an existing entry. GetCurrentSource reports an entry whose status is
 * Selected or higher. Every method locks the shared dictionary.
 */
using System.Collections.Generic;
using System.Linq;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core.Manager
{
    internal class CurrentSourceInfo
    {
        /// <summary>
        /// Aliases share values with the base members, so SourceChanged, FULL_CONN and Running all
        /// equal Selected (1). GetCurrentSource treats every value from Selected upward as current.
        /// </summary>
        public enum Status
        {
            None,
            Selected,
            Selected_TVPlus,
            // Names the Source component (010) uses.
            SourceChanged = Selected,
            TVPLUS = Selected_TVPlus,
            MbrDone = 3,
            External = 4,
            // Names the Live TV component (008) uses: a source selected (connected, running), TV Plus playing.
            FULL_CONN = Selected, Running = Selected, TVPLUS_PLAYING = Selected_TVPlus,
        }

        public class SourceInfoStatus
        {
            public int refCount = 0;
            public Status status = Status.None;

            public SourceInfoStatus(int refCount, Status status)
            {
                this.refCount = refCount;
                this.status = status;
            }
        }

        static private Dictionary<string, SourceInfoStatus> currentSource = new Dictionary<string, SourceInfoStatus>();

        protected static void Add(string sourceID)
        {
            lock (currentSource)
            {
                if (!currentSource.ContainsKey(sourceID))
                {
                    // A new entry starts at count 1 with status None, so it is not reported as
                    // current until Update raises its status.
                    currentSource.Add(sourceID, new SourceInfoStatus(1, Status.None));
                }
                else
                {
                    currentSource[sourceID].refCount++;
                }
                FSLogger.InfoC("[%s1] reference count : %d1", currentSource[sourceID].refCount, s1:sourceID);
            }
        }

        protected static void Remove(string sourceID)
        {
            lock (currentSource)
            {
                if (currentSource.ContainsKey(sourceID))
                {
                    currentSource[sourceID].refCount--;
                    FSLogger.InfoC("[%s1] reference count : %d1", currentSource[sourceID].refCount, s1: sourceID);

                    // Example: two Adds then one Remove leave a count of 1 and keep the entry. A
                    // second Remove drops it to 0 and deletes the entry along with its status.
                    if (currentSource[sourceID].refCount < 1)
                    {
                        currentSource.Remove(sourceID);
                    }
                }
                else
                {
                    FSLogger.ErrorC("[%s1] this cannot be happen!!!", s1: sourceID);
                }
            }
        }

        protected static void Update(string sourceID, Status status)
        {
            lock (currentSource)
            {
                if (currentSource.ContainsKey(sourceID))
                {
                    currentSource[sourceID].status = status;
                }
                else
                {
                    FSLogger.ErrorC("[%s1] this cannot be happen!!!", s1: sourceID);
                }
            }
        }

        protected static int GetCount(SourceType sourceType)
        {
            lock (currentSource)
            {
                // Matches by prefix, so a source ID is counted when it begins with the enum name
                // of sourceType.
                return currentSource.Where(item => item.Key.StartsWith(sourceType.ToString())).Count();
            }
        }

        public static void GetCurrentSource(out string sourceID, out Status status)
        {
            lock (currentSource)
            {
                // With no match, the default pair has a null Key and a null Value, so sourceID
                // comes back null and status falls back to None.
                var pair = currentSource.Where(item => item.Value.status >= Status.Selected).FirstOrDefault();

                sourceID = pair.Key;
                status = pair.Value?.status ?? Status.None;

                FSLogger.DebugC("[%s1|%s2]", s1:sourceID, s2:FSLogger.GetEnumName(status));
            }
        }
    }
}
