// Stand-in for the TV UI config library's key names (Tizen.TV.UIFW.UIConfig.KeyName): the names
// NUI gives the remote's keys in Key.KeyPressedName.
namespace Tizen.TV.UIFW.UIConfig
{
    public static class KeyName
    {
        public const string Left = "Left";
        public const string Right = "Right";
        public const string Return = "Return";
    }
}
