// Stand-in for NUI's text label selector set (Tizen.NUI.BaseComponents.TextLabelSelectorData): the
// state selectors a text label holds, reset together.
namespace Tizen.NUI.BaseComponents
{
    public class TextLabelSelectorData
    {
        public TriggerableSelector<string> TranslatableText { get; set; }

        public TriggerableSelector<string> Text { get; set; }

        public TriggerableSelector<string> FontFamily { get; set; }

        public TriggerableSelector<float?> PointSize { get; set; }

        public TriggerableSelector<Color> TextColor { get; set; }

        public TriggerableSelector<float?> PixelSize { get; set; }

        public TriggerableSelector<TextShadow> TextShadow { get; set; }

        public void Reset(View view)
        {
            TranslatableText?.Reset(view);
            Text?.Reset(view);
            FontFamily?.Reset(view);
            PointSize?.Reset(view);
            TextColor?.Reset(view);
            PixelSize?.Reset(view);
            TextShadow?.Reset(view);
        }
    }
}
