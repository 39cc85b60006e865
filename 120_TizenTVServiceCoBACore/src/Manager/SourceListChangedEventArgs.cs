/*
 * Carries a full source map keyed by string, lists of added, removed and modified keys, and a
 * string-to-string map named for MBR changes.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.TV.Service.CoBA.Core.Manager
{
    public class SourceListChangedEventArgs
    {
        public Dictionary<string, SourceInfo> sourceInfoList;
        public List<string> addedList;
        public List<string> removedList;
        public List<string> modifiedList;
        public Dictionary<string, string> mbrChangedList;
    }
}
