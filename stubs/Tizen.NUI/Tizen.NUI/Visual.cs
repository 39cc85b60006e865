// Stand-in for NUI's visual keys (Tizen.NUI.Visual): the property keys and kinds of the visuals a
// property map describes.
namespace Tizen.NUI
{
    public class Visual
    {
        /// <summary>
        /// This stub defines only the visual kinds from Border to AnimatedImage, while NUI's
        /// Visual.Type also has later kinds such as AnimatedVectorImage.
        /// </summary>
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
            public static readonly int VisualFittingMode = 6;
            public static readonly int CornerRadius = 7;
            public static readonly int CornerRadiusPolicy = 8;
            public static readonly int BorderlineWidth = 9;
            public static readonly int BorderlineColor = 10;
            public static readonly int BorderlineOffset = 11;
        }
    }
}
