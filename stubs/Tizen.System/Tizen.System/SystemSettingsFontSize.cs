// Stand-in for the Tizen platform's system font size setting values (Tizen.System.SystemSettingsFontSize).
namespace Tizen.System
{
    public enum SystemSettingsFontSize
    {
        Small,
        Normal,
        Large,
        Huge,
        Giant
    }
}
