/*
 * Configures an icon-only button preset: a stroked round-rect plate with a theme colour preset, an
 * icon centred in the root layout, and a fixed component size of 9×9 units.
 */
namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Icon button preset: the round-rect plate of the text button, square (9×9 units), no label,
    /// and a 5×5 icon in its middle.
    /// </summary>
    public class CButtonBasicIcon01 : ButtonBasicPreset
    {
        public CButtonBasicIcon01() : base()
        {
            Background = CreateUIPlate("RoundRect", true);
            Background.BackgroundStrokeColorVisible = true;
            Background.NormalStrokeWidth = 2;
            Background.ThemeColor["BackgroundStrokeColor"].ColorChip = "CC_Basic108";
            Background.ThemeBackgroundPlaneColorPreset = null;
            ThemeBackgroundColorPreset = "CP_Plane230";
            AddToElementTree("1-1", Background, "Background");

            RootLayout.LayoutParam.Align = Aligns.Center;
            Icon = new ImageBox() { UnitSizeWidth = 5, UnitSizeHeight = 5, PressedStateEnabled = true };
            // Gives the icon OPACITY_DIM as its disabled opacity value.
            StateUtility.UpdateDisabledOpacityValue(Icon, Constant.OPACITY_DIM);
            AddToElementTree("1-2", Icon, "Icon");
        }

        internal override void SetComponentProperty(Component component)
        {
            base.SetComponentProperty(component);
            // These are set after the base call, so they override any size the base preset gives
            // the component.
            component.UnitSizeWidth = 9;
            component.UnitSizeHeight = 9;
        }
    }
}
