/*
 * Collects key-name strings as constants. Being const, they are copied into the calling assemblies
 * at compile time, so changing a value means rebuilding those callers.
 */
namespace Tizen.TV.App.ChannelList.Common
{
    public static class Keys
    {
        public const string Back = "XF86Back";
        public const string Return = "Return";
        public const string Exit = "XF86Exit";
        public const string ChannelUp = "XF86RaiseChannel";
        public const string ChannelDown = "XF86LowerChannel";
        public const string Right = "Right";
        public const string Minus = "minus";
    }
}
