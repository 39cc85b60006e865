/*
 * Message shape for a send-message reply: the same envelope fields as the other replies, with a
 * nested response that carries only an action.
 */
using Newtonsoft.Json;

namespace Tizen.TV.Service.Wizard.Core
{
    internal class SendMessageResponseData
    {
        public string error { get; set; }
        public string featureVersion { get; set; }
        public Response response { get; set; }
        public int seqNum { get; set; }
        public string step { get; set; }
        public double version { get; set; }

        internal class Response
        {
            public string action { get; set; }
        }
    }
}
