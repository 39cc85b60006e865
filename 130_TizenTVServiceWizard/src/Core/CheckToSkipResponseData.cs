/*
 * Holds a reply with the same version, featureVersion, step and seqNum fields as
 * CheckToSkipRequestData, plus an error string. Its Response holds an action and a plain string
 * data instead of a nested object.
 */
namespace Tizen.TV.Service.Wizard.Core
{
    internal class CheckToSkipResponseData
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
            public string data { get; set; }
        }
    }
}
