// Stand-in for the TV platform's Tizen.TV.Core.Since5 marker: the API exists since platform API level 5.
namespace Tizen.TV.Core
{
    [System.AttributeUsage(System.AttributeTargets.All)]
    public class Since5Attribute : System.Attribute
    {
    }
}
