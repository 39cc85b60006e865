/*
 * Numbers antenna types: Air, Cable and Satellite are 0, 1 and 2, Undefined is -1, and Max is 3.
 */
namespace Tizen.TV.Broadcast.Hybridcast.Types
{
    public enum AntennaMode
    {
        Undefined = -1,
        Air,
        Cable,
        Satellite,
        Max = 3
	}
}
