// Stand-in for NUI's visual keys (Tizen.NUI.Visual): the property keys and kinds of the visuals a
// property map describes.
namespace Tizen.NUI
{
    public class Visual
    {
        public enum Type
        {
            Border,
            Color,
            Gradient,
            Image,
            Mesh,
            Primitive,
            Wireframe,
            Text,
            NPatch,
            SVG,
            AnimatedImage,
        }

        public struct Property
        {
            public static readonly int Type = 0;
            public static readonly int Shader = 1;
            public static readonly int Transform = 2;
            public static readonly int PremultipliedAlpha = 3;
            public static readonly int MixColor = 4;
            public static readonly int Opacity = 5;
        }
    }
}
