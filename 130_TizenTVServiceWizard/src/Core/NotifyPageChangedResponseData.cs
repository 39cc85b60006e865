/*
 * Message shape for a page-changed reply: an envelope with error text, feature version, step,
 * sequence number and version, plus a nested response holding action, status and status
 * description.
 */
using Newtonsoft.Json;

namespace Tizen.TV.Service.Wizard.Core
{
    internal class NotifyPageChangedResponseData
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
            public string status { get; set; }
            public string statusDiscription { get; set; }
        }
    }
}
