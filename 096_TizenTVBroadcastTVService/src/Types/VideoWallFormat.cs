/*
 * Names two video wall layouts: Full is 0 and Natural is 1.
 */
namespace Tizen.TV.Broadcast.TVService.Types
{
    public enum VideoWallFormat {
        Full = 0,
        Natural
    }
}
