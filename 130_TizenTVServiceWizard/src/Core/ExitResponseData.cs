/*
 * Holds a reply to an exit message: version, featureVersion, step, seqNum and an error string. Its
 * Response holds action, status and statusDescription but no data payload.
 */
namespace Tizen.TV.Service.Wizard.Core
{
    internal class ExitResponseData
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
            public string statusDescription { get; set; }
        }
    }
}
