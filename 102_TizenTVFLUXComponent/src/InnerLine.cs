/*
 * Draws a transparent component whose only visible part is its border, 4.0 times
 * UIConfig.ScaleFactor wide and colored through the BorderColor theme preset. LineWidth reads and
 * writes that border width as an int.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Inner Line class which is drawed at border.
    /// </summary>
    internal class InnerLine : Component
    {
        internal const string LineThemeColor = "BorderColor";

        /// <summary>
        /// Constructor.
        /// </summary>
        public InnerLine()
        {
            Initialize();
        }


        internal int LineWidth
        {
            get
            {
                return (int)BorderWidth;
            }
            set
            {
                BorderWidth = (uint)value;
            }
        }

        private void Initialize()
        {
            BackgroundColor = Color.Transparent;
            // Example: a ScaleFactor of 1.5 gives a width of 6; any fraction is dropped by the
            // cast.
            BorderWidth = (uint)(4.0f * UIConfig.ScaleFactor);
            ThemeColor[LineThemeColor].ColorPreset = "CP_Internal_UIPlateStroke";
        }
    }
}
