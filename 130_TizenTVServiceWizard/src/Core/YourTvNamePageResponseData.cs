/*
 * Reply shape for the TV-name page: the usual envelope fields and error text, with a nested
 * response holding action, status and status description.
 */
using Newtonsoft.Json;

namespace Tizen.TV.Service.Wizard.Core
{
    internal class YourTvNamePageResponseData
    {
        public double version { get; set; }
        public string featureVersion { get; set; }
        public string step { get; set; }
        public int seqNum { get; set; }
        public Response response { get; set; }
        public string error { get; set; }

        internal class Response
        {
            public string action { get; set; }
            /// <summary>
            /// The attribute binds status to the JSON key "status " with a trailing space, so only
            /// that exact key fills this property.
            /// </summary>
            [JsonProperty("status ")]
            public string status { get; set; }
            public string statusDescription { get; set; }
        }
    }
}
