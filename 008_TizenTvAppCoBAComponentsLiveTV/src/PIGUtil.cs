/*
 * Static helpers that read device settings: a lazily cached recent-app policy from system config,
 * and a hotel-mode check from the framework's config adapter.
 */
using System;

using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    public static class PIGUtil
    {
        private static RecentAppPolicy? recentAppPolicy = null;
        public static RecentAppPolicy RecentAppPolicy
        {
            get
            {
                // The value is read once and cached. If the read throws, NoRecentApp is returned
                // without caching, so the next access tries the read again.
                if (recentAppPolicy == null)
                {
                    try
                    {
                        int policy = Tizen.TV.System.Config.system_info.GetCustomInt("com.quavilor/featureconf/eden.recent_app_default_policy");

                        FSLogger.DebugC("[recent_app_default_policy|%d1]", policy);
                        recentAppPolicy = (RecentAppPolicy)policy;
                    }
                    catch (Exception ex)
                    {
                        FSLogger.ErrorC("Exception:[NumberOfHdmi] - %s1", ex.Message);
                        return RecentAppPolicy.NoRecentApp;
                    }

                }
                return recentAppPolicy.Value;
            }
        }
        public static bool IsHotelMode()
        {
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.HotelMode, out int hotelMode);
            // Every mode other than HotelModeGenerlTV, including any unknown value, counts as
            // hotel mode.
            if ((HotelMode)hotelMode == HotelMode.HotelModeGenerlTV)
            {
                return false;
            }
            return true;
        }
    }
}
