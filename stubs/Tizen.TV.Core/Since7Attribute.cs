// Stand-in for the TV platform's Tizen.TV.Core.Since7 marker: the API exists since platform API level 7.
namespace Tizen.TV.Core
{
    [System.AttributeUsage(System.AttributeTargets.All)]
    public class Since7Attribute : System.Attribute
    {
    }
}
