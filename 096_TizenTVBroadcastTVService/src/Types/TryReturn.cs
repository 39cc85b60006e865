namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// The status codes the TV service calls return (0 done, -1 failed, 1 nothing found).
    /// </summary>
    public static class TryReturn
    {
        public const int TVS_TRY_OK = 0;
        public const int TVS_TRY_FUNC_NOT_OK = -1;
        public const int TVS_TRY_NO_DATA = 1;
    }
}
