/*
 * A transparent component with a 4-unit border whose color comes from a named theme color chip.
 * Setting ThemeLineColorChip stores the chip name and maps it onto BorderColor through
 * ThemeHelper. ApplyStateColor switches between a focused chip and an unfocused chip. Implicit
 * disposal unmaps the chip before the base cleanup runs.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using EnumTextAlignment = Tizen.NUI.HorizontalAlignment;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.Service.ViewPlugin
{
    internal class InnerLine : Tizen.TV.FLUX.Component.Component
    {

        string themeLineColorChip = "CC_Point11100";

        public InnerLine()
        {
            Initialize();
        }

        private void Initialize()
        {
            this.BackgroundColor = Tizen.NUI.Color.Transparent;
            this.BorderWidth = 4;
            // Goes through the property rather than the field, because only the setter registers
            // the BorderColor mapping; the field initializer alone maps nothing.
            this.ThemeLineColorChip = "CC_Point11100";
        }

        public string ThemeLineColorChip
        {
            get { return themeLineColorChip; }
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
            // Returning early on a second call keeps the chip from being unmapped twice.
            if (disposed)
            {
                return;
            }

            // Only implicit disposal clears the chip and removes the BorderColor mapping; other
            // dispose types go straight to the base.
            if (DisposeTypes.Implicit == type)
            {
                themeLineColorChip = null;
                ThemeHelper.Instance.UnMapColorChip(this, "BorderColor");
            }

            base.Dispose(type);
        }
    }
}
