// Stand-in for the TV platform's generic boost request (Tizen.TV.System.Boost.BoostGenericInfo).
namespace Tizen.TV.System.Boost
{
    public struct BoostGenericInfo
    {
        public BoostInfo parent;
        public BoostGenericEvent genericEvent;
        public BoostCgorup group;
        public BoostSchedLevel sched;
        public int boostingTimeMs;
    }
}
