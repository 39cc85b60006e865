// Stand-in for Tizen.TV.UI.SharedAPI.TVAttribute (TV shared UI API): the surface, group and TV
// profile a video window shows, and the screen resolution its geometry is given in.
using Tizen.TV.Broadcast.TVService.Types;

namespace Tizen.TV.UI.SharedAPI
{
    public class TVAttribute
    {
        public uint WaylandSurfaceID { get; set; }

        public int GroupID { get; set; }

        public Profile Profile { get; set; }

        public (int, int) BaseScreenResolution { get; set; }
    }
}
