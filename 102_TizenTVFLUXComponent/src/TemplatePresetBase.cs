namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// A page template's preset: a root column ("1", named RootLayout) filled with named areas
    /// (top, neck, body, buttons, ...) that the template puts at its tree indexes.
    /// </summary>
    public class TemplatePresetBase : PresetBase
    {
        public const string HatTopAreaName = "HatTopArea";
        public const string HatName = "Hat";
        public const string TopName = "Top";
        public const string NeckName = "Neck";
        public const string BodyAreaName = "BodyArea";
        public const string BodySkinAreaName = "BodySkinArea";
        public const string BodyName = "Body";
        public const string SkinName = "Skin";
        public const string FootButtonsAreaName = "FootButtonsArea";
        public const string FootName = "Foot";
        public const string ButtonsName = "Buttons";

        public TemplatePresetBase()
        {
            Layout root = new Layout(LayoutTypes.FlexV);
            root.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            root.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            AddToElementTree("1", root, "RootLayout");
        }
    }
}
