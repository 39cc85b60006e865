/*
 * Names the two sort directions: Ascending is 0 and Descending is 1.
 */
namespace Tizen.TV.Broadcast.TVService.Types
{
    public enum SortOrder
    {
        Ascending = 0,
        Descending
    }
}
