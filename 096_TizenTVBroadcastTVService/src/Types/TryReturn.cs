namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// The status codes the TV service calls return (1 done, as the source control's GetCurrentSourceInfo answers
    /// it to every caller; -1 failed; 0 nothing found).
    /// </summary>
    public static class TryReturn
    {
        public const int TVS_TRY_OK = 1;
        public const int TVS_TRY_FUNC_NOT_OK = -1;
        public const int TVS_TRY_NO_DATA = 0;
    }
}
