/*
 * Shared constants: the log tag, full-HD and UHD dimensions, a period value, and ids passed to
 * frame-presented callbacks to tell show completion from hide completion.
 */
namespace Tizen.TV.System.PAM
{
    internal class Define
    {
        public static readonly string LogTag = "PAM";
        public static readonly int SizeFHDHeight = 1080;
        public static readonly int SizeFHDWidth = 1920;
        public static readonly int SizeUHDHeight = 2160;
        public static readonly int SizeUHDWidth = 3840;

        public static readonly uint Period = 16u;

        public enum FrameId
        {
            ShowFinished,
            HideFinished
        }
        public Define()
        {
        }
    }
}
