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
    }
}
