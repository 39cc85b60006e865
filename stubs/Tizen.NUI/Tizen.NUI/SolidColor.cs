// Stand-in for NUI's solid-colour vector paint (SolidColor).
namespace Tizen.NUI
{
    internal class SolidColor : Paint
    {
        public SolidColor(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }
}
