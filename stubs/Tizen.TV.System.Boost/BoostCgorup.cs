// Stand-in for the TV platform's boost cgroups (Tizen.TV.System.Boost.BoostCgorup).
namespace Tizen.TV.System.Boost
{
    public enum BoostCgorup
    {
        FOREGROUND_DEFAULT, FOREGROUND_MIDDLE,
        // Names the virtual remote (141) uses.
        FOREGROUND, COVER
    }
}
