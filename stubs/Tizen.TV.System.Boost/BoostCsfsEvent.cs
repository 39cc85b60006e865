// Stand-in for the TV platform's boost events of the C# framework (Tizen.TV.System.Boost.BoostCsfsEvent).
namespace Tizen.TV.System.Boost
{
    public enum BoostCsfsEvent
    {
        OpenApp = 0,
        // Names the Setting package (006) uses.
        LAUNCH = 1,
    }
}
