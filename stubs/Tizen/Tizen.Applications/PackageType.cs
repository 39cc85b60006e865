// Stand-in for the Tizen platform's package types (Tizen.Applications.PackageType).
namespace Tizen.Applications
{
    public enum PackageType
    {
        Unknown = 0,
        Tpk,
        Wgt,
        Rpm,
        TPK = Tpk,
    }
}
