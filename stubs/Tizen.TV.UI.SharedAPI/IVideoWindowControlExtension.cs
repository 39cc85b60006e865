// Stand-in for Tizen.TV.UI.SharedAPI.IVideoWindowControlExtension (TV shared UI API): shows the
// video in an area of a window; false when it can't.
namespace Tizen.TV.UI.SharedAPI
{
    public interface IVideoWindowControlExtension
    {
        bool SetDisplayArea(VideoAttribute videoAttribute, WindowAttribute windowAttribute);
    }
}
