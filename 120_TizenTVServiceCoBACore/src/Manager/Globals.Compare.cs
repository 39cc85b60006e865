/*
 * Static comparison helpers: two predicates that test whether two SourceInfo records share a type
 * and how their MBR index and names relate, and a generic equality check for dictionaries.
 */
using System.Collections.Generic;

namespace Tizen.TV.Service.CoBA.Core.Manager
{
    public static partial class Globals
    {
        /// <summary>
        /// True only when the types match and one of three cases holds: the index changed with both
        /// names unchanged, the index changed with both names changed, or the index is equal and
        /// not Invalid with both names changed. If exactly one of EditName or DetectedName differs,
        /// the result is false, e.g. index moving from one value to another while only EditName was
        /// edited.
        /// </summary>
        internal static bool IsMbrChanged(SourceInfo org, SourceInfo other)
        {
            return org.SourceType == other.SourceType
                && ((org.MbrActivityIndex != other.MbrActivityIndex && org.EditName == other.EditName && org.DetectedName == other.DetectedName)
                || (org.MbrActivityIndex != other.MbrActivityIndex && org.EditName != other.EditName && org.DetectedName != other.DetectedName)
                || (org.MbrActivityIndex == other.MbrActivityIndex && org.MbrActivityIndex != SourceMbrActivityIndex.Invalid && org.EditName != other.EditName && org.DetectedName != other.DetectedName));
        }

        /// <summary>
        /// EditName is not compared, so a record whose only change is its edited name still counts
        /// as the same.
        /// </summary>
        internal static bool IsSameMbr(SourceInfo org, SourceInfo other)
        {
            return org.SourceType == other.SourceType
                && org.MbrActivityIndex == other.MbrActivityIndex
                && org.DetectedName == other.DetectedName;
        }

        /// <summary>
        /// The same reference, including both null, is equal, while exactly one null is not. Equal
        /// counts plus every left key found in right with an equal value (default comparer, so
        /// SourceInfo values use their Equals) mean the key sets are identical.
        /// </summary>
        internal static bool DictionaryEquals<TKey, TValue>(this Dictionary<TKey, TValue> left, Dictionary<TKey, TValue> right)
        {
            if (ReferenceEquals(left, right))
            {
                return true;
            }
            if ((left == null) || (right == null))
            {
                return false;
            }
            if (left.Count != right.Count)
            {
                return false;
            }
            var valueComparer = EqualityComparer<TValue>.Default;
            foreach (var kvp in left)
            {
                if ((!right.TryGetValue(kvp.Key, out var value2)) || (!valueComparer.Equals(kvp.Value, value2)))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
