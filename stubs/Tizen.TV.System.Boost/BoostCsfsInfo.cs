// Stand-in for the TV platform's boost request data of the C# framework (Tizen.TV.System.Boost.BoostCsfsInfo).
namespace Tizen.TV.System.Boost
{
    public struct BoostCsfsInfo
    {
        public BoostInfo parent;
        public BoostCsfsEvent csfsEvent;
        public int boostingTimeMs;
    }
}
