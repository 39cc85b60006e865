/*
 * Declares two enums whose zero, or default, values are None and Normal.
 */
using Tizen.TV.Broadcast.TVService.Types;

namespace Tizen.TV.App.ChannelList.Common
{
    public enum PVRType
    {
        None, Recording, TimeShift
    }

    public enum DynamicStatus
    {
        Normal, SI_New, SI_Deleted
    }
}
