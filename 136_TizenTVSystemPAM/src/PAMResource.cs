/*
 * Resource identifiers with fixed numeric values; None is zero, the enum default.
 */
namespace Tizen.TV.System.PAM
{
    public enum PAMResource
    {
        MainScaler = 11,
        SubScaler1 = 18,
        SubScaler2 = 74,
        SubScaler3 = 75,
        Graphics = 65,
        None = 0,
    }
}
