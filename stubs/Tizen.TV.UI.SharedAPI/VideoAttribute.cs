// Stand-in for Tizen.TV.UI.SharedAPI.VideoAttribute (TV shared UI API): the video's area inside
// its window.
namespace Tizen.TV.UI.SharedAPI
{
    public class VideoAttribute
    {
        public int X { get; set; }

        public int Y { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }
    }
}
