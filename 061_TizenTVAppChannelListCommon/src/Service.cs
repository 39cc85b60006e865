/*
 * Category identifies a channel category by its id and subID. Equals and == compare only those two
 * values plus the runtime type, so eCategory and categoryName have no effect on equality. Library
 * only holds string constants for library names.
 */
using System;
using Tizen.Applications;
using Tizen.NUI;

namespace Tizen.TV.App.ChannelList.Common
{
    public class Category
    {
        public enum ID
        {
            Unknown = 0,
            All,
            TVPlus,
            ChannelType,
            Genre,
            Favorite,
            HotelGenre,
            HotelLanguage,
        };

        public ID id { get; set; }
        public ulong subID { get; set; }
        public int eCategory { get; set; }
        public string categoryName { get; set; }

        public override bool Equals(object obj) => Equals(obj as Category);

        public bool Equals(Category c)
        {
            // Check for null reference
            if (c is null)
            {
                return false;
            }

            // Optimization for a common success case
            if (object.ReferenceEquals(this, c))
            {
                return true;
            }

            // Check if runtime types are different
            if (GetType() != c.GetType())
            {
                return false;
            }

            Logger.Debug($"{c.id} ?= {id}, {c.subID} ?= {subID}");
            // For example, two Genre categories with subID 5 but different names compare equal,
            // which is what lets the channel view skip reloading an already shown category.
            return ((c.id == id) && (c.subID == subID));
        }

        /// <summary>
        /// Handles null on either side: two nulls are equal, a single null is unequal, and
        /// otherwise Equals decides.
        /// </summary>
        public static bool operator ==(Category lhs, Category rhs)
        {
            if (lhs is null)
            {
                if (rhs is null)
                {
                    // null == null = true.
                    return true;
                }
                return false;
            }
            return lhs.Equals(rhs);
        }

        public static bool operator !=(Category lhs, Category rhs)
        {
            return !(lhs == rhs);
        }
    }
    class Library
    {
        const string prefix = "/usr/lib/";
        const string postfix = ".so";
        public const string TVSlibChannelProvider = "libchannel-provider.so";
    }
}
