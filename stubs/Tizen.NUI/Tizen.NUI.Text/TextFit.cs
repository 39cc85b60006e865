// Stand-in for NUI's text fit settings (Tizen.NUI.Text.TextFit): whether a label shrinks its text
// to fit, between which sizes and in what steps.
namespace Tizen.NUI.Text
{
    public struct TextFit
    {
        public bool Enable { get; set; }

        public float? MinSize { get; set; }

        public float? MaxSize { get; set; }

        public float? StepSize { get; set; }

        public FontSizeType FontSizeType { get; set; }

        public float? FontSize { get; set; }
    }
}
