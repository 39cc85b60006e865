// Stand-in for the TV platform's boost scheduling levels (Tizen.TV.System.Boost.BoostSchedLevel).
namespace Tizen.TV.System.Boost
{
    public enum BoostSchedLevel
    {
        NORMAL,
        // Names the virtual remote (141) uses.
        HIGH
    }
}
