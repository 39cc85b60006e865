/*
 * A plain record pairing an activity name and index with a per-key support flag array.
 */
using Tizen.TV.System.Mbr;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core.Manager
{
    internal class MbrCacheEntry
    {
        public string ActivityName;
        public int ActivityIndex;
        public bool[] SupportedKeyMap;
    }
}
