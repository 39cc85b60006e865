/*
 * Holds the settings for one on-screen button, such as its images, key code, text and layout
 * sizes, each with a default value. The focus code reads Image and FocImage for icon swaps and
 * compares type against button-type constants.
 */
using Tizen.NUI;
using Tizen.TV.NUI.Component;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    class ButtonInfo
    {
        public string Name { get; set; } = "";
        public string BtnName { get; set; } = "";
        public string Image { get; set; } = "";
        public string FocImage { get; set; } = "";
        public int KeyCode { get; set; } = 0;
        public bool IsMbrCode { get; set; } = false;
        public string Title { get; set; } = "";
        public string Tts { get; set; } = "";
        public string type { get; set; } = "divider";
        public string iconPreset { get; set; } = "";
        public string planePreset { get; set; } = "";
        public string planeType { get; set; } = "Round";
        public string attr { get; set; } = "send_exit";
        /// <summary>
        /// focus img scaling
        /// </summary>
        public float focusScale { get; set; } = 1.26f;
        /// <summary>
        /// button width
        /// </summary>
        public int Width { get; set; } = 9;
        /// <summary>
        /// button height
        /// </summary>
        public int height { get; set; } = 9;
        /// <summary>
        /// text width
        /// </summary>
        public int TextWidth { get; set; } = 40;
        /// <summary>
        /// text height
        /// </summary>
        public int TextHeight { get; set; } = 5;
        /// <summary>
        /// text size
        /// </summary>
        public int TextSize { get; set; } = 20;
        /// <summary>
        /// Holds the created button control; the focus code casts it to CustomButton and skips the
        /// focus call when it is null.
        /// </summary>
        public object btnObj = null;
        public ButtonInfo() {}
    }
}
