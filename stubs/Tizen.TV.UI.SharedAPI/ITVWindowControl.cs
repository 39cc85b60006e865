// Stand-in for Tizen.TV.UI.SharedAPI.ITVWindowControl (TV shared UI API): places the TV video of
// a wayland surface.
namespace Tizen.TV.UI.SharedAPI
{
    public interface ITVWindowControl
    {
        void SetTVAttribute(TVAttribute attribute);

        void UpdateTVGeometry(int x, int y, int width, int height, int rotation);
    }
}
