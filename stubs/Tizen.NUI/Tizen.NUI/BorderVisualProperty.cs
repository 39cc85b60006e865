// Stand-in for NUI's border visual keys (Tizen.NUI.BorderVisualProperty).
namespace Tizen.NUI
{
    public struct BorderVisualProperty
    {
        public static readonly int Color = 1000;
        public static readonly int Size = 1001;
        public static readonly int AntiAliasing = 1002;
    }
}
