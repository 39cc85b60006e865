// Stand-in for the TV platform's boost framework kinds (Tizen.TV.System.Boost.BoostTypeFramework).
namespace Tizen.TV.System.Boost
{
    public enum BoostTypeFramework
    {
        Csfs = 0,
        // Names the Setting package (006) uses.
        CSFS = Csfs,
        FRAMEWORK_APP_LAUNCH = 1,
        // Names the virtual remote (141) uses.
        CBHM = 2,
    }
}
