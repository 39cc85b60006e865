/*
 * Each value is set by hand and the list is not in numeric order; None is 0 and Full4x3 is 8.
 */
namespace Tizen.TV.Broadcast.TVService.Types
{
    public enum WSSData
    {
        Full4x3 = 8,
        Full14x9 = 14,
        Center14x9 = 1,
        Top14x9 = 2,
        Full16x9 = 7,
        Center16x9 = 11,
        Top16x9 = 4,
        Center20x9 = 13,
        None = 0
    }
}
