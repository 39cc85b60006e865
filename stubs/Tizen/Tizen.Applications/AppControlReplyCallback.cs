// Stand-in for the Tizen platform's app control reply delegate (Tizen.Applications.AppControlReplyCallback).
namespace Tizen.Applications
{
    public delegate void AppControlReplyCallback(AppControl launchRequest, AppControl replyRequest, AppControlReplyResult result);
}
