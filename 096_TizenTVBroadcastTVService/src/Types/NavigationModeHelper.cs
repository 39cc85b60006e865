/*
 * Turns a navigation mode into filters on a CriteriaHelper. The public overloads fill in the
 * missing sort mode or id and pass to the private GetNavigationCriteria. That method adds one
 * filter per mode, may add a name ordering, and then records the mode on the criteria.
 * GetOptimumCriteria builds a filter on channel numbers instead. Where and WhereNot are keyed by
 * column, so a filter on a column the criteria already holds replaces the old value, while OrderBy
 * appends.
 */
using System;

using Tizen;

namespace Tizen.TV.Broadcast.TVService.Types
{
    public class NavigationModeHelper
    {
        /// <summary>
        /// Passes id 0, so the Favorites, Satellite, Bouquets and Genres modes filter on a value of
        /// 0.
        /// </summary>
        public static bool GetNavigationCriteria(NavigationMode naviMode, ref CriteriaHelper criteria, NavigationSortMode sortMode = NavigationSortMode.Default)
        {
            return GetNavigationCriteria(naviMode, sortMode, 0, ref criteria);
        }

        /// <summary>
        /// Uses the Default sort mode, so no name ordering is added.
        /// </summary>
        public static bool GetNavigationCriteria(NavigationMode naviMode, ulong id, ref CriteriaHelper criteria)
        {
            return GetNavigationCriteria(naviMode, NavigationSortMode.Default, id, ref criteria);
        }

        /// <summary>
        /// Always returns true. The criteria is filled in place, so the ref only matters if the
        /// caller passes a different object.
        /// </summary>
        public static bool GetOptimumCriteria(ushort major, ushort minor, ref CriteriaHelper criteria, NavigationMode naviMode = NavigationMode.All)
        {
            criteria.Where((int)ServiceCriteria.MajorNumber, major);
            // ushort.MaxValue (65535) means no minor number, so only the major number is filtered.
            // For example, major 7 with minor 65535 matches every 7-x channel.
            if (ushort.MaxValue != minor)
            {
                criteria.Where((int)ServiceCriteria.MinorNumber, minor);
            }
            if (naviMode == NavigationMode.Radio)
            {
                criteria.Where((int)ServiceCriteria.SdsService, (int)DsbService.DigitalRadioSoundsService);
            }
            // Records the mode even though, apart from Radio, it adds no filter for it.
            criteria.NavigationMode = (int)naviMode;
            return true;
        }

        /// <summary>
        /// Returns false without touching the criteria when the mode has no case.
        /// </summary>
        private static bool GetNavigationCriteria(NavigationMode naviMode, NavigationSortMode sortMode, ulong id, ref CriteriaHelper criteria)
        {
            switch (naviMode)
            {
                // All keeps every service whose type is not Invalid, using the exclusion map
                // rather than an equality filter.
                case NavigationMode.All:    // + (Service != Invalid)
                    criteria.WhereNot((int)ServiceCriteria.SdsService, (int)DsbService.Invalid);
                    break;
                case NavigationMode.Full: // + Mode == Full
                    criteria.Where((int)ServiceCriteria.AccessCtrlType, (int)ServiceAccessCtrl.NoLimit);
                    break;
                // Favorites orders by NumberIndex and returns at once, so the sort mode is ignored
                // and criteria.NavigationMode is left unchanged.
                case NavigationMode.Favorites:  // + FavGroupId == Id
                    // The ulong id is cast to int here and in the Satellite and Genres cases.
                    // Bouquets passes it to the ulong overload, which stores it through a cast to
                    // long.
                    criteria.Where((int)ServiceCriteria.FavoriteId, (int)id);
                    criteria.OrderBy((int)ServiceCriteria.NumberIndex);
                    return true;
                case NavigationMode.Satellite:  // + SatelliteId == Id
                    criteria.Where((int)ServiceCriteria.SDSSatelliteId, (int)id);
                    break;
                case NavigationMode.Bouquets:   // + ServiceId == Id
                    criteria.Where((int)ServiceCriteria.SdsServiceId, id);
                    break;
                case NavigationMode.Genres:     // + Genres == Id
                    criteria.Where((int)ServiceCriteria.SdsGenre, (int)id);
                    break;
                case NavigationMode.Scrambled:  // + CAS == Scrambled
                    // The bool overload stores true as "1" and false as "0", so Scrambled matches
                    // SdsFreeCa "1".
                    criteria.Where((int)ServiceCriteria.SdsFreeCa, true);
                    break;
                case NavigationMode.Free:   // + CAS == Free
                    criteria.Where((int)ServiceCriteria.SdsFreeCa, false);
                    break;
                case NavigationMode.Analog:     // + Type == Analog
                    criteria.Where((int)ServiceCriteria.IsDigital, false);
                    break;
                case NavigationMode.Digital:    // + Type == Digital
                    criteria.Where((int)ServiceCriteria.IsDigital, true);
                    break;
                case NavigationMode.TV:     // + Service == TV
                    criteria.Where((int)ServiceCriteria.SdsService, (int)DsbService.DigitalTvService);
                    break;
                case NavigationMode.Radio:     // + Service == Radio
                    criteria.Where((int)ServiceCriteria.SdsService, (int)DsbService.DigitalRadioSoundsService);
                    break;
                case NavigationMode.Other:     // + Service == Other
                    criteria.Where((int)ServiceCriteria.SdsService, (int)DsbService.DataBroadcastingService);
                    break;
                case NavigationMode.Virtual:    // + Type == Virtual
                    criteria.Where((int)ServiceCriteria.Type, (int)ServiceType.Virtual);
                    break;
                default:
                    return false;
            }

            // Only BYNAmE adds an ordering (Name, ascending). Any other non-default value adds
            // nothing.
            if (sortMode != NavigationSortMode.Default)
            {
                switch (sortMode)
                {
                    case NavigationSortMode.BYNAmE:     // + order by Name ASC
                        criteria.OrderBy((int)ServiceCriteria.Name);
                        break;
                }
            }

            criteria.NavigationMode = (int)naviMode;
            return true;
        }
    }
}
