// Stand-in for the Tizen platform's received app control (Tizen.Applications.ReceivedAppControl):
// a launch request with its caller.
namespace Tizen.Applications
{
    public class ReceivedAppControl : AppControl
    {
        public ReceivedAppControl(string applicationId)
        {
            ApplicationId = applicationId;
        }

        public string CallerApplicationId { get; set; }

        // The reply this request got (the caller runs elsewhere, so it is only kept and logged).
        private (AppControl Reply, AppControlReplyResult Result)? reply;

        public void ReplyToLaunchRequest(AppControl replyRequest, AppControlReplyResult result)
        {
            reply = (replyRequest, result);
            Log.Info("APPCONTROL", "reply to " + (CallerApplicationId ?? "") + ": " + result);
        }
    }
}
