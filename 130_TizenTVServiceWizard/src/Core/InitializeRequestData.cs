/*
 * Holds an initialize message with the version, featureVersion, step and seqNum fields. It has two
 * separate nested parts: a Request with an action and a Data list of strings, and a Submit
 * carrying its own action.
 */
using System.Collections.Generic;

namespace Tizen.TV.Service.Wizard.Core
{
    internal class InitializeRequestData
    {
        public double version { get; set; }
        public string featureVersion { get; set; }
        public string step { get; set; }
        public int seqNum { get; set; }
        public Request request { get; set; }
        public Submit submit { get; set; }

        internal class Submit
        {
            public string action { get; set; }
        }

        internal class Request
        {
            public string action { get; set; }
            public Data data { get; set; }
        }

        internal class Data
        {
            public List<string> list { get; set; }
        }
    }
}
