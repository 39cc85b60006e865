/*
 * Formats tiles and tile view models as strings for logging. Every Describe method returns null
 * unless a marker file exists. The file is checked once, and the result is cached for the rest of
 * the process.
 */
using Tizen.TV.Service.CoBA.Common;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    public static class TileUtils
    {
        /// <summary>
        /// Null until first read, then fixed, so creating or deleting the file later has no effect.
        /// </summary>
        private static bool? debugging = null;

        private static bool ForDebug
        {
            get
            {
                if (debugging == null)
                {
                    if (File.Exists("/home/owner/share/filelog"))
                    {
                        debugging = true;
                    }
                    else
                    {
                        debugging = false;
                    }
                }
                return (bool)debugging;
            }
        }

        public static string Describe(this IReadOnlyList<IReadOnlyList<TileViewModel>> list)
        {
            // Joins the bracketed form of each inner list with "/", for example "[a|b]/[c]".
            return ForDebug ? string.Join("/", list.Select(sublist => sublist.Describe())) : null;
        }

        public static string Describe(this List<TileViewModel> list, int from, int count)
        {
            // For [a,b,c,d] with from=1 and count=2 this gives "... |b|c| ...". GetRange throws if
            // the range falls outside the list.
            return ForDebug ? "... |" + string.Join("|", list.GetRange(from, count).Select(t => t?.ToString())) + "| ..." : null;
        }

        public static string Describe(this IReadOnlyList<TileViewModel> list)
        {
            return ForDebug ? "[" + string.Join("|", list.Select(t => t?.ToString())) + "]" : null;
        }

        public static string Describe(this IReadOnlyList<Tile> list)
        {
            // Null tiles show as empty segments, for example "[a||c]".
            return ForDebug ? "[" + string.Join("|", list.Select(t => t?.ID)) + "]" : null;
        }
    }
}
