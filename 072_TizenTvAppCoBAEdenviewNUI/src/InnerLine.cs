/*
 * A transparent component drawn as a 4-unit border whose color follows a theme color chip. Setting
 * ThemeLineColorChip maps the border color to that chip through ThemeHelper. ApplyStateColor
 * switches between a focused and an unfocused chip, and explicit disposal removes the mapping.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX.Component;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    internal class InnerLine : Component
    {
        private string themeLineColorChip = "CC_Point11100";

        public InnerLine()
        {
            Initialize();
        }

        public string ThemeLineColorChip
        {
            get
            {
                return themeLineColorChip;
            }
            set
            {
                themeLineColorChip = value;
                ThemeHelper.Instance.MapColorChip(this, "BorderColor", themeLineColorChip);
            }
        }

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

        protected override void Dispose(DisposeTypes type)
        {
            // Repeated Dispose calls return early, so the chip is unmapped only once.
            if (this.Disposed) return;

            if (type == DisposeTypes.Explicit)
            {
                themeLineColorChip = null;
                ThemeHelper.Instance.UnMapColorChip(this, "BorderColor");
            }

            base.Dispose(type);
        }

        private void Initialize()
        {
            BackgroundColor = Color.Transparent;
            BorderWidth = 4;
            // Goes through the property setter so the color mapping is registered at creation, not
            // only stored in the field default.
            ThemeLineColorChip = "CC_Point11100";
        }
    }
}
