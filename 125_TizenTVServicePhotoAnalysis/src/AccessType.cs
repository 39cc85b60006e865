namespace Tizen.TV.Service.PhotoAnalysis
{
    /// <summary>
    /// Result of a Cynara privilege check; only CYNARA_API_ACCESS_ALLOWED lets a call through.
    /// </summary>
    internal enum AccessType
    {
        CYNARA_API_ACCESS_ALLOWED = 2
    }
}
