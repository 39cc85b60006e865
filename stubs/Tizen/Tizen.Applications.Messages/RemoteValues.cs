// Stand-in for the Tizen platform's message sender data (Tizen.Applications.Messages.RemoteValues):
// the app and port a received message came from.
namespace Tizen.Applications.Messages
{
    public class RemoteValues
    {
        public string AppId { get; set; }

        public string PortName { get; set; }

        public bool Trusted { get; set; }
    }
}
