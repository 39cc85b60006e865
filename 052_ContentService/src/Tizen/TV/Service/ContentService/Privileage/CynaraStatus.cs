namespace Tizen.TV.Service.ContentService.Privileage
{
    /// <summary>
    /// Cynara return codes as PrivileageUtil compares them: Success for initialization, AccessAllow
    /// for a granted check.
    /// </summary>
    internal enum CynaraStatus
    {
        Success = 0,
        AccessAllow = 2
    }
}
