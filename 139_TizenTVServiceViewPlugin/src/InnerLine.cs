/*
 * Draws a transparent rectangle with a 4-unit border whose color comes from a theme color chip.
 * The chip name is kept in a field, and every assignment through ThemeLineColorChip re-registers
 * it with ThemeHelper for the BorderColor property. ApplyStateColor uses this to swap between a
 * focused and an unfocused chip. An explicit Dispose unmaps the chip before the base disposal
 * runs.
 */
using Tizen.NUI;
using Tizen.TV.FLUX.Component;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.Service.ViewPlugin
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
            // Repeated Dispose calls return here, so the chip is unmapped at most once.
            if (base.Disposed)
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

        private void Initialize()
        {
            base.BackgroundColor = Color.Transparent;
            base.BorderWidth = 4;
            ThemeLineColorChip = "CC_Point11100";
        }
    }
}
