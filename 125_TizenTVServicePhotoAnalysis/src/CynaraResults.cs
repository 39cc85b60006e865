namespace Tizen.TV.Service.PhotoAnalysis
{
    /// <summary>
    /// Cynara return codes as PrivilegeChecker compares them: Ok for a successful initialize, Allow
    /// for a granted check.
    /// </summary>
    internal enum CynaraResults
    {
        Ok = 0,
        Allow = 2
    }
}
