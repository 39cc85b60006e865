// Stand-in for the TV platform's common boost request header (Tizen.TV.System.Boost.BoostInfo).
namespace Tizen.TV.System.Boost
{
    public struct BoostInfo
    {
        public BoostTypeFramework frameworkType;
    }
}
