/*
 * Holds the key string that names the media launcher list type.
 */
namespace Tizen.Tv.App.FirstScreen
{
    internal class LauncherType
    {
        internal static readonly string Media = "Media";
    }
}
