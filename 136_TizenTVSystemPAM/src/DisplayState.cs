/*
 * Names three display states: nothing shown, video, or graphics.
 */
namespace Tizen.TV.System.PAM
{
    public enum DisplayState
    {
        DisplayNone,
        DisplayVideo,
        DisplayGraphics
    }
}
