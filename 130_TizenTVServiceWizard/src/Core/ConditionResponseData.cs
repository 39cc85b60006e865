/*
 * Holds a reply to a condition request: the same version, featureVersion, step and seqNum fields,
 * plus an error string. Its Response carries action, status and statusDescription alongside Data
 * holding a checkResult and the target it refers to.
 */
namespace Tizen.TV.Service.Wizard.Core
{
    internal class ConditionResponseData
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
            public Data data { get; set; }
            public string status { get; set; }
            public string statusDescription { get; set; }
        }

        internal class Data
        {
            public string checkResult { get; set; }
            public string target { get; set; }
        }
    }
}
