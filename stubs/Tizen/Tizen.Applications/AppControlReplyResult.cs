// Stand-in for the Tizen platform's app control reply results (Tizen.Applications.AppControlReplyResult).
namespace Tizen.Applications
{
    public enum AppControlReplyResult
    {
        AppStarted = 1,
        Succeeded = 0,
        Failed = -1,
        Canceled = -2,
    }
}
