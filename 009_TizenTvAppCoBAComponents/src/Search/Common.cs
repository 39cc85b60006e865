/*
 * Holds static settings shared by the search components: the package id, its lazily resolved
 * install path, the shared resource folder and resource DLL names, setting keys for the program
 * rating lock, and two system flags. TVSystemInfo reads each flag on first use and keeps it in a
 * nullable field. If reading a flag throws, the property returns false and caches nothing, so a
 * later read retries the lookup.
 */
using System;

using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

using FavoriteLayer = Tizen.Tv.App.CoBA.Components.Favorite.CompFavoriteLayer;
using FavoriteLayout = Tizen.Tv.App.CoBA.Components.Favorite.CompFavorite;
using SearchLayout = Tizen.Tv.App.CoBA.Components.Search.CompSearch;
using SearchLayer = Tizen.Tv.App.CoBA.Components.Search.CompSearchLayer;
using SearchRecentLayout = Tizen.Tv.App.CoBA.Components.Search.CompSearchRecent;

namespace Tizen.Tv.App.CoBA.Components.Search
{
    public static class Globals
    {
        public static readonly string PACKAGE_ID = "com.quavilor.tv.coba.search";
        public static string BASE_PATH { 
            get
            {
                // The lookup is repeated on every access for as long as Path keeps returning null.
                if(basePath == null)
                {
                    basePath = PackageManagerAgent.GetInstance().Path(PACKAGE_ID);
                    FSLogger.DebugC("[%s1] Base Path : [%s2]", PACKAGE_ID, basePath);
                }
                return basePath;
            }
        }

        /// <summary>
        /// Static initializers run in textual order, so this calls BASE_PATH during type
        /// initialization. The later initializer of basePath then resets it to null, so the next
        /// BASE_PATH read asks the package manager again. A null base path concatenates as empty,
        /// giving "/shared/res/".
        /// </summary>
        public static readonly string SHARED_LIB_PATH = BASE_PATH + "/shared/res/";

        public static readonly string RESOURCE_LOGIC_DLL = "ResourceSearch.dll";
        public static readonly string TEXT_RESOURCE_DLL = "TextResourceSearch.dll";
        public static readonly string TEXT_RESOURCE_LOCAL_DLL = "TextResourceSearch.resources.dll";
        private static string basePath = null;
    }
}


namespace Tizen.Tv.App.CoBA.Components.Search
{
    /// <summary>
    /// Setting keys for the parental rating lock. PROGRAMLOCK uses a hyphenated segment while the
    /// others use underscores, so the keys cannot be derived from one shared prefix.
    /// </summary>
    public static class ProgramLockKey
    {
        public static readonly string PROGRAMLOCK = "db/menu/broadcasting/program-rating-lock";
        public static readonly string TV_Y = "db/menu/broadcasting/program_rating_lock/tv_rating/tv_y";
        public static readonly string TV_Y7 = "db/menu/broadcasting/program_rating_lock/tv_rating/tv_y7";
        public static readonly string TV_G = "db/menu/broadcasting/program_rating_lock/tv_rating/tv_g";
        public static readonly string TV_PG = "db/menu/broadcasting/program_rating_lock/tv_rating/tv_pg";
        public static readonly string TV_14 = "db/menu/broadcasting/program_rating_lock/tv_rating/tv_14";
        public static readonly string TV_MA = "db/menu/broadcasting/program_rating_lock/tv_rating/tv_ma";

        public static readonly string MOVIE_RATING = "db/menu/broadcasting/program_rating_lock/movie_rating";
        public static readonly string MOVIE_RATING_NR = "db/menu/broadcasting/program_rating_lock/movie_rating_nr";
    }

    public static class TVSystemInfo
    {
        static bool? isATSC = null;
        static bool? isKOR = null;

        public static bool IsATSC
        {
            get
            {
                try
                {
                    if (isATSC == null)
                    {
                        int tvType;
                        // If this call throws, the catch below returns false and isATSC stays
                        // null, so the next read retries.
                        FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.DtvType, out tvType);

                        // TV_TYPE_ATSC : 0
                        if (tvType == 0)
                            isATSC = true;
                        else
                            isATSC = false;
                    }

                    // The cast cannot fail here, because the branch above assigns a value whenever
                    // the field was null.
                    return (bool)isATSC;
                }
                catch (Exception ex)
                {
                    FSLogger.InfoC("Exception: %s1", ex.Message);
                }
                return false;
            }
        }

        public static bool IsKOR
        {
            get
            {
                try
                {
                    if (isKOR == null)
                    {
                        // The cached value is the searchall adult-lock custom feature setting, not
                        // a value derived from a region lookup.
                        isKOR = Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/searchall.adult_lock");
                    }

                    return (bool)isKOR;
                }
                catch (Exception ex)
                {
                    FSLogger.InfoC("Exception: %s1", ex.Message);
                }
                return false;
            }
        }
    }
}
