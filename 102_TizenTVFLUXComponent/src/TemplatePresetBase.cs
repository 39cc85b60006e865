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

        /// <summary>
        /// The largest unit size an area may take: no bound.
        /// </summary>
        internal const int AreaMaxvalue = int.MaxValue;

        public TemplatePresetBase()
        {
            Layout root = new Layout(LayoutTypes.FlexV);
            root.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            root.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            AddToElementTree("1", root, "RootLayout");
        }

        /// <summary>
        /// Puts the template on the layer: a RootLayout of the root's type, standing in the layer,
        /// takes the root's place at "1" with its settings and children.
        /// </summary>
        internal virtual void CreateRootLayout(Tizen.NUI.Layer layer)
        {
            Layout old = RootLayout;
            RootLayout root = new RootLayout(layer, old?.LayoutType ?? LayoutTypes.FlexV);
            if (old != null)
            {
                root.LayoutParam.Align = old.LayoutParam.Align;
                root.LayoutParam.ItemGap = old.LayoutParam.ItemGap;
                foreach (Tizen.NUI.BaseComponents.View child in old.Children.ToArray())
                {
                    old.Remove(child);
                    root.Add(child);
                }
            }
            elements["1"] = root;
            RootLayout = root;
        }
    }
}
