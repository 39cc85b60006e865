// Stand-in for the TV platform's boost framework kinds (Tizen.TV.System.Boost.BoostTypeFramework).
namespace Tizen.TV.System.Boost
{
    public enum BoostTypeFramework
    {
        Csfs = 0,
    }
}
