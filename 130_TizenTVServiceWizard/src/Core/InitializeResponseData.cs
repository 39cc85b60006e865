/*
 * Holds the reply to an initialize message: version, featureVersion, step, seqNum and an error
 * string. Its Response pairs an action with Data describing the device and wizard setup, such as
 * model and firmware codes, locale, country, broadcast standard, wizard version, support flags and
 * a string list.
 */
using System.Collections.Generic;

namespace Tizen.TV.Service.Wizard.Core
{
    internal class InitializeResponseData
    {
        public string error { get; set; }
        public string featureVersion { get; set; }
        public Response response { get; set; }
        public string step { get; set; }
        public int seqNum { get; set; }
        public double version { get; set; }

        internal class Response
        {
            public string action { get; set; }
            public Data data { get; set; }
        }

        internal class Data
        {
            public string dtvStandardType { get; set; }
            public string duid { get; set; }
            public string firmcode { get; set; }
            /// <summary>
            /// isEUType is the only boolean in Data; the isSupport fields and mvpdAutoDetection are
            /// declared as strings, so they hold text and have to be compared or parsed as strings.
            /// </summary>
            public bool isEUType { get; set; }
            public string isSupportIRBlaster { get; set; }
            public string isSupportOC { get; set; }
            public string isSupportSC { get; set; }
            public List<string> list { get; set; }
            public string locale { get; set; }
            public string modelid { get; set; }
            public string mvpdAutoDetection { get; set; }
            public string smartHubCountry { get; set; }
            public string wizardVersion { get; set; }
        }
    }
}
