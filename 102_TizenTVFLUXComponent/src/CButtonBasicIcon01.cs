namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Icon button preset: the round-rect plate of the text button, square (9×9 units), no label.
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
        }

        internal override void SetComponentProperty(Component component)
        {
            base.SetComponentProperty(component);
            component.UnitSizeWidth = 9;
            component.UnitSizeHeight = 9;
        }
    }
}
