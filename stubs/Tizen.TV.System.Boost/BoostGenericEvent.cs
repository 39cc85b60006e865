// Stand-in for the TV platform's generic boost events (Tizen.TV.System.Boost.BoostGenericEvent).
namespace Tizen.TV.System.Boost
{
    public enum BoostGenericEvent
    {
        BOOST, GENERIC_1,
        // Names the virtual remote (141) uses.
        EVENT_BOOST_ON, EVENT_BOOST_OFF
    }
}
