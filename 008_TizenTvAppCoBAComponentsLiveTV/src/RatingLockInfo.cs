using Tizen.TV.Broadcast.Hybridcast;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    /// <summary>
    /// Whether a recommended programme's content rating is locked by the TV's parental settings, as
    /// the TV Plus service checks a rating.
    /// </summary>
    public class RatingLockInfo : Singleton<RatingLockInfo>
    {
        public bool IsContentRatingLocked(string contentRating, bool isTVPlus)
        {
            if (string.IsNullOrEmpty(contentRating))
            {
                return false;
            }
            bool locked = HybridcastAPIFactory.GetTVPlusAPI().CheckRatingLockStatus(contentRating);
            FSLogger.DebugC("rating %s1 (tvplus %s2) locked %s3", s1: contentRating, s2: isTVPlus ? "T" : "F", s3: locked ? "T" : "F");
            return locked;
        }
    }
}
