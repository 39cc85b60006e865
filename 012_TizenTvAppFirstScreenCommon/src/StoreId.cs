/*
 * Fixed store identifier strings kept as constants, so callers share one value instead of
 * repeating literals.
 */
namespace Tizen.Tv.App.FirstScreen.Common
{
    public class StoreId
    {
        public const string NETFLIX = "11101200001";
        public const string YOUTUBE = "111299001912";
        public const string AMAZON = "3201512006785";
        public const string UNIVERSALGUIDE = "3201710015067";
    }
}
