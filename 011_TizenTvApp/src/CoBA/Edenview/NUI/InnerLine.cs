/*
 * Draws a transparent component outlined by a 4-wide border whose colour comes from a theme colour
 * chip. Setting ThemeLineColorChip maps the chip onto BorderColor through ThemeHelper.
 * ApplyStateColor switches between the focused and unfocused chips, and explicit disposal removes
 * the mapping.
 */
using Tizen.NUI;
using Tizen.TV.FLUX.Component;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    /// <summary>
    ///  class InnerLine
    /// </summary>
    internal class InnerLine : Component
    {
        private string themeLineColorChip = "CC_Point11100";

        /// <summary>
        /// constructor of InnerLine
        /// </summary>
        public InnerLine()
        {
            Initialize();
        }

        /// <summary>
        ///  theme line color chip
        /// </summary>
        public string ThemeLineColorChip
        {
            get
            {
                return themeLineColorChip;
            }
            set
            {
                themeLineColorChip = value;
                // Remapping on every set recolours the border at once; Dispose unmaps the same
                // "BorderColor" property, so the two names must match.
                ThemeHelper.Instance.MapColorChip(this, "BorderColor", themeLineColorChip);
            }
        }

        /// <summary>
        ///  apply state color
        /// </summary>
        /// <param name="isFocused">state flag</param>
        public void ApplyStateColor(bool isFocused)
        {
            if (isFocused)
            {
                ThemeLineColorChip = "CC_Basic1100";
            }
            else
            {
                ThemeLineColorChip = "CC_Point11100";
            }
        }

        /// <summary>
        /// Realize Dispose
        /// </summary>
        /// <param name="type">Dispose Type</param>
        protected override void Dispose(DisposeTypes type)
        {
            // Returning early on a repeated call avoids unmapping twice or reaching base.Dispose
            // again.
            if (Disposed)
            {
                return;
            }

            if (type == DisposeTypes.Explicit)
            {
                themeLineColorChip = null;
                ThemeHelper.Instance.UnMapColorChip(this, "BorderColor");
            }

            base.Dispose(type);
        }

        /// <summary>
        ///  Initialize method.
        /// </summary>
        private void Initialize()
        {
            BackgroundColor = Color.Transparent;
            BorderWidth = 4;
            // Uses the setter and not just the field initializer, so the initial chip is actually
            // mapped.
            ThemeLineColorChip = "CC_Point11100";
        }
    }
}
